/*
 * Spawns the water splash prefab, unrotated, at the world position passed to WaterSplash, and logs
 * each spawn.
 */
using UnityEngine;

public class BrapsGameEffectMgrScript : MonoBehaviour {
	public Transform WaterSplashPrefab;

	// Use this for initialization
	void Start () {
	
	}
	
	public void WaterSplash(Vector3 pos) {
		Debug.Log(name + "Generating Water Splash..");
		Instantiate(WaterSplashPrefab, pos, Quaternion.identity);
	}
}
