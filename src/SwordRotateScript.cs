using UnityEngine;

/// <summary>
/// Spins the pickup 2 degrees on z every frame, so the speed depends on frame rate.
/// </summary>
public class SwordRotateScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate (0f, 0f, 2f);
	}
}
