using UnityEngine;

/// <summary>
/// On the object tagged exploder_mgr: what a grenade hit is told; an enemy takes the grenade hit
/// (the grenade itself shows the blast and plays its sound).
/// </summary>
public class ExploderMgrScript : MonoBehaviour {

	void Explode(GameObject target) {
		Debug.Log("[Exploder] Explode:" + target.name);
		if(target.tag == "Enemy") {
			target.transform.BroadcastMessage("InternalGrenedeHit");
		}
	}
}
