/*
 * Passes a completed rewarded video from either AdColony or Chartboost to the ad network manager
 * as a NotifyRewardVideoFinished message.
 */
using UnityEngine;

public class BrapsAdColonyEventNotifierScript : MonoBehaviour {

	public Transform adnetworkMgrTxf;
	// Use this for initialization
	void Start () {
		
		AdColony.OnVideoFinished += OnMyvideoFinished;
		Prime31.ChartboostAndroid.didCompleteRewardedVideoEvent += location => OnMyvideoFinished(true);


	}

	void OnMyvideoFinished(bool flag)
	{
		adnetworkMgrTxf.SendMessage("NotifyRewardVideoFinished");
	}

}
