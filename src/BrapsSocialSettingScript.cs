using UnityEngine;

/// <summary>
/// Social settings: the stored Facebook login flag (1 logged in, 0 not) and where the screenshot
/// to share is kept.
/// </summary>
public class BrapsSocialSettingScript : MonoBehaviour {

	public static string screenshotFilename = "screenshot.png";
	public static string FbLoginStatusID = "FB_LOGIN_STATUS";

	public static int FbGetLoginStatus()
	{
		return PlayerPrefs.GetInt(FbLoginStatusID, 0);
	}

	public static void FbMarkLogin()
	{
		PlayerPrefs.SetInt(FbLoginStatusID, 1);
		PlayerPrefs.Save();
	}

	public static void FbMarkResetLogin()
	{
		PlayerPrefs.SetInt(FbLoginStatusID, 0);
		PlayerPrefs.Save();
	}

	public string GetPath2ScreenShot()
	{
		return Application.persistentDataPath + "/" + screenshotFilename;
	}
}
