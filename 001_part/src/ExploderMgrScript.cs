using UnityEngine;

/// <summary>
/// On the object tagged exploder_mgr: blows up what a grenade hit. An enemy takes the grenade hit,
/// anything else is blown away.
/// </summary>
public class ExploderMgrScript : MonoBehaviour {

	void Explode(GameObject target) {
		Debug.Log("[Exploder] Explode:" + target.name);
		if(target.tag == "Enemy") {
			target.transform.BroadcastMessage("InternalGrenedeHit");
		} else {
			target.SetActive(false);
		}
	}
}
