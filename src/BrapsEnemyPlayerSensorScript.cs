/*
 * Trigger handler that logs every contact and tells enemyMgrTxf PlayerInReach when the collider is
 * tagged Player.
 */
using UnityEngine;

public class BrapsEnemyPlayerSensorScript : MonoBehaviour {

	public Transform enemyMgrTxf;

	// Use this for initialization
	void Start () {

	}
	
	void OnTriggerEnter (Collider other ) {
		
		
		Debug.Log (name + " Triggered with "+ other.tag);
		
		if(other.tag == "Player") {
			
			enemyMgrTxf.SendMessage("PlayerInReach");
			
		}
		
		
	}
}
