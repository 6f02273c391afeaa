using UnityEngine;

/// <summary>
/// Follow camera on the main camera: trails its target from behind and above, easing position and
/// turn. Switched on when the intro camera move ends.
/// </summary>
public class DalroraSmoothCameraFollowScript : MonoBehaviour {

	public Transform target;
	public Transform playerTxf;
	public float distance = 10.0f;
	public float height = 5.0f;
	public float damping = 2.0f;
	public float rotationDamping = 3.0f;
	public bool debug;

	// Called by the intro camera once it reached the gate
	public void ChangeTargetToPlayer()
	{
		if(debug)
		{
			Debug.Log(name + " ChangeTargetToPlayer()");
		}
		target = playerTxf;
	}

	// Called when the revived player rides on
	public void EnableFollowPlayer()
	{
		enabled = true;
		ChangeTargetToPlayer();
	}

	// Jumps to the given spot at once; following goes on from there.
	public void ResetGameWithPos(Transform posTxf)
	{
		transform.position = posTxf.position;
		transform.rotation = posTxf.rotation;
	}

	// LateUpdate is called once per frame, after the target moved
	void LateUpdate ()
	{
		if(target == null)
		{
			return;
		}
		Vector3 wantedPos = target.position - target.forward * distance;
		wantedPos = new Vector3(wantedPos.x, target.position.y + height, wantedPos.z);
		transform.position = transform.position + (wantedPos - transform.position) * Mathf.Clamp(damping * Time.deltaTime, 0f, 1f);
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), Mathf.Clamp(rotationDamping * Time.deltaTime, 0f, 1f));
	}
}
