using UnityEngine;

/// <summary>
/// Placeholder with an empty Start.
/// </summary>
public class BrapsGameExitGateScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
