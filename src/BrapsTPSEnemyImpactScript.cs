using UnityEngine;

/// <summary>
/// Has no behaviour yet; adding it to an object changes nothing.
/// </summary>
public class BrapsTPSEnemyImpactScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

}
