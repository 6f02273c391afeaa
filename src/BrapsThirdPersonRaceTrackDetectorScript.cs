using UnityEngine;

/* 
 * Class: BrapsThirdPersonRaceTrackDetectorScript
 * 
 * 
 * Script that detects when the player enters a new road block
 * The script also notifies the controller to generate a new race track while player plays
 *  
 * Version: v1.0
 * 
 * Application:
 *  Bike Race
 *  
 * Requires:
 *  Attach this script as children of BrapsThirdPersonRaceControllerRootScript
 */
public class BrapsThirdPersonRaceTrackDetectorScript : MonoBehaviour {
    public   bool debug = false;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    void OnTriggerEnter (Collider other) {
        if (debug == true) print ("Track Detector --> OnTriggerEnter :" + other.transform.tag);
        if (other.transform.tag == "entry") {            
            // The road block is two levels up from the entry trigger and must have a
            // RoadBasicBlock, or this throws.
            if (other.transform.parent.parent.GetComponent<RoadBasicBlock>().used == false) {
                // Marked used before generating, so entering the same entry again does not build a
                // second stretch.
                other.transform.parent.parent.GetComponent<RoadBasicBlock>().used = true;

                // The parent must hold the root controller script with roadGeneratorTxf set.
                transform.parent.GetComponent<BrapsThirdPersonRaceControllerRootScript>().roadGeneratorTxf.GetComponent<RoadGenerator>().ChangeTrack();
                if (debug == true) print ("TrackDetector: Changing track..");
            }
        }
    }
}//CLASS
