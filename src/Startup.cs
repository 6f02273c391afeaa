using UnityEngine;


public class Startup : MonoBehaviour {

	// Use this for initialization
	void Start () {
		StartGame();
	}

	/// <summary>
	/// Loads the scene at build index 1 on the first frame; reordering the build list changes which
	/// scene opens.
	/// </summary>
	void StartGame() {
		Application.LoadLevel(1);
	}
}
