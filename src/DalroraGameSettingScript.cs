using UnityEngine;

/// <summary>
/// The game's settings: the chosen rider and bike and the completed levels are saved in PlayerPrefs;
/// the pause state and the window that started a purchase last only while the game runs.
/// </summary>
public class DalroraGameSettingScript {

	static int gamePaused = 0;
	static int iapInitiatingWindowID = WINDOW_MGR.WINDOW_ID_PLAY_MENU;

	public static int GetCurrentPlayerIndex()
	{
		return PlayerPrefs.GetInt("current_player_index", 0);
	}

	public static void SetCurrentPlayerIndex(int index)
	{
		PlayerPrefs.SetInt("current_player_index", index);
		PlayerPrefs.Save();
	}

	public static string GetCurrentBikeId()
	{
		return PlayerPrefs.GetString("current_bike_id", "bike_01");
	}

	public static void SetCurrentBikeId(string bikeID)
	{
		PlayerPrefs.SetString("current_bike_id", bikeID);
		PlayerPrefs.Save();
	}

	// 1 while the game is paused, 0 otherwise.
	public static int GetGamePausedStatus()
	{
		return gamePaused;
	}

	public static void SetGamePause()
	{
		gamePaused = 1;
	}

	public static void ResetGamePause()
	{
		gamePaused = 0;
	}

	public static int GetIapInitiatingWindowID()
	{
		return iapInitiatingWindowID;
	}

	public static void SetIapInitiatingWindowID(int windowID)
	{
		iapInitiatingWindowID = windowID;
	}

	// -1: no upgrade bought, so the power-ups last their base time.
	public static int GetMagnetTimeFactor()
	{
		return PlayerPrefs.GetInt("magnet_time_factor", -1);
	}

	public static int GetShieldTimeFactor()
	{
		return PlayerPrefs.GetInt("shield_time_factor", -1);
	}

	// 1 when the shop is opened from the save-me offer.
	public static int GetSaveme()
	{
		return PlayerPrefs.GetInt("saveme", 0);
	}

	public static void SetLevelComplete(bool complete, int level)
	{
		Debug.Log("DalroraGameSettingScript SetLevelComplete level:" + level + " complete:" + complete);
		PlayerPrefs.SetInt("level_complete_" + level, complete ? 1 : 0);
		PlayerPrefs.Save();
	}
}
