using UnityEngine;

/// <summary>
/// Sends "ResumeAll" once, about three seconds after the not-enough-stars window is enabled.
/// </summary>
public class StoreHideNotEnoughStarsScript : MonoBehaviour {
	
	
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
			// Not Enough Stars has been shown
			WindowMgrTxf.SendMessage("ResumeAll");
			isWindowHiden = true;
		}
		
		timer+= Time.deltaTime;
	}
	
	/// <summary>
	/// Resets the countdown so each showing gets its own three seconds.
	/// </summary>
	void OnEnable() {
		timer = 0.0f;
		isWindowHiden = false;
		Debug.Log("Not Enought Stars Window!");
	}
	
	
	
}
