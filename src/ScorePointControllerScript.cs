using UnityEngine;

public class ScorePointControllerScript : MonoBehaviour {
	
	public Transform[] 		scorePointTxfArr;
	private int 			index = 0;
		
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Round-robin: returns the current point, then advances and wraps. With 3 points: 0, 1, 2, 0.
	/// An empty array throws.
	/// </summary>
	public Transform GetScorePointTxf() {
		
		int currentIndex = index;
						
		if(index + 1 >= scorePointTxfArr.Length)
			index = 0;
		else
			index = index + 1;

		return scorePointTxfArr[currentIndex];	
	}
}
