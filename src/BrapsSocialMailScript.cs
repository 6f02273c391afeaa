/*
 * Opens the Android email composer through Prime31 Etcetera with an empty recipient, a fixed
 * subject and the given body. One variant also attaches the screenshot whose path the settings
 * script supplies.
 */
using UnityEngine;

public class BrapsSocialMailScript : MonoBehaviour {
    
    public BrapsSocialSettingScript mBrapsSocialSettingScript;

    // Use this for initialization
    void Start()
    {

    }

    public void MailPostImageAndText(string msg)
    {
        Debug.Log(transform.name + "MailPostImageAndText()");
        // This path is only logged; the attachment path comes from GetPath2ScreenShot.
        string file_Path = Application.persistentDataPath + "/" + BrapsSocialSettingScript.screenshotFilename;
        Debug.Log(transform.name + " Image Path:" + file_Path);
        Prime31.EtceteraAndroid.showEmailComposer(string.Empty, "Moto Thrillz - Epic Sword 3D Game", msg, false, mBrapsSocialSettingScript.GetPath2ScreenShot());
    }


    public void MailPostText(string msg)
    {
        Debug.Log(transform.name + "MailPostText()");
        Prime31.EtceteraAndroid.showEmailComposer(string.Empty, "Moto Thrillz - Epic Sword 3D Game", msg, false);
    }

   
}
