/*
 * Static trace switches that scripts read to turn on logging for one area, all false by default.
 * The collision detector reads PLAYER_ROAD_COLLISION and the coin collector reads COIN_COLLECTOR
 * only in Start, so changing them later does not reach those scripts.
 */
using UnityEngine;

public class DalroraDebugTraceMgrScript : MonoBehaviour {
	
	public static bool GAME_SYSTEM = false;
	public static bool PLAYER_TRACE = false;
	public static bool ROAD_GENERATOR_TRACE = false;
	public static bool AUTO_PLAY = false;
	public static bool ACCELEROMETER = false;
	public static bool HEARTS = false;
	public static bool COINS = false;
	public static bool ASSET_MGR = false;
	public static bool COIN_COLLECTOR = false;
	public static bool SCENE_MGR = false;
	public static bool LEVEL_MGR = false;
	public static bool PLAYER_ROAD_COLLISION = false ;
	

	// Use this for initialization
	void Start () {
		
	}
	

}
