/*
 * Hands out HUD text transforms round-robin and wraps currentIndex after the last one, so with
 * three entries the calls return indices 0, 1, 2, 0.
 */
using UnityEngine;

public class HUDTextControllerScript : MonoBehaviour {

	public Transform[] hudTextTxfArr;
	public int currentIndex;

	// Use this for initialization
	void Start () {
	
	}

	public Transform GetHudText() {

		Transform returnTxf = hudTextTxfArr[currentIndex];

		currentIndex++;
		if(currentIndex >= hudTextTxfArr.Length) {
			currentIndex = 0;
		}

		return returnTxf;
	}
}
