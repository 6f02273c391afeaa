using UnityEngine;

/// <summary>
/// Has no behavior yet. Both callbacks are empty.
/// </summary>
public class DalroraScenarioChangerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
