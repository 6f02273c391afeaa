/*
 * Collects coins, magnets and shields touched by the player's collector trigger while isPlaying is
 * set. Coins are counted through DalroraAssetsStatusMgrScript and hidden by moving them to the
 * invisible layer rather than deactivating them. Magnets and shields are deactivated and start
 * their timers by message. StartMagnet widens the trigger by scaling X, relative to the scale
 * saved in Start.
 */
using UnityEngine;

public class DalroraCoinCollecterScript : MonoBehaviour {
	
	public bool debug = false;
	public AudioClip coinPickupAudio;
	public AudioClip magnetPickupAudio;
	public Transform coinCountMgrTxf;
	public Transform playerArtifactDisplayMgrTxf;
	public Transform shieldArtifactTimerTxf;
	public Transform magnetArtifactTimerTxf;
	Vector3 initScale = new Vector3(1f,1f,1f);
	bool isPlaying = false;
	bool isShielded = false;
	public Transform shieldPickupSoundTxf;
	

// Use this for initialization

	
	void Start () {
		
		
		// Debug logging is on if either the inspector flag or the global COIN_COLLECTOR flag is
		// set.
		if( !debug ){
			debug = DalroraDebugTraceMgrScript.COIN_COLLECTOR;
		}
				
		
		initScale = transform.localScale;
		shieldPickupSoundTxf.gameObject.SetActive(false);
		
	}
	
	void ResetGame(){
		
		isPlaying = false;
		isShielded = false;
		
	}
	
	void PlayGame(){
		
		isPlaying = true;
		
		
	}
	
	void EndGame(){
		
		isPlaying = false;
		
	}
	
	
	
	
	void PlayCoinAudioClip(){
		audio.PlayOneShot(coinPickupAudio);
	}
	
	void StartMagnet() {

		// Example: with a saved scale of 1 the collector becomes 13 wide on X, and StopMagnet puts
		// back the saved scale.
		transform.localScale = new Vector3 (initScale.x+12f,initScale.y,initScale.z);
		

	}
	void StopMagnet() {
		
		transform.localScale = initScale;


	}
	
	
	/// <summary>
	/// Switching the object off first means it becomes active again even if it was already active.
	/// </summary>
	void PlayShieldSound(){
		shieldPickupSoundTxf.gameObject.SetActive(false);
		shieldPickupSoundTxf.gameObject.SetActive(true);
	}

	void OnTriggerEnter (Collider other) {
		
		if(!isPlaying){
			return;
		}
		if(debug) {

			Debug.Log("Player - OnTriggerEnter: Triggerto "+other.transform.tag);
			
			
		}
		
		if( other.tag == ( "coin" )) {
			
			DalroraAssetsStatusMgrScript.AddPickupCoinsCount (1);
			
			audio.PlayOneShot(coinPickupAudio);
			other.transform.gameObject.layer = LayerMask.NameToLayer("invisible");
			
			return;
			
			
		}
		if( other.tag == ("magnet") ) {
			
			magnetArtifactTimerTxf.SendMessage("StartMagnetField");
			other.transform.gameObject.SetActive(false);
			
			audio.PlayOneShot(magnetPickupAudio);

		}
		
			
		
		
		if( other.tag == ("shield")) {
			
			// A shield touched while already shielded stays active and starts no second timer.
			if(!isShielded){
			
				other.transform.gameObject.SetActive(false);
				shieldArtifactTimerTxf.SendMessage("StartShieldDisplay");
				PlayShieldSound();
				
			}
			
			
		}
		
		if( other.tag == ("artifact_mgr_exit")) {
					
					other.transform.parent.SendMessage("Hide");
					return;		
		}
		
	}
	
	
	
	public void StartShieldAutoPlay(){

		isShielded = true;

	}
	
	public void EndShieldAutoPlay() {
		
		isShielded = false;
		
	}


	
}
