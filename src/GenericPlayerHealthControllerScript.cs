using UnityEngine;

public class GenericPlayerHealthControllerScript : MonoBehaviour {
	
	public Transform GameControllerTxf;	
	public Transform DashBoardControllerTxf;
	
	private GameDashBoardControllerScript gameDashBoardControllerScript;
	private bool initDone;
		
	public  int total_health=100;
	
	
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(initDone==false)
		{
			initDone=true;
			// Runs once on the first frame, matching the ammunition controller's startup.
			HealthUpdate(0);
		}
	}
	
	
	public void HealthUpdate(int count)
	{
		total_health-=count;
		
		// With no health left the game controller offers save-me.
		if(total_health<=0)
		{
			GameControllerCScript gameControllerCScript= (GameControllerCScript)GameControllerTxf.GetComponent(typeof(GameControllerCScript));
			gameControllerCScript.PlayerDead();
		}
	}
}
