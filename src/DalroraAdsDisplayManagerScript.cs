using UnityEngine;

public class DalroraAdsDisplayManagerScript : MonoBehaviour {

	private GameObject adMgrGO;
	// Use this for initialization
	void Start () 
	{		
	}

	//Function from game start button
	void PlayGame()
	{
	}

	//Function from Unity restart button
	public void ResetGame()
	{
	}
	
	void ShowFullScreenAdd()
	{

	
	}
	
	
	//EndGame Called from Game Event Mgr
	void EndGame()
	{
	}
	
	void FinishGame()
	{
	}



}
