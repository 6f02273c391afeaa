/*
 * Logs a message and shows it on the social progress window's label.
 */
using UnityEngine;

public class BrapsSocialLoginLogoutScript : MonoBehaviour
{
    public UILabel msgLabel;
	
	// Use this for initialization
	void Start () {
	
	}
	
    public void SetMsg(string msg)
    {
        Debug.Log("Social In-Progress Window Setting Message:" + msg);
        msgLabel.text=msg;
    }
}
