/*
 * Once the object is enabled, waits about three seconds and then sends ResumeAll to the window
 * manager a single time, logging its state every frame; OnEnable re-arms it.
 */
using UnityEngine;

public class ConnectedToInternetScript : MonoBehaviour {
	
	
	float timer = 0.0f;
	float TIME_OUT_DUR = 3;
	
	public Transform WindowMgrTxf;
	
	bool isWindowHiden = false;
	
	// Use this for initialization
	void Start () {
	}
	
	
	// Update is called once per frame
	void Update () {
		
		Debug.Log("[ConnectedToInternetScript] isWindowHiden:" + isWindowHiden +" Timer:"
			+ timer+" Total Timeout:" + TIME_OUT_DUR);
		
		
		// The check runs before the frame time is added, so ResumeAll goes out on the first frame
		// after at least 3 seconds have built up.
		if( isWindowHiden == false && timer >=TIME_OUT_DUR)
		{
			Debug.Log ("[ConnectedToInternetScript] - ResumeAll");
			
			WindowMgrTxf.SendMessage("ResumeAll");
			isWindowHiden = true;
			timer =0.0f;
		}
		
		timer+= Time.deltaTime;
	}
	
	
	void OnEnable() {
		timer = 0.0f;
		isWindowHiden = false;
		Debug.Log("[Storekit]:Connected to Internet script was enabled");
	}
	
	
	
}
