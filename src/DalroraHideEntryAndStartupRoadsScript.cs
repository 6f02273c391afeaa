/*
 * NotifyHideEntry hides the listed entry objects; ResetGame shows them again and clears the used
 * flag on any RoadBasicBlock they carry. Null slots are skipped in both.
 */
using UnityEngine;

public class DalroraHideEntryAndStartupRoadsScript : MonoBehaviour {
	public Transform[] entryTxfs;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void NotifyHideEntry() {
	 	foreach(Transform entry in entryTxfs) {
			if(entry != null) {
				entry.gameObject.SetActive(false);
			}
		}
	}
	
     public void ResetGame() {
		foreach(Transform entry in entryTxfs) {
			if(entry != null) {
				entry.gameObject.SetActive(true);
				RoadBasicBlock r = (RoadBasicBlock)entry.GetComponent(typeof(RoadBasicBlock));
				if(r != null) {
					r.used = false;
				}
			}
		}
	}
}
