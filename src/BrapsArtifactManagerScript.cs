/*
 * Sends game-phase messages on to every transform in artifactArr, so each power-up timer hears
 * about the last steps and about straight road starts and ends.
 */
using UnityEngine;

public class BrapsArtifactManagerScript : MonoBehaviour {

	private bool isPlaying;

	public Transform[] artifactArr;
	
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
	}

	void ResetGame()
	{
		isPlaying = false;
	}
	
	void GameLastSteps()
	{
		for(int i=0;i<artifactArr.Length;i++)
		{
			// This message is sent without DontRequireReceiver, so each entry needs an EndArtifact
			// method or Unity logs an error. The road notices below tolerate receivers that lack
			// them.
			artifactArr[i].SendMessage("EndArtifact");
		}
	}
	
	
	void NotifyStraightRoadEnds()
	{
		for(int i=0;i<artifactArr.Length;i++)
		{
			artifactArr[i].SendMessage("NotifyStraightRoadEnds",SendMessageOptions.DontRequireReceiver);
		}		
	}
	
	void NotifyStraightRoadStarts()
	{
		for(int i=0;i<artifactArr.Length;i++)
		{
			artifactArr[i].SendMessage("NotifyStraightRoadStarts",SendMessageOptions.DontRequireReceiver);
		}
	}

}
