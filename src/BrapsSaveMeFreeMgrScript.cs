/*
 * Revives the player after a reward video finishes or fails to load, but only if
 * SetFlagWaitingForPlayerRevive was called first; half a second after the revive it tells the
 * window manager to return to the game.
 */
using UnityEngine;

public class BrapsSaveMeFreeMgrScript : MonoBehaviour {

    public Transform WindowManagerTxf;
    public Transform playerTxf;
    bool waitingForRevivePlayer =false;
	// Use this for initialization
	void Start () {
	}
    void ResetGame()
    {
        Debug.Log(name + " ResetGame()");
        waitingForRevivePlayer=false;
    }
    public void SetFlagWaitingForPlayerRevive()
    {
        waitingForRevivePlayer = true;
    }

    void ResumeGameAfterVideoAds()
    {
        if(waitingForRevivePlayer)
        {
            playerTxf.GetComponent<BrapsThirdPersonRaceControllerRootScript>().TriggerRevivePlayer();
            Invoke("BackToGame", 0.5f);
        }
        // Cleared on every call, so a second ad callback for the same video does nothing.
        waitingForRevivePlayer=false;
    }

    void BackToGame()
    {
        WindowManagerTxf.SendMessage("Show",WINDOW_MGR.BUTTON_TYPE_SAVEME_BACK_TO_GAME);
    }
    
	public void RewardVideoFailedToLoad()
    {
        ResumeGameAfterVideoAds();
    }
    public void RewardVideoCompleted()
    {
    }
	public void RewardVideoFinished()
    {
        ResumeGameAfterVideoAds();
    }
}
