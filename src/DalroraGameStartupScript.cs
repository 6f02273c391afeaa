/*
 * Drives the startup camera rig forward with a CharacterController until it enters a trigger
 * tagged "camera_stop_point". It then detaches the main camera, switches it to smoothly following
 * the player, tells the game system the camera reached the gate, and deactivates both itself and
 * the initial cloud.
 */
using UnityEngine;

public class DalroraGameStartupScript : MonoBehaviour {
private bool startCam = false;
public Camera mainCamera;
public Transform mainCameraTxf;
public float Speed = 5.0f;
public Transform gameSystemTxf;
public Transform cameraPositionTxf;
public Transform initialCloudTxf;
private bool isCameraMovedToGate = false;

	// Use this for initialization
	void Start () {
		
	}
	
	public void StartGame() {
	}

	public void EndGame() {
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.transform.tag == "camera_stop_point") {
		   isCameraMovedToGate = true;	
           mainCameraTxf.parent = null;
           mainCameraTxf.GetComponent<DalroraSmoothCameraFollowScript>().enabled = true;
		   mainCameraTxf.SendMessage("ChangeTargetToPlayer");
           gameSystemTxf.SendMessage("CameraMovedToGate", cameraPositionTxf);
		   gameObject.SetActive(false);
		   initialCloudTxf.gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(isCameraMovedToGate == true) {
			return;
		}
	    // Example: with Speed 5 and a 0.02 s frame, 5 × 0.02 × 45 = 4.5 is passed to SimpleMove.
	    GetComponent<CharacterController>().SimpleMove(transform.forward * Speed * Time.deltaTime * 45);
	}
}
