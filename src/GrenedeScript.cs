/*
 * Grenade that turns its collider into a trigger 0.4 seconds after launch and removes itself after
 * 10 seconds. On its first trigger contact with something not tagged as a player, it spawns the
 * explosion effect and asks the sound controller to play an impact. It then sends Explode to the
 * exploder manager found in Start and destroys itself.
 */
using UnityEngine;

public class GrenedeScript : MonoBehaviour {


	public Transform GrenedeExplosion;
	public AudioClip audioExplosion;

	private Transform ExploderMgrTxf;
	private float launchedTime;
	private bool isExploded;

	// Use this for initialization
	void Start () {
		ExploderMgrTxf = GameObject.FindGameObjectWithTag("exploder_mgr").transform;
		launchedTime = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {

		launchedTime += Time.deltaTime;

		if(launchedTime >= 0.4f)
			this.transform.collider.isTrigger = true;

		if(launchedTime > 10) {
			Destroy(gameObject);
		}

	}
	void PlaySound() {
		
		Transform SoundControllerTxf = GameObject.FindGameObjectWithTag("sound_controller").transform;
		SoundControllerTxf.SendMessage("PlayImpact");
	}

	void OnTriggerEnter(Collider other) {

		Debug.Log("[Grenede] On Trigger.. :" + other.transform.tag);

		if(other.transform.tag == "player_second") return;
		if(other.transform.tag == "player_main") return;
		if(isExploded) return;

		// Marked exploded first so a second overlap in the same step cannot explode it again.
		isExploded = true;
		this.transform.collider.enabled = false; // 한번듦 
		Instantiate(GrenedeExplosion, this.transform.position, Quaternion.identity); // PS
		PlaySound();

		// A hit on any part of an object whose root is tagged Enemy explodes the whole root; other
		// hits explode only the touched object.
		if(other.transform.root.tag != "Enemy") {
			ExploderMgrTxf.SendMessage("Explode", other.transform.gameObject);
		}else {

			ExploderMgrTxf.SendMessage("Explode", other.transform.root.gameObject);
		}

		Destroy(gameObject);

	}
}
