/*
 * Syncs a toggle array with the saved player choice: the first Update ticks the stored index, then
 * each toggle change switches the player model to the first ticked toggle's index.
 */
using UnityEngine;

public class DalroraPlayerSelectCheckboxScript : MonoBehaviour 
{
	public UIToggle[] myPlayers;

	public DalroraPlayerModelsMgrScript playerModelsMgrScript;

	private bool init = false;

	void Update()
	{
		if(!init)
		{
			int CheckIndex = DalroraGameSettingScript.GetCurrentPlayerIndex();
			myPlayers[CheckIndex].value = true;
			Debug.Log (name + "Setting Current Player Selection to True Index:" + CheckIndex);
			init = true;
		}
	}

	public void NotifyCheckboxChange(bool value)
	{
		// Ignores changes until Update has ticked the stored toggle and set init.
		if(init == true)
		{
			for(int i = 0; i < myPlayers.Length; i++)
			{
				if(myPlayers[i].value == true)
				{
					// enable the chosen player
					Debug.Log("The Selected Player ID is:" + myPlayers[i].transform.tag);
					playerModelsMgrScript.ChangePlayerModel(i);
					break;
				}
			}
		}
	}
}
