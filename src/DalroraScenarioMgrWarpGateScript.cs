/*
 * Passes a Player entering this trigger to the scenario manager as ChangeGameScenario, then hides
 * the warp gate two seconds later.
 */
using UnityEngine;

public class DalroraScenarioMgrWarpGateScript : MonoBehaviour {

		public Transform scenarioMgrTxf;
		public Transform warpGateTxf;
		
	   // Use this for initialization
	   void Start () {
	   }

	   void HideGate()
	    {
			warpGateTxf.SendMessage("Hide");
	    }    
	
	
	    void OnTriggerEnter (Collider other) {
	
	     if(other.transform.tag=="Player")
		 {
				scenarioMgrTxf.SendMessage("ChangeGameScenario");
			  Invoke("HideGate",2.0f);
		 }
	  }
}
