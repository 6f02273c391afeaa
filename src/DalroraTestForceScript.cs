using UnityEngine;

/// <summary>
/// Test helper: while A is held the body turns dynamic and is pushed forward with 2500 each frame,
/// so force builds up over time.
/// </summary>
public class DalroraTestForceScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
		transform.rigidbody.isKinematic = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.A)) {
			transform.rigidbody.isKinematic = false;
			transform.rigidbody.AddForce(transform.forward * 2500f, ForceMode.Force);
		}
	}
}
