/*
 * Keeps the player's bullet count and shows it on the dashboard. On its first frame Update calls
 * BulletUpdate(0), so the dashboard gets the starting total before any shot. Each BulletUpdate
 * subtracts its count, sends the new total to the dashboard, then checks for game over.
 */
using UnityEngine;

public class GenericPlayerAmmunitionControllerScript : MonoBehaviour {

	public Transform GameControllerTxf;	
	public Transform DashBoardControllerTxf;
	
	private GameDashBoardControllerScript gameDashBoardControllerScript;
	private bool initDone;
		
	public int total_bullets = 100;
	
	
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
			BulletUpdate(0);
		}
	}
	
	
	public int GetBullets()
	{
		return total_bullets;
	}
	
	void BulletUpdate(int count)
	{
		total_bullets-=count;
		gameDashBoardControllerScript=(GameDashBoardControllerScript)DashBoardControllerTxf.GetComponent(typeof(GameDashBoardControllerScript));
		gameDashBoardControllerScript.UpdateBulletCounts(total_bullets);
		
		// A total of zero or below ends the game: 100 minus 100 leaves 0, which triggers game
		// over.
		if(total_bullets<=0)
		{
			GameControllerCScript gameControllerCScript= (GameControllerCScript)GameControllerTxf.GetComponent(typeof(GameControllerCScript));
			gameControllerCScript.setGameOver(true,"From_BulletUpdate:Bullets Over");
		}
		
	}
	
}
