//--------------------------------------------------------------
//
// This script handles the Windows in the game.
// This script has to be attached to the Window Manager
// Game object. 
//
//
// Set in the editor: (Important)
// _________________________________________
// All child windows should be assigned to array
// in the same order as their ID.
//---------------------------------------------------------------

using UnityEngine;


//----------------------------------------------------------------
// 
// Class iWindowManagerScript
//
//---------------------------------------------------------------
public class iWindowManagerScript : MonoBehaviour 
{
	/// <summary>
	/// Tracks the normal window treated as on screen; Start points it at the play menu, and Show,
	/// ShowLast and ShowIapInitiatingWindow call Hide on it, so it must not be null when they run.
	/// </summary>
	GameObject currentWindowGO = null;
	/// <summary>
	/// The normal window shown before the current one; it stays null after Start until Show
	/// switches between two different normal windows or ShowIapInitiatingWindow runs, and ShowLast
	/// needs it set.
	/// </summary>
	GameObject lastWindowGO = null;
	
	//
	//--------------------------------------
	//	
	// INPUT SETTINGS IN EDITOR
	//
	//--------------------------------------
	/*******************************************/
	public Transform gameSystemTxf;
	/// <summary>
	/// Searched once, lazily, in Show or Hide for the player root transform that receives the
	/// score-menu reset.
	/// </summary>
	public Transform transformMgrTxf;
	public Transform levelMgrTxf;
	/*******************************************/


	
	public bool debug = false;
	
	//	
	// UI OBJECTS AS WINDOWS
	//
	public GameObject[] WindowArray;
	
	//	
	// PRIVATES
	//
	private Transform playerTxf;	
	
	// Use this for initialization
	void Start () 
	{
		//setup all 
		//window to be shown
		currentWindowGO = WindowArray[WINDOW_MGR.WINDOW_ID_PLAY_MENU];
		// Seeds the stored IAP-initiating window with the play menu, so ShowIapInitiatingWindow
		// has a valid index even if nothing else sets it.
		DalroraGameSettingScript.SetIapInitiatingWindowID(WINDOW_MGR.WINDOW_ID_PLAY_MENU);
		lastWindowGO = null;
		
		//
		//Hide all windows
		//
		foreach(GameObject windowGO in WindowArray)
		{
			// Slots may be left empty, but any filled slot must carry a WindowScript. Every
			// window, the play menu included, starts hidden; CameraMovedToGate later shows the
			// play menu without touching currentWindowGO.
			if(null != windowGO)
			{
				windowGO.GetComponent<WindowScript>().Hide();
			}
		}
	}
	
	private void NotifyUpdateStatus()
	{
		foreach(GameObject windowGO in WindowArray)
		{
			if(null != windowGO)
			{
				// DontRequireReceiver lets windows without a ForceUpdate handler be skipped
				// without an error log.
				windowGO.transform.BroadcastMessage("ForceUpdate",SendMessageOptions.DontRequireReceiver);
			}
		}
	}

	private void ShowSaveMeMenu()
	{
		// Passes code 15, which Show maps to the save-me window (ID 4).
		Show(WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_GAME_OVER);
	}


	public void StartGame()
	{
		CameraMovedToGate();
	}

	public void EndGame()
	{
		if(true == debug)
		{
			Debug.Log("Window Manager: EndGame Received..");	
		}
		// Invoke finds the method by its name string after 0.55 seconds, so renaming
		// ShowSaveMeMenu would stop the save-me window from opening without any compile error.
		Invoke("ShowSaveMeMenu",0.55f);
	}

	public void FinishGame()
	{	
		if(true == debug)
		{
			Debug.Log("Window Manager: FinishGame Received..");
		}
		
		Show(WINDOW_MGR.BUTTON_TYPE_GENERIC_LEVEL_COMPLETED);
	}

	public void ResetGame()
	{
		if(true == debug)
		{
			Debug.Log("Window Manager:ResetGame");
		}
		
		
		// The play-menu window's game object must also carry GameSystemEnableDisableScript; no
		// window is shown or hidden here.
		WindowArray[WINDOW_MGR.WINDOW_ID_PLAY_MENU].GetComponent<GameSystemEnableDisableScript>().ResetGame();
		
		
	}
	
	public void TriggerPlay()
	{
	}

	public Transform GetSocialInternetInProgWindow()
	{
		return WindowArray[WINDOW_MGR.WINDOW_ID_SOCIAL_IN_PROGRESS].transform;
	}

	public void CameraMovedToGate()
	{
		if(WindowArray[WINDOW_MGR.WINDOW_ID_PLAY_MENU] != null)
		{
			// Shown directly through WindowScript, so currentWindowGO and lastWindowGO stay as
			// they were.
			WindowArray[WINDOW_MGR.WINDOW_ID_PLAY_MENU].GetComponent<WindowScript>().Show();
		}

		foreach(GameObject windowGO in WindowArray)
		{

			// Only windows tagged game_play_window get the message; SendMessage with its default
			// options logs an error if such a window has no CameraMovedToGate method.
			if(null != windowGO && windowGO.tag == "game_play_window" )
			{
				windowGO.transform.SendMessage("CameraMovedToGate");
			}
		}
	}
	
	public void ShowLast()
	{
		// Swaps current and last, so two calls in a row return to the window that was showing
		// first.
		GameObject tempGO = currentWindowGO;
		currentWindowGO.GetComponent<WindowScript>().Hide();
		lastWindowGO.GetComponent<WindowScript>().Show();
		currentWindowGO = lastWindowGO;
		lastWindowGO = tempGO;
	}
	
	public void ShowIapInitiatingWindow()
	{
		int winID = DalroraGameSettingScript.GetIapInitiatingWindowID();
		if(debug == true) 
		{
			Debug.Log(name + " ShowIapInitiatingWindow() ID:" + winID);	
		}
		
		// Unlike Show, this ignores WINDOW_TYPE: whatever is current, overlay or not, is hidden
		// and becomes last before the stored window ID is shown.
		lastWindowGO = currentWindowGO;
		
		lastWindowGO.GetComponent<WindowScript>().Hide();
	
		currentWindowGO = WindowArray[winID];

		
		currentWindowGO.GetComponent<WindowScript>().Show();
		
	}

	public void ShowToast(string msg)
	{
		// The message is set before the toast is activated, and the toast is not tracked as
		// current, so it stays over whatever window is showing.
		WindowArray[WINDOW_MGR.WINDOW_ID_TOAST].transform.GetComponent<DalroraToastScript>().SetMsg(msg);

		NGUITools.SetActive(WindowArray[WINDOW_MGR.WINDOW_ID_TOAST],true);
	}

	public void Show(int ButtonID)
	{
		
		if(debug == true)
		{
			Debug.Log("WINDOW MGR: Show Window Button ID:" + ButtonID);
		}

		
		// Default when no test below matches: for example, code 2007 (IAP notify OK) or code 0
		// shows the play menu (ID 1).
		int WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		
		if(null == playerTxf)
		{
			// Looked up once and cached; TransformArr must hold the player root at that index
			// before the first Show or Hide.
			playerTxf = transformMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT];
		}
		
		// The tests are separate ifs, not else-if, so a code matching several tests ends with the
		// last one's window; codes tested twice below map to the same window each time.
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_POPUP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_POPUP_MENU;
		}

		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_RATE_ME_MAC_OSX)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_RATE_ME;
		}

		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_PRODUCT_ALREADY_RECEIVED)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_POPUP_PRODUCT_RXD;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_HELP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_HELP;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_TWITTER)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_TWITTER;
		}

		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_BACK_TO_GAME)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_LEVEL_COMPLETED)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_GAME_LEVEL_COMPLETED;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SCORE_MENU)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SCORE_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SETTINGS)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SETTING;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_LEVELS)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_LEVELS;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_HOME)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_MENU)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_MAIN_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SHARE)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHARE;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_UPGRADE_PLAYERS)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAYERS_UPGRADE;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_UPGRADE_BIKES)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_UPGRADE_BIKES;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_PLAY)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;	
		}

		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_LEVEL_LOCK_POPUP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_UNLOCK_POPUP;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_POWERS)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_MY_POWERS;	
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SHARE)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHARE;	
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SHARE_FB)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_NONE;	
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_FB_FRIENDS)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_FRIENDS;	
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SCORES)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SCORE_MENU;	
		}
		
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GAME_SERVICES)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_GOOGLE_GAME_PLAY;	
		}
		
		// Main-menu codes are the small values 1 to 9, so any caller passing 1 gets the play menu,
		// whatever button it came from.
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_HOME)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;	
		}
		
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_PLAY)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		}	
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_SHOP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHOP;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_SHOP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHOP;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_MENU)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_MAIN_MENU;
		}
	
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_FB)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_FB_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_TW)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_TW_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_PLAY)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		}
	
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_SHOP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHOP;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_SHOP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHOP;
		}
		
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_GAME_OVER)
		{
			// Save-me flow: game over 15 opens save me; skip 43 opens the score menu; gems 42
			// opens not-enough-gems, whose OK 31 goes to the shop and cancel 32 back to save me,
			// as does the shop's 68; free 41 has no test and falls to the play menu.
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SAVE_ME;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SAVEME_SKIP)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SCORE_MENU;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SAVEME_GEM)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SAVE_ME_NOT_ENOUGH_GEMS;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SAVEME_NOT_ENGOUGH_GEM_CANCEL)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SAVE_ME;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SAVEME_NOT_ENGOUGH_GEM_OK)
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SHOP;
		}

		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SHOP_BACK_TO_SAVE_ME) 
		{
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SAVE_ME;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SAVEME_BACK_TO_GAME)
		{		
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_PLAY_MENU;
		}
		

		//shop back to main menu button
		if(ButtonID ==  WINDOW_MGR.BUTTON_TYPE_SHOP_MENU_BUTTON)
		{
			if(debug == true)
			{
				Debug.Log("shop menu button - window mgr");
			}
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_MAIN_MENU;
		}
	
		//if externet not cconnect close all and show the NO Internet popup
		//
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_INTERNET_NOT_CONN_OK)
		{	
			if(debug == true)
			{
				Debug.Log("shop menu Buy button - window mgr");
			}
			// Code 21 opens the not-connected window itself rather than closing it.
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_INTERNET_NOT_CONNECTED;
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_SOCIAL_IN_PROGRESS)
		{	
			if(debug == true)
			{
				Debug.Log("Social internet request in progress menu Buy button - window mgr");
			}
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_SOCIAL_IN_PROGRESS;
		}
		
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_IAP_IN_PROGRESS)
		{
			if(debug == true)
			{
				Debug.Log("shop menu Buy button - window mgr");
			}
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_IAP_INPROGRESS;
		}
		
		//if Unable To Pay IAP
		//
		if(ButtonID == WINDOW_MGR.EVENT_TYPE_IAP_UNABLE_TO_PAY)
		{
			if(debug == true)
			{
				Debug.Log("IAP: Unable to Pay");
			}
			// IAP result events 2001 to 2004 arrive through this same method and open windows 11
			// to 14.
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_IAP_UNABLE_TO_PAY;
		}
		
		
		//if IAP Purchase Success
		//
		if(ButtonID == WINDOW_MGR.EVENT_TYPE_IAP_PURCHASE_SUCCESS)
		{
			if(debug == true)
			{
				Debug.Log("IAP: Purchase Success");
			}	
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_SUCCESS;
		}
		
		//if IAP Purchase Cancelled
		//
		if(ButtonID == WINDOW_MGR.EVENT_TYPE_IAP_PURCHASE_CANCELLED)
		{
			if(debug == true)
			{
				Debug.Log("IAP: Purchase Cancelled");
			}
			
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_CANCELLED;
		}
		
		//if IAP Purchase Failed
		//
		if(ButtonID == WINDOW_MGR.EVENT_TYPE_IAP_PURCHASE_FAILED)
		{
			if(debug == true)
			{
				Debug.Log("IAP: Purchase Cancelled");
			}
			
			WINDOW_ID_TO_SHOW = WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_FAILED;
		}

		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_IAP_NOTIFY_WINDOW_OK)
		{
			// Logs only; no window is chosen, so the play-menu default is shown.
			if(debug == true)
			{
				Debug.Log("IAP: IAP Notify Window OK Button Clicked..");
			}
		}

		//show the window
		Debug.Log(name + " show window id:" + WINDOW_ID_TO_SHOW);

		// The window is shown before its type is checked, so an overlay appears on top and the
		// tracking fields are left alone.
		WindowArray[WINDOW_ID_TO_SHOW].GetComponent<WindowScript>().Show();
		if(WindowArray[WINDOW_ID_TO_SHOW].GetComponent<WindowScript>().WINDOW_TYPE == WINDOW_MGR.WINDOW_TYPE_NORMAL)
		{	
			// Re-showing the current window neither hides it nor overwrites lastWindowGO, which
			// keeps ShowLast's target.
			if(currentWindowGO != WindowArray[WINDOW_ID_TO_SHOW])
			{
				currentWindowGO.GetComponent<WindowScript>().Hide();
				lastWindowGO = currentWindowGO;
			}
			
			
			currentWindowGO = WindowArray[WINDOW_ID_TO_SHOW];
		}

		if(WINDOW_ID_TO_SHOW == WINDOW_MGR.WINDOW_ID_SCORE_MENU)
		{
			// Only the score menu, reached by codes 1012, 1008 or 43, resets the player;
			// SendMessage logs an error if the player root has no TriggerResetPlayerPos method.
			playerTxf.SendMessage("TriggerResetPlayerPos");
		}

	}
	
	public void Hide(int ButtonID)
	{
	
		if(debug == true)
		{
			Debug.Log("WINDOW MGR: Hide Window Button ID:" + ButtonID);
		}
		
		
		// Any code except the level-lock popup (1011) hides the main-menu window, ID 0.
		int WINDOW_ID_TO_HIDE = WINDOW_MGR.WINDOW_ID_MAIN_MENU;
		
		if(null == playerTxf)
		{
			playerTxf = transformMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT];
		}
		
		if(ButtonID == WINDOW_MGR.BUTTON_TYPE_GENERIC_LEVEL_LOCK_POPUP)
		{
			WINDOW_ID_TO_HIDE = WINDOW_MGR.WINDOW_ID_UNLOCK_POPUP;	
		}
		
		WindowArray[WINDOW_ID_TO_HIDE].GetComponent<WindowScript>().Hide();
		if(WindowArray[WINDOW_ID_TO_HIDE].GetComponent<WindowScript>().WINDOW_TYPE == WINDOW_MGR.WINDOW_TYPE_NORMAL)
		{
			// Only the reference moves back: the last window is not shown again and lastWindowGO
			// keeps its value, so current and last then point at the same object.
			currentWindowGO = lastWindowGO;
		}
	}

	public void UpdateArtifactStats()
	{
		// Forwards to the game system by message name; a receiver must exist on gameSystemTxf, or
		// Unity logs an error.
		gameSystemTxf.SendMessage("WM2GS_UpdateArtifactStats");
	}
}
