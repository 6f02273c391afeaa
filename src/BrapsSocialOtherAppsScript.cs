/*
 * Shares text, or the settings script's screenshot together with text, through the Android native
 * share intent via Prime31 Etcetera.
 */
using UnityEngine;

public class BrapsSocialOtherAppsScript : MonoBehaviour
{
    public BrapsSocialSettingScript mBrapsSocialSettingScript;
	// Use this for initialization
	void Start () {
	
	}


    public void OtherAppsPostImageAndText(string msg)
    {
        Debug.Log(transform.name + "OtherAppsPostImageAndText()");
        // The screenshot path is fetched from the settings script on each call.
        Prime31.EtceteraAndroid.shareImageWithNativeShareIntent(mBrapsSocialSettingScript.GetPath2ScreenShot(),msg);
    }


    public void OtherAppsPostText(string msg)
    {
        Debug.Log(transform.name + "OtherAppsPostText()");
        Prime31.EtceteraAndroid.shareWithNativeShareIntent(msg, "Moto Thrillz - Message", "Moto Thrillz", null);
    }
}
