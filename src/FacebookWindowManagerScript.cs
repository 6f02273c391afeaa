/*
 * Shows either the login button and logged-out message or the logout button and logged-in message,
 * going by the login status kept by BrapsSocialSettingScript. It refreshes when enabled, when the
 * login or logout notice messages arrive, and every 1.5 seconds.
 */
using UnityEngine;

public class FacebookWindowManagerScript : MonoBehaviour {
	
	public Transform loginTxf;
	public Transform logoutTxf;
	
	public Transform loggedInMsgTxf;
	public Transform loogedOutMsgTxf;
	
	void Start () 
	{
	}
	
	void OnEnable()
	{
		Refresh();
	}
	
	public void Refresh()
	{
		// Status 1 shows the logged-in controls; any other value shows the logged-out ones.
		if(BrapsSocialSettingScript.FbGetLoginStatus() == 1)
		{
			// We are logged in
			NGUITools.SetActive(logoutTxf.gameObject, true);
			NGUITools.SetActive(loginTxf.gameObject, false);
			NGUITools.SetActive(loggedInMsgTxf.gameObject, true);
			NGUITools.SetActive(loogedOutMsgTxf.gameObject, false);
		}
		else
		{
			NGUITools.SetActive(logoutTxf.gameObject, false);
			NGUITools.SetActive(loginTxf.gameObject, true);
			NGUITools.SetActive(loggedInMsgTxf.gameObject, false);
			NGUITools.SetActive(loogedOutMsgTxf.gameObject, true);
		}
	}
	
	void NotifyFacebookLoginOK()
	{
		Refresh();
	}
	
	void NotifyFacebookLogoutOK()
	{
		Refresh();
	}
	
	float time;
	void Update () 
	{
		time += Time.deltaTime;
		if(time>1.5f)
		{
			Refresh();
			time = 0;
		}
	}
}
