using UnityEngine;

/// <summary>
/// One panel in WindowArray. WINDOW_ID should equal its index there, and WINDOW_TYPE decides
/// whether showing it replaces the current window or overlays it.
/// </summary>
public class WindowScript : MonoBehaviour 
{
	public int WINDOW_ID;
	
	public int WINDOW_TYPE = WINDOW_MGR.WINDOW_TYPE_NORMAL;

	public GameObject windowMgrGO;

	//
	// UNITY INTERFACE
	// ------------------------------------------------------
	//
	
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	// SendCommandToWindowMgr
	public void SendCommandToWindowMgr(int buttonPressType)
	{
		// Needs windowMgrGO set in the editor with an iWindowManagerScript attached; the code is
		// routed through the manager's Show, never shown directly.
		windowMgrGO.GetComponent<iWindowManagerScript>().Show(buttonPressType);
	}

	public void Show()
	{	
		// NGUITools.SetActive switches the whole object and its children, so anything they run on
		// enable or disable fires here.
		NGUITools.SetActive(gameObject, true);
	}
	
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
}
