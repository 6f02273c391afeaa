using UnityEngine;

/// <summary>
/// One row of the Facebook friends list: the friend's name and score.
/// </summary>
public class DalroraFriendProfileInfoScript : MonoBehaviour {

	public UILabel nameLabel;
	public UILabel scoreLabel;

	public void UpdateProfileInfo(FacebookMgrScript.PlayerProfileStructType profile)
	{
		nameLabel.text = profile.playerName;
		scoreLabel.text = profile.playerScore.ToString();
	}
}
