using UnityEngine;

/// <summary>
/// Keeps the score of the run, shows it on the score label, and holds the player's score read
/// from the Facebook leader board.
/// </summary>
public class DalroraScoreMgrScript : MonoBehaviour {

	public UILabel scoreUIlabel;
	public int scoreVal = 0;
	public long myFbScore = 0;
	public bool debug = false;

	// Use this for initialization
	void Start () {
		UpdateScoreLabel();
	}

	public void AddScore(int score) {
		scoreVal += score;
		UpdateScoreLabel();
	}

	public void UpdateMyFbScore(long fbScore) {
		if(debug)
			Debug.Log(name + " UpdateMyFbScore():" + fbScore);
		myFbScore = fbScore;
	}

	// Every run starts from zero
	public void ResetGame() {
		scoreVal = 0;
		UpdateScoreLabel();
	}

	void UpdateScoreLabel() {
		scoreUIlabel.text = scoreVal.ToString();
	}
}
