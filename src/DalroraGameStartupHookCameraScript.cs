using UnityEngine;

/// <summary>
/// Mounts the main camera on the given anchor with zero local offset and identity rotation.
/// </summary>
public class DalroraGameStartupHookCameraScript : MonoBehaviour {
	public Camera mainCamera;
	public Transform transformCameraPosition;
	
	// Use this for initialization
	void Start () {
		mainCamera.transform.parent = transformCameraPosition;
		mainCamera.transform.localPosition = new Vector3(0f, 0f, 0f);
		mainCamera.transform.localRotation = new Quaternion(0f, 0f, 0f, 1f);
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
