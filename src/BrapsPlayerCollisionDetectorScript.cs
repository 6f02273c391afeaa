/*
 * Handles the player's trigger contacts with road blocks and pickups, but only after PlayGame has
 * set isPlaying. Entering a road block marks it used, asks the road generator to change track,
 * reports distance to the level manager and tells the player root whether a straight_00 block
 * begins. Hearts, swords, control points and the game-end marker each get their own sound or
 * message. Start finds the player root through the transform handle manager and the road generator
 * through that root, so both must be there before the first trigger.
 */
using UnityEngine;

public class BrapsPlayerCollisionDetectorScript : MonoBehaviour {

	public Transform heartMgrTxf;
	public Transform mainPlayerControllerTxf;
	public Transform lastRoadPositionMarkTxf;
	bool debug = false;
	public AudioClip coinPickupAudio, healthPickupSound, swordPickupSound;
	public Transform coinCountMgrTxf;
	public Quaternion lastBikeRotation = Quaternion.identity;
	private Quaternion currentBikeRotation = Quaternion.identity;
	public DalroraAccelerometerScript dalroraAccelerometerScript;
	public Transform dalroraAutoDriverTxf;
	public Transform tranformMgrTxf;
	public Transform dalroraLevelMgrTxf;

	bool isPlaying = false;
	
	Transform playerRootTxf = null;
	Transform roadGeneratorTxf = null;
	Transform currentRoadPositionMarkTxf = null;

	// Use this for initialization
	void Start () {
		
		debug = DalroraDebugTraceMgrScript.PLAYER_ROAD_COLLISION;
	

		playerRootTxf = tranformMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT];

	
		roadGeneratorTxf = playerRootTxf.GetComponent<BrapsThirdPersonRaceControllerRootScript>().roadGeneratorTxf;
		
	}
	
	void ResetGame(){

		lastRoadPositionMarkTxf = null;
		currentRoadPositionMarkTxf = null;
		currentBikeRotation =  Quaternion.identity;
		lastBikeRotation = Quaternion.identity;
		isPlaying = false;
	}
	
	void EndGame(){
		
		isPlaying = false;
		
	}
	
	void PlayGame(){
		
		isPlaying = true;
		
		
	}
	
	
	void PlayCoinAudioClip(){
		audio.PlayOneShot(coinPickupAudio);
	}
	
	void OnTriggerEnter (Collider other) {
		
		if(!isPlaying){
			return;
		}
		
		float scoreInc = 10f;
		
		if( debug ) {
			Debug.Log("Player - OnTriggerEnter: Triggerto "+other.transform.tag);
		}
		
		// The entry collider sits two levels below the block root that holds RoadBasicBlock.
		if(other.transform.tag == ( "entry" )) {

			Transform t  = other.transform.parent.parent;

			// The used flag makes each block score and change track only once, even if its entry
			// trigger is entered again.
			if( !t.GetComponent<RoadBasicBlock>().used ) {
			
				t.GetComponent<RoadBasicBlock>().used = true;
				roadGeneratorTxf.GetComponent<RoadGenerator>().ChangeTrack();
			
				// Score example: 10 by default, 20 for straight_01, 40 for straight_02, sent to
				// the level manager as the distance increment.
				if( t.tag == ( "straight_01" ) ) {
					scoreInc = 20f;
				}
				if( t.tag == ( "straight_02" ) ) {
					scoreInc = 40f;
				}

				dalroraLevelMgrTxf.SendMessage("UpdateDistance",scoreInc);
				currentRoadPositionMarkTxf = null;

				if( debug ) {
					Debug.Log( "TrackDetector: Changing track.. Setting currentRoadPositionMarkTxf to Null ");
				}
			}
		
			// The straight start/end notice is sent on every entry, used or not, and
			// DontRequireReceiver lets the player root ignore it.
			if( t.GetComponent<RoadBasicBlock>().tag == ( "straight_00" ) ) {
				
				playerRootTxf.SendMessage("TriggerNotifyStraightRoadStarts",SendMessageOptions.DontRequireReceiver);
								
			} else {

				playerRootTxf.SendMessage("TriggerNotifyStraightRoadEnds",SendMessageOptions.DontRequireReceiver);
				
			}
			
			return;
			
			
		}

		
		if(other.transform.tag == ( "heart" )) {
			
			audio.PlayOneShot(healthPickupSound);
			other.transform.SendMessage("FreeResource");

			DalroraAssetsStatusMgrScript.AddPickupHeartsCount (1);
			

			return;
			
			
		}
		
		
		if(other.transform.tag == ( "sword" )) {
			
			
			Debug.Log (name + " Sword Picked Up!");
			other.gameObject.SetActive(false);
			audio.PlayOneShot(swordPickupSound);
			return;
			
			
		}
		
		// The control point and game-end branches do not return, but since each checks a different
		// tag, at most one of them runs.
		if(other.transform.tag == ( "player_control_point" )) {
			
			mainPlayerControllerTxf.SendMessage("EnablePlayerControls");

			
		}
		
		if(other.transform.tag == ( "game_end" )) {

			if(debug) {
				Debug.Log(name + " Player Triggered with Game Ends");
			}
			playerRootTxf.SendMessage("TriggerFinishGame", SendMessageOptions.DontRequireReceiver);
		}
		

		
	}
}
