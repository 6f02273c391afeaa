/*
 * Sends ResumeAll to the window manager once, about three seconds after each enable, and OnEnable
 * resets the timer and flag so the next showing repeats it.
 */
using UnityEngine;

public class StoreAutoHideWindowScript : MonoBehaviour {
	
	
	float timer = 0.0f;
	float TIME_OUT_DUR = 3;
	
	public Transform WindowMgrTxf;
	
	bool isWindowHiden = false;
	
	// Use this for initialization
	void Start () {
	}
	

	// Update is called once per frame
	void Update () {
		
		if( isWindowHiden == false && timer >=TIME_OUT_DUR)
		{
			WindowMgrTxf.SendMessage("ResumeAll");
			isWindowHiden = true;
			
		}
		// The timer keeps growing after the message, but the flag blocks a second send.
		timer+= Time.deltaTime;
	}
	
	
	void OnEnable() {
		timer = 0.0f;
		isWindowHiden = false;
		Debug.Log("[Storekit]:Connected to Internet script was enabled");
	}
	
	
	
}
