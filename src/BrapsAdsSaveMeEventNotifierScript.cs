/*
 * Forwards reward-video outcomes: a finished video notifies the save-me manager and asks the ads
 * manager to cache ads, while a failed video notifies only the save-me manager.
 */
using UnityEngine;

public class BrapsAdsSaveMeEventNotifierScript : MonoBehaviour {

    public Transform saveMeFreeMgrTxf;
    public Transform adsMgrTxf;

    void NotifyRewardVideoFinished()
    {
        saveMeFreeMgrTxf.SendMessage("RewardVideoFinished",SendMessageOptions.DontRequireReceiver);
        adsMgrTxf.SendMessage("CacheVideoAds");
    }
    void NotifyRewardVideoFailed()
    {
        saveMeFreeMgrTxf.SendMessage("RewardVideoFailedToLoad",SendMessageOptions.DontRequireReceiver);
    }

	// Use this for initialization
	void Start () {
	
	}
	
}
