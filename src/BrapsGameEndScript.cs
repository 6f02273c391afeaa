/*
 * Runs the end-of-level scene as a three-state machine that Update advances, while the public
 * methods only set flags that Update reads. A reposition request from RepositionPlayer, GameExit
 * or GameLastSteps moves INIT to IN_PROG after showing the end-point objects and the snow skybox.
 * FinishGame then lets IN_PROG show the sword and move to END. ResetGame hides the scenery and
 * lets END go back to INIT. Objects are shown or hidden by moving them between the "Default" and
 * "invisible" layers, not by deactivating them.
 */
using UnityEngine;

public class BrapsGameEndScript : MonoBehaviour {
	public Transform playerTxf;
	public Camera cameraTxf;
	public Transform playerPositionTxf;
	public Transform cameraPositionTxf;
	public Transform swordTxf;
	public Transform skyBoxMgrTxf;
	public Transform roadsTxf;

	public const int STATE_INIT=0;
	public const int STATE_IN_PROG=1;
	public const int STATE_END=3;
	private bool repositionPlayer = false;
	public int STATE = STATE_INIT;
	/// <summary>
	/// Seconds since the last FinishGame call; it grows every frame in every state, and only
	/// FinishGame zeroes it.
	/// </summary>
	private float myTime = 0.0f;
	bool finishGame = false;
	/// <summary>
	/// ResetGame sets this in any state, but only STATE_END reads it, so a reset that came earlier
	/// sends END back to INIT on END's first frame.
	/// </summary>
	private bool isGameReset = false;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		myTime += Time.deltaTime;
		switch(STATE) {
		case STATE_INIT:
			if(repositionPlayer) {

				EnableEndPointScenario(true);
				
				Transform tempParentOfPlayerPosition = playerPositionTxf.parent;
				playerPositionTxf.parent =  null;
				playerTxf.rotation = playerPositionTxf.rotation;
				playerPositionTxf.parent= tempParentOfPlayerPosition;
				repositionPlayer = false;
				
				
				STATE = STATE_IN_PROG;
			}
		break;
		
		case STATE_IN_PROG:
				playerTxf.rotation = playerPositionTxf.rotation;
				// Holds the player at the end spot's rotation and at a fixed height of 0.4,
				// keeping its x and z.
				playerTxf.position = new Vector3(playerTxf.position.x, 0.4f, playerTxf.position.z);
				  // Example: FinishGame zeroes myTime, so the sword appears on the first frame
				  // more than 0.25 s later.
				  if(finishGame == true && myTime > 0.25) {
					  finishGame = false;
				      
				      EnableSword(true);
					  STATE = STATE_END;
				  }
			break;
		
		case STATE_END:
		    
		    if(isGameReset == true) {
			  isGameReset = false;
			  repositionPlayer =false;
		      STATE = STATE_INIT;
			}
		break;
				
		}
	}
	
	public void RepositionPlayer(Transform playerTxf) {
    playerTxf.position = playerPositionTxf.position;
	playerTxf.rotation = playerPositionTxf.rotation;
	cameraTxf.GetComponent<DalroraSmoothCameraFollowScript>().ResetGameWithPos(cameraPositionTxf);
	repositionPlayer = true;
	}
    
	private void EnableSword(bool flag) {
		string layerName = "invisible";
		if(flag ==true) {
			layerName = "Default";
		}
		Transform[] arr = swordTxf.GetComponentsInChildren<Transform>();
		
		swordTxf.gameObject.layer = LayerMask.NameToLayer(layerName);
		for(int i=0; i<arr.Length; i++) {
			arr[i].gameObject.layer =LayerMask.NameToLayer(layerName);
		}
	}
	
	private void EnableEndPointScenario(bool flag) {
		string layerName = "invisible";
		if(flag ==true) {
			layerName = "Default";
		}
		Transform[] arr = gameObject.GetComponentsInChildren<Transform>();
		
		  for(int i =0; i<arr.Length; i++) {
			  arr[i].gameObject.layer = LayerMask.NameToLayer(layerName);
		  }
		 EnableSword(false);
		 if(flag == true) {
           skyBoxMgrTxf.SendMessage("ShowSkyBox", "Snow");
		 }
	}

	public void GameLastSteps() {
		repositionPlayer = true;
	}

	// Leaving the level puts the player and the camera on the end spots
	public void GameExit() {
		RepositionPlayer(playerTxf);
	}

	public void WelcomeToGame() {
		EnableEndPointScenario(false);
	}
	
	public void ResetGame() {
		repositionPlayer =false;
		EnableEndPointScenario(false);
		isGameReset = true;
	}
	
	public void FinishGame() {
		finishGame =true;
		myTime = 0f;
	}

	public void PlayGame() {
		repositionPlayer = false;
	}
}
