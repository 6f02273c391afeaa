using UnityEngine;

public class GameDashBoardControllerScript : MonoBehaviour {

	public UILabel bulletCountLabel;

	// Use this for initialization
	void Start () {

	}

	public void UpdateBulletCounts(int count) {
		bulletCountLabel.text = "" + count;
	}
}
