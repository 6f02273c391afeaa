/*
 * When the share menu is enabled, shows either the paused-state button or the normal buttons,
 * chosen by DalroraGameSettingScript's pause status, where only a value of 1 counts as paused.
 */
using UnityEngine;

public class BrapsShareMenuPauseResumeButtonScript : MonoBehaviour
{
    public Transform normalButtonsTxf;
    public Transform pausedButtonTxf;
    void Start()
    {
		
	}
    //========================================
    void OnEnable()
    {
        normalButtonsTxf.gameObject.SetActive(false);
        pausedButtonTxf.gameObject.SetActive(false);    
        int gamePaused = DalroraGameSettingScript.GetGamePausedStatus();
        if (gamePaused == 1)
        {
            pausedButtonTxf.gameObject.SetActive(true);    
        }
        else
        {
            normalButtonsTxf.gameObject.SetActive(true);    
        }
    }
}
