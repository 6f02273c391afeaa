/*
 * An empty receiver for the StartGame and EndGame messages; Start and Update do nothing.
 */
using UnityEngine;

public class BrapsThirdPersonSoundControllerScript : MonoBehaviour {
	void Start () {
	}
	void Update () {
	}

    public void StartGame() {

    }

    public void EndGame() {

    }
};
