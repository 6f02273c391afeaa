/*
 * Activates the camera startup-move object one and a half seconds after this component starts.
 */
using UnityEngine;

public class BrapsEnableStartupMoveScript : MonoBehaviour {
	public Transform cameraStartupMoveTxf;

	// Use this for initialization
	void Start () {
		Invoke("EnableMove", 1.5f);
	}
	
	void EnableMove() {
		cameraStartupMoveTxf.gameObject.SetActive(true);
	}
}
