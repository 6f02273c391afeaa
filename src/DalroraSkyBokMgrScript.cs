/*
 * Forwards skybox requests by name as LoadSkyBox to its own object, and turns fog off at game end
 * or reset.
 */
using UnityEngine;

public class DalroraSkyBokMgrScript : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	public void ShowSkyBox(string mName)
	{
		transform.SendMessage("LoadSkyBox", mName);
	}
	
	public void GameLastSteps()
	{
		RenderSettings.fog = false;
	}
	public void ResetGame()
	{
		RenderSettings.fog = false;
	}
}
