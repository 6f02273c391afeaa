/*
 * While a game runs, reveals one randomly chosen artifact child from time to time. Update counts
 * time. Once no artifact is showing and the count passes timeLimit, it activates one child, moves
 * all children to the "coin" layer and the gate to "Default", and tells the level manager. Hide
 * puts all of them back on the "invisible" layer and restores the starting position.
 */
using UnityEngine;

public class BrapsArtifactGenratorScript : MonoBehaviour {

	// Use this for initialization
	public Transform levelMgrTxf;
	public Transform artifactsTxf;

	public Transform gateTxf;
	public float minTime = 20f;
	public float maxTime = 40f;
	public float timeLimit = 15f;
	
	private Vector3 initPos;
	private bool isPlaying;
	public float time;
	private int lastScore;
	public bool displayArtifact;
	void Start () 
	{
		initPos = transform.position;
		Hide();
	}
	
	//Function from game start button
	void PlayGame()
	{
		isPlaying = true;
	
	}

	//EndGame Called from Game Event Mgr
	void EndGame()
	{
		isPlaying = false;
	}
	
	void FinishGame()
	{
		isPlaying = false;
		displayArtifact = false;
		Hide();
	}

	void ResetGame()
	{
		time = 0f;
		isPlaying = false;
		displayArtifact = false;
	}
	
	private void Show()
	{
	
		foreach(Transform artifactTxf in artifactsTxf)
		{
			artifactTxf.gameObject.layer = LayerMask.NameToLayer("coin");
		}
		
		gateTxf.gameObject.layer = LayerMask.NameToLayer("Default");

	}
	private void Hide()
	{
		transform.position = initPos;
		foreach(Transform artifactTxf in artifactsTxf)
		{
			artifactTxf.gameObject.layer = LayerMask.NameToLayer("invisible");
		}
		gateTxf.gameObject.layer = LayerMask.NameToLayer("invisible");
		displayArtifact = false;
		time = 0f;
	}
	
	void Update () 
	{
		if(!isPlaying)
		{
			return;
		}
	
		time = time + Time.deltaTime;
			
		
		// The first wait uses timeLimit as set (15 by default), and each reveal draws the next
		// wait between minTime and maxTime. displayArtifact blocks further reveals until
		// FinishGame or ResetGame clears it.
		if (!displayArtifact && time > timeLimit)
		{
			//reset time
			time = 0f;
			timeLimit = Random.Range (minTime,maxTime);
			
			for(int i=0;i<artifactsTxf.childCount;i++)
			{
				artifactsTxf.GetChild(i).gameObject.SetActive(false);
			}
			// artifactsTxf needs at least one child. The integer Random.Range excludes its upper
			// bound, so the index stays between 0 and childCount-1.
			artifactsTxf.GetChild(Random.Range(0,artifactsTxf.childCount)).gameObject.SetActive(true);
			Show();
			levelMgrTxf.SendMessage("GenerateArtifact",transform);
			displayArtifact = true;
		}    
		
		
		
		
	}
}
