using UnityEngine;

/// <summary>
/// Game flow hooks; Start, Update, StartGame and EndGame have empty bodies, so nothing in this
/// class acts yet.
/// </summary>
public class DalroraGameControllerScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void StartGame() {

	}

	void EndGame() {

	}

}
