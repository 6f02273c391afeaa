/*
 * Each time this menu is enabled, asks the ad manager object to show a video ad 1.5 seconds later.
 */
using UnityEngine;

public class BrapsScoreMenuOnEnableScript : MonoBehaviour {

    public Transform chartboostMgrTxf;	

	// Use this for initialization
	void Start () {
	
	}
	
	
	private void TriggerChartBoostVideoAds()
	{
		chartboostMgrTxf.SendMessage("ShowVideoAds");
	}
	private void OnEnable()
	{
		Invoke("TriggerChartBoostVideoAds", 1.5f);
	}
}
