/*
 * On enable, has the settings object reapply its stored volumes.
 */
using UnityEngine;

public class BrapsGameSettingTriggerUpdateScript : MonoBehaviour {

    public Transform gameMusicSettingTxf;
	
	void OnEnable()
	{
        gameMusicSettingTxf.SendMessage("TriggerUpdate");
	}
}
