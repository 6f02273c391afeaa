/*
 * Switches a character between animated and ragdoll physics by toggling each child rigidbody's
 * kinematic flag and collider opposite to the Animator. Both methods re-collect the rigidbodies on
 * each call, so bodies added after Start are included.
 */
using UnityEngine;

public class DalroraRagDollMgrScript : MonoBehaviour {

	private Component[] ragDollComponentArr;
    float myTime;
    bool isRagDollEnabled;

	// Use this for initialization
	void Start () {

        ragDollComponentArr = this.gameObject.GetComponentsInChildren<Rigidbody>();
	}
	//enables ragdoll physics
	public void EnableRagDoll()
	{
		//switch the objects to non-kinematic
        ragDollComponentArr = this.gameObject.GetComponentsInChildren<Rigidbody>();

        // Raises the root half a unit, e.g. y 2.0 becomes 2.5, before physics takes over.
        transform.position = new Vector3(transform.position.x, transform.position.y + 0.5f, transform.position.z);
		
		foreach (Rigidbody rb in ragDollComponentArr)
		{
			rb.isKinematic = false;

            // Each rigidbody needs a Collider on its own object.
            rb.GetComponent<Collider>().enabled = true;
		}

        // Disabled so animation stops overriding the bone poses that physics now drives.
        transform.GetComponent<Animator>().enabled = false;
	}
	
	//disables ragdoll physics
	public void DisableRagDoll()
	{
        ragDollComponentArr = this.gameObject.GetComponentsInChildren<Rigidbody>();
		foreach(Rigidbody rb in ragDollComponentArr)
		{
			rb.isKinematic = true;
            rb.GetComponent<Collider>().enabled = false;
		}

        transform.GetComponent<Animator>().enabled = true;
		
	}
}
