/*
 * Turns a kinematic body into a short physics fall when the game ends. EndGame places this body
 * Y_OFFSET above the player model, parents the model to it, makes the body non-kinematic and arms
 * a push. Update then applies one forward force after ADD_FORCE_TIMEOUT, and after 3 s for the
 * player or 6 s otherwise, it stops the body and makes it kinematic again. ResetGame and
 * RevivePlayer return it to the pose recorded in Start.
 */
using UnityEngine;

public class DalroraPlayerFallManager : MonoBehaviour {
	private const int MY_STATE_IDLE = 0;
	private const int MY_STATE_ADD_FORCE = 1;
	private const int MY_STATE_REM_FORCE = 2;

	public bool debug;
	public float ADD_FORCE_TIMEOUT=0.04f;
	public float FORCE_VALUE= 15000f;
	public Transform player3dModelTxf;
	public Transform playerModelsRepositoryMgrTxf;
	public bool isCapsuleColliderAttached =true;
	public float Y_OFFSET = 4.0f;
	private Vector3 initPos;
	private Quaternion initRot;
	public bool isPlaying = false;
	public bool isShielded = false;
	public bool addForce = false;
	public bool applyPhysics = false;
	public bool isPlayer = false;
	private int State = MY_STATE_IDLE;
	/// <summary>
	/// Seconds since EndGame or the last push; it times both the push delay and the settle timeout.
	/// </summary>
	private float myTime = 0f;	

	void Start () {
		initPos = transform.position;
		initRot = transform.rotation;
				
		transform.rigidbody.isKinematic =  true;
		
	}
	
	// Update is called once per frame
	void Update () {
		myTime += Time.deltaTime;
		switch (State) {
			case MY_STATE_IDLE:
				// A push armed while still in ADD_FORCE waits until the state is IDLE, where
				// myTime is already large, so it fires on the first IDLE frame.
				if(myTime > ADD_FORCE_TIMEOUT && addForce==true) {
					transform.rigidbody.AddForce(transform.forward * FORCE_VALUE );
					addForce = false;
					State = MY_STATE_ADD_FORCE;
					myTime = 0f;
				}
			break;
        	
			
			case MY_STATE_ADD_FORCE:
				if(isPlayer) {
				if(myTime > 3.0f) {
					// Example: with isPlayer, a push at time 0 is followed by a freeze on the
					// first frame past 3 s; velocities are zeroed before the body turns kinematic.
					if(transform.rigidbody.isKinematic == false) {
					  transform.rigidbody.velocity = Vector3.zero;
					  transform.rigidbody.angularVelocity = Vector3.zero;
					  transform.rigidbody.isKinematic =  true;
					}
					State = MY_STATE_IDLE;
				}
			  } else {
			  	if(myTime > 6.0f) {
					if(transform.rigidbody.isKinematic == false) {
					  transform.rigidbody.velocity = Vector3.zero;
					  transform.rigidbody.angularVelocity = Vector3.zero;
					  transform.rigidbody.isKinematic =  true;
					}
					State = MY_STATE_IDLE;
				}
			  }
			break;
        	
			}
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "coin") {
			other.gameObject.layer = LayerMask.NameToLayer("invisible");
		}
	}
	
	public void WelcomeToGame() {
		
	}

	public void EnableRagDoll() {
		transform.position = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
		transform.GetComponent<Rigidbody>().isKinematic = true;
	}
	
	public void ResetGame() {
		isPlaying = false;
		transform.position = initPos;
		transform.rotation = initRot;
		transform.rigidbody.isKinematic =  true;
		if(isCapsuleColliderAttached) {
		  transform.GetComponent<CapsuleCollider>().enabled = true;
		}
		
	}

	public void PlayGame() {
		isPlaying = true;
	}

	public void EndGame() {
		if(debug == true) {
		 Debug.Log(name + "PlayerFalling EndGame()");
		}
		isPlaying = false;
		// The model is moved under this body so it falls with it, and the body has to be
		// non-kinematic for the armed force to move it.
		Transform player3dModelTxfTemp = player3dModelTxf;
		transform.position = new Vector3(player3dModelTxfTemp.position.x, player3dModelTxfTemp.position.y + Y_OFFSET, player3dModelTxfTemp.position.z);
		transform.rotation = player3dModelTxfTemp.rotation;
		
		player3dModelTxfTemp.parent = transform;
		addForce = true;
		transform.rigidbody.isKinematic =  false;
		playerModelsRepositoryMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().currentPlayerTxf.SendMessage("EndGame");
		if(isPlayer == true) {
			 player3dModelTxfTemp.BroadcastMessage("Cry");
		}
		// Restarts the push delay from this call.
		myTime = 0f;
	}
	
	public void RevivePlayer() {
		isPlaying = false;
		transform.position = initPos;
		transform.rotation = initRot;
		transform.rigidbody.isKinematic =  true;
		if(isCapsuleColliderAttached) {
		  transform.GetComponent<CapsuleCollider>().enabled = true;
		}
		
	
	}	
	
	
	public void FinishGame() {
		isPlaying = false;
	}

	public void StartShieldAutoPlay() {
		isShielded = true;
	}


	public void EndShieldAutoPlay() {
		isShielded = false;
	}
}
