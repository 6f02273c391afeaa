/*
 * Holds one flag, isGamePlaying, which PlayGame sets and EndGame, ResetGame and FinishGame each
 * clear.
 */
using UnityEngine;

public class BrapsGameStatusScript : MonoBehaviour {

	public bool isGamePlaying = false;
	

	void Start () {
	
	}

	
	public void PlayGame() {
		isGamePlaying = true;
	}
	
	public void EndGame() {
		isGamePlaying = false;
	}
	
	public void ResetGame() {
		isGamePlaying = false;
	}
	
	public void FinishGame() {
		isGamePlaying = false;
	}
}
