/*
 * Deactivates this object's whole root hierarchy three seconds after it is enabled; OnEnable
 * resets the timer and flag so every showing gets a fresh countdown.
 */
using UnityEngine;


public class SaveMeAutoHideScript : MonoBehaviour {
	
	private float timer							= 0.0f;
	private bool isWindowHiden					= false;	
	private float TIME_OUT_DUR					= 3f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    
		// The check runs before the timer advances, so hiding happens on the first frame after at
		// least 3 seconds have built up, and only once per enable.
		if (!isWindowHiden && timer >= TIME_OUT_DUR) {
			NGUITools.SetActive(transform.root.gameObject, false);
			isWindowHiden = true;
		}
		
		timer += Time.deltaTime;
	}
	
	private void OnEnable() {
		timer = 0;
		isWindowHiden = false;
		Debug.Log("[Storekit]:"+"Connected to Internet script was enabled");
	}
}
