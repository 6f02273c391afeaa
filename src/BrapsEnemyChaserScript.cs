/*
 * Keeps an enemy model chasing behind the player during play and ends the game when the player
 * sensor reports contact. A state machine in LateUpdate goes from IDLE to READY to RUN, moves to
 * SHIELDED while the player is shielded, and passes through ATTACK for a single frame after
 * contact. Update works out each frame's closing distance from mySpeed and the engine's current
 * player speed; LateUpdate, which runs after every Update, applies it to a clamped offset and
 * places the model. The lifecycle messages only set the isPlaying and isShielded flags that the
 * states read.
 */
using UnityEngine;

public class BrapsEnemyChaserScript : MonoBehaviour {



	public const int STATE_IDLE = 0;
	public const int STATE_RUN = 1;
	public const int STATE_ATTACK=2;
	public const int STATE_READY=3;
	public const int STATE_SHIELDED = 4;
	
	public bool debug = false;
	public Transform playerTxf;
	public Transform enmeyModelTxf;
	public AudioClip attackSound;
	public bool isPlaying = false;
	public bool isShielded = false;
	/// <summary>
	/// Starts at IDLE; the first LateUpdate resets the fields and moves to READY, and no state
	/// leads back to IDLE.
	/// </summary>
	public int myState = STATE_IDLE;
	public float mySpeed = 40f;
	public float minZ_PosLimit = -25f;
	public float maxZ_posLimit = 15f;


	/// <summary>
	/// Set by PlayerInReach, sent from the sensor script. It is cleared after an attack and by
	/// ResetParams and GameLastSteps.
	/// </summary>
	bool isAttacking=false;
	float diffSpeed=0f;
	float myTime = 0f;
	float myZposition = 0f;


	void Start () {

		
	}

	void OnTriggerEnter (Collider other ) {

		if(debug) {

			Debug.Log (name + " Triggered with "+ other.tag);
		}


	}  

	void PlayerInReach (){

		isAttacking = true;
	}

	/// <summary>
	/// Keeps the model hidden until READY sees isPlaying and turns it back on.
	/// </summary>
	void OnEnable() {

		enmeyModelTxf.gameObject.SetActive(false);

	}
	
	void ResetParams() {

		isPlaying = false;
		isShielded = false;
		isAttacking = false;
		myZposition = 0f;
		myTime = 0f;
		enmeyModelTxf.gameObject.SetActive(false);
	}

	void Update () {

		if(!isPlaying){
			return;
		}

		// Example: mySpeed 40, player speed 20, deltaTime 0.02 gives (40-20)*0.02*0.25 = 0.1 per
		// frame, so the enemy closes in; if the player is faster the value is negative and the
		// enemy falls back.
		diffSpeed = ( mySpeed - DalroraMotorCycleEngineScript.currentPlayerSpeed ) * Time.deltaTime * 0.25f;
		myTime += Time.deltaTime;




	}

	void LateUpdate(){

		switch (myState) {

		case STATE_IDLE:
			DebugLog("STATE_IDLE");
			ResetParams();
			myState = STATE_READY;
			break;
		case STATE_READY:
			DebugLog ("STATE_READY: isPlaying-"+ isPlaying);
			// Each start of a run puts the offset back to 0, so the model appears 22 units behind
			// the player.
			if(isPlaying){
				myState = STATE_RUN;
				myTime = 0f;
				myZposition = 0f;
				enmeyModelTxf.gameObject.SetActive(true);
				enmeyModelTxf.SendMessage("Run");
			}
			break;
		case STATE_SHIELDED:


			DebugLog ("STATE_SHIELDED: isPlaying"+ isPlaying+ " isShielded:"+ isShielded);

			if(!isPlaying) {

				myState = STATE_READY;

			}else {

				if(!isShielded){

					myState = STATE_READY;
				}
			}
			break;
		case STATE_RUN:
			DebugLog ("STATE_RUN");

			if(!isPlaying) {
				myState = STATE_READY;
			} else {

				// While shielded the model is hidden. When the shield ends, SHIELDED returns to
				// READY, which brings the model back at offset 0 rather than at its old distance.
				if(isShielded){

					myState = STATE_SHIELDED;
					enmeyModelTxf.gameObject.SetActive(false);

				} else {
					if(isAttacking && !isShielded ){


						// Attack is sent only if the model is active, TriggerGameOver goes to the
						// player, and the ATTACK state returns to READY on the next LateUpdate.
						myState = STATE_ATTACK;
						if( enmeyModelTxf.gameObject.activeInHierarchy) {

							enmeyModelTxf.SendMessage("Attack");

						}
						
						playerTxf.SendMessage("TriggerGameOver");
						myTime = 0f;
						isAttacking = false;
						
					} else {
						
						
						
						// The offset is clamped between the Z limits (-25 and 15 by default), so the
						// model sits between 47 and 7 units behind the player.
						myZposition += diffSpeed;
						
						if(myZposition<=minZ_PosLimit){
							myZposition = minZ_PosLimit;
						}
						
						if(myZposition>maxZ_posLimit){
							myZposition = maxZ_posLimit;
						}
						
						if(!isAttacking){
							
							// The model first takes the player's position and yaw, then is moved
							// along the player's forward axis by the offset.
							enmeyModelTxf.position = playerTxf.position;
							enmeyModelTxf.eulerAngles = new Vector3 (enmeyModelTxf.eulerAngles.x, playerTxf.eulerAngles.y, enmeyModelTxf.eulerAngles.z);
							enmeyModelTxf.position += playerTxf.forward * (-22+myZposition);
							enmeyModelTxf.position = new Vector3 (enmeyModelTxf.position.x,enmeyModelTxf.position.y, enmeyModelTxf.position.z);
							
							if(debug) {
								Debug.Log( name + " Zposition: "+ myZposition);
							}
						}
						
						
						
					}
				}
			}
			break;
		case STATE_ATTACK:
		
			myState = STATE_READY;
			DebugLog ("STATE_ATTACK");
			isAttacking = false;
			break;

				
			
		}



	}
	
	public void DebugLog (string msg ) {
		
		if(debug){
			Debug.Log( name + " - " + msg );
		}
	} 
	
	public void WelcomeToGame(){
		
		
		
	}
	
	public void ResetGame(){

		ResetParams();

		
	}
	
	public void PlayGame(){
		
		isPlaying = true;
		
		
	}
	
	public void EndGame(){
		
		isPlaying = false;
		
		
	}
	
	public void FinishGame(){
		
		isPlaying = false;
		
	}
	
	public void RevivePlayer(){
		
		
		
	}
	
	public void StartShieldAutoPlay(){
		isShielded = true;
		
	}
	
	public void EndShieldAutoPlay() {
		
		isShielded = false;
		
	}
	
	/// <summary>
	/// Clears all three flags so the next LateUpdate leaves RUN or SHIELDED for READY.
	/// </summary>
	public void GameLastSteps(){

		isPlaying = false;
		isShielded = false;
		isAttacking = false;
		
	}
	
	public void ScoreMenuDisplayed(){
		
		
	}
}
