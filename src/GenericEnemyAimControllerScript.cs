using UnityEngine;

public class GenericEnemyAimControllerScript : MonoBehaviour {

	public GenericEnemy3DModelScript genericEnemy3DModelScript;
	public Transform leftHandTxf;	
	public Transform rightHandTxf;
	public Transform neckTxf;
	private bool enableRotate = false;
	private Transform targetTxf;
	public float rotationOffSetVal = -1.5f;
	public float maxRotation = 45.0f;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	float GetDiffAngle(Transform aimFointTxf){
		float diffAngle = 0.0f;
		return diffAngle;
	}
	
	void LateUpdate () {
	}
	
	/// <summary>
	/// Stores the aiming flag and the neck target together; either call replaces the previous
	/// target.
	/// </summary>
	public void EnableRotate(bool enable, Transform paramtargetTxf){
		enableRotate = enable;
		targetTxf = paramtargetTxf;
	}
	
	public 	void RotateInShootingDir(Transform PlayerTxf)
	{
		if (PlayerTxf == null) {
			return;
		}
		
		// Get the shooting point.
		if (genericEnemy3DModelScript != null) {
			Transform shootingPointTxf = genericEnemy3DModelScript.GetShootingPointTxf ();
			if (shootingPointTxf != null) {
				Vector3 shootingDir = (PlayerTxf.position - shootingPointTxf.position).normalized;
				
				if (this.transform != null) {
					// Turns the whole root to the shooting direction, offset by rotationOffSetVal
					// degrees about Y.
					this.transform.root.rotation = Quaternion.LookRotation (new Vector3 (shootingDir.x, 0.0f, shootingDir.z)) * Quaternion.Euler (0.0f, rotationOffSetVal, 0.0f);
				} 
			}
		}		
	}

	/**
	 * Simple aim to a given target(eg. player), only turns the neck.
	 */
	void AimWithGun()
	{
		float rotSpeed = 2.0f; 		
		
		Vector3 newDir = targetTxf.position - neckTxf.position;
		// Zeroing y keeps the neck turning only about the vertical axis, ignoring height
		// difference.
		newDir.y = 0.0f;
		
		Quaternion newRotation = Quaternion.LookRotation(newDir);
		// Each call moves deltaTime times 2 of the remaining way, e.g. about 0.033 at 60 fps, so
		// the neck eases toward the target.
		neckTxf.rotation = Quaternion.Slerp (neckTxf.rotation, newRotation, Time.deltaTime * rotSpeed);				
	}
}
