/*
 * Blinks every non-null transform in windowTxfArr by switching them all on or off together each
 * time the accumulated frame time exceeds dur, until StopBlink halts the blinking and leaves them
 * all hidden.
 */
using UnityEngine;

public class GUIBlinkScript : MonoBehaviour {

	public Transform[] windowTxfArr;

	private float currTime;
	private float dur = 1.0f;

	private bool show = true;
	private bool enable = true;
	
	void Start () {
	
	}

	public void StopBlink() {
		enable = false;

		foreach(Transform item in windowTxfArr) {
			if(item != null) {
				NGUITools.SetActive(item.gameObject, false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {

		if(!enable) return;

		// The frame that toggles resets the timer without adding its delta, so with dur 1.0 each
		// phase lasts just over a second.
		if(currTime > dur) {
			currTime = 0.0f;
			show = !show;

			foreach(Transform item in windowTxfArr) {
				if(item != null) {
					NGUITools.SetActive(item.gameObject, show);
				}
			}

		} else {
			currTime += Time.deltaTime;
		}


	}
}
