using UnityEngine;

/// <summary>
/// Windows in WindowArray and popups in popupWindowArr are found by fixed indices. Showing a popup
/// turns off the colliders of every window first, and hiding it turns them back on, so the windows
/// behind a popup take no clicks.
/// </summary>
public class WindowManagerScript : MonoBehaviour
{
	
	public Transform currentActiveWindowTxf;
	string previousTag = "Untagged";
	float prevZPos;
	
	/// <summary>
	/// Indexed by WINDOW_ID_*, with 0 main store, 1 buy stars and 2 item store, so it needs at
	/// least three entries. Every entry must be assigned, because PauseAllWindow does not check for
	/// null.
	/// </summary>
	public Transform[] WindowArray;
	public float frontZPos = 1.0f;
	
	public Transform[] popupWindowArr;
	/// <summary>
	/// These IDs are indices into popupWindowArr. They are public, so Inspector values replace
	/// these defaults, and the array must be longer than the highest ID in use (17 needs 18
	/// entries).
	/// </summary>
	public int  POPUP_ID_XXXXXXX = 1;
	public int POPUP_ID_PURCHASE_IN_PROG = 2;
	public int POPUP_ID_PURCHASE_FAILED = 3;
	public int POPUP_ID_PURCHASE_SUCCESS = 4;
	public int POPUP_ID_PRODUCT_REQ_FAILED = 5;
	public int POPUP_ID_PRODUCT_REQ_RXD = 6;
	public int POPUP_ID_CAN_NOT_MAKE_PAYMENT = 7;

	
	public int POPUP_ID_GET_ONE_LIFE = 8;
	public int POPUP_ID_GET_BULLETS = 9;
	public int POPUP_ID_GET_ARMOUR = 10;
	public int POPUP_ID_GET_GRENEDES = 11;
	public int POPUP_ID_GET_HP_BULLETS = 12;
	public int POPUP_ID_GET_MISSILE = 13;
	public int POPUP_ID_NOT_ENOUGH_STARS = 14;
	public int POPUP_ID_BUY_LEVEL_3 = 15;
	public int POPUP_ID_BUY_LEVEL_4 = 16;
	/// <summary>
	/// This has no initializer, so it is 0 unless it is set in the Inspector.
	/// </summary>
	public int POPUP_ID_GET_ITEM_FAILED;
	public int POPUP_ID_NOT_CONNECTED = 17;
	
	
	int WINDOW_ID_BUY_STARS = 1;
	int WINDOW_ID_ITEM_STORE = 2;
	int WINDOW_ID_MAIN_STORE_AND_BUY = 0;
	
	private void FUNC_ENTRY(string f)
	{
		Debug.Log("---->" + f);
	}
	
	private void FUNC_EXIT(string f)
	{
		Debug.Log("<----" + f);
	}
	
	/// <summary>
	/// Null entries are skipped, so popupWindowArr may have empty slots. Colliders are left as they
	/// are.
	/// </summary>
	private void HideAllPopups()
	{
		FUNC_ENTRY ("HideAllPopups");
		//Turn off the whole popup window collection
		foreach (Transform popWnd in popupWindowArr)
		{
			if (popWnd != null)
			{
				NGUITools.SetActive(popWnd.gameObject, false);
			}
		}
		FUNC_EXIT ("HideAllPopups");
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// pause=true disables every collider under each window, and false enables them all again,
	/// including any that were off for some other reason. Whether each window is active does not
	/// change.
	/// </summary>
	private void PauseAllWindow(bool pause)
	{
		FUNC_ENTRY ("PauseAllWindow");
		
		//Pause and Disable Collider Controller
		foreach (Transform windowTxf in WindowArray)
		{
			EnableColliders(windowTxf, !pause);
		}		
		FUNC_EXIT ("PauseAllWindow");
	}
	
	private void ResumeAll()
	{
		FUNC_ENTRY ("ResumeAll");
		PauseAllWindow(false);
		
		// Turn off all Popup Windows
		HideAllPopups();
		FUNC_EXIT ("ResumeAll");
	}
	
	private void ActivateBuyStarWindow()
	{
		FUNC_ENTRY ("ActivateBuyStarWindow");
		PauseAllWindow(false);
		FUNC_EXIT ("ActivateBuyStarWindow");
	}
	
	private void HideAllWindow()
	{
		foreach (Transform windowTxf in WindowArray)
		{
			HideWindow(windowTxf);
		}
	}
	
	/// <summary>
	/// This only records the window and its tag. No colliders or active states change.
	/// </summary>
	private void ActivatePause(Transform ActiveWindowTxf)
	{				
		FUNC_ENTRY ("ActivatePause");
		currentActiveWindowTxf = ActiveWindowTxf;
		previousTag = ActiveWindowTxf.tag;
		
		FUNC_EXIT ("ActivatePause");
	}
	
	private void EnableColliders(Transform txf, bool enable)
	{
		FUNC_ENTRY ("EnableColliders");
		// Without includeInactive, colliders under inactive objects are not returned, so hidden
		// parts keep their state.
		Collider[] ColliderScriptsArr = txf.GetComponentsInChildren<Collider>();
		foreach (Collider _CS in ColliderScriptsArr)
		{				
			_CS.enabled = enable;
		}			
		FUNC_EXIT ("EnableColliders");
	}
	
	private void ResumePause()
	{
		FUNC_ENTRY ("ResumePause");
		FUNC_EXIT ("ResumePause");
	}
	
	// Hide an Activated Window
	private void HideWindow(Transform txf)
	{
		FUNC_ENTRY ("HideWindow");
		if (txf == null)
		{
			return;
		}
		NGUITools.SetActive(txf.gameObject, false);		
		FUNC_EXIT ("HideWindow");
	}
	
	// Activate a Window
	private void ShowWindow(Transform txf)
	{
		FUNC_ENTRY ("ShowWindow");
		if (txf == null)
		{
			return;
		}
		NGUITools.SetActive(txf.gameObject, true);
		
		// Enable Colliders
		EnableColliders(txf, true);
		FUNC_EXIT ("ShowWindow");
	}
	
	#region GetItem Handling
	// Show Get Item Failed PopUp Window
	private void ShowGetItemFailedWindow()
	{
		FUNC_ENTRY ("ShowGetItemFailedWindow");		
		// Pause All Windows
		PauseAllWindow(true);
		
		//show Get_Item_Failed PopUpWindow
		ShowWindow(popupWindowArr[POPUP_ID_GET_ITEM_FAILED]);
		FUNC_EXIT ("ShowGetItemFailedWindow");
	}
	
	// Hide Get Item Failed Pop Up Window
	private void HideGetItemFailedWindow()
	{
		FUNC_ENTRY ("HideGetItemFailedWindow");
		// Resume All Windows
		PauseAllWindow(false);
		
		//Hide Get_Item_Failed PopUpWindow
		HideWindow(popupWindowArr[POPUP_ID_GET_ITEM_FAILED]);
		
		FUNC_EXIT ("HideGetItemFailedWindow");
	}
	
	private void ShowGetItemSuccessWindow()
	{
		FUNC_ENTRY ("ShowGetItemSuccessWindow");
		PauseAllWindow(true);
		ShowWindow(popupWindowArr[POPUP_ID_PURCHASE_SUCCESS]);
		FUNC_EXIT ("ShowGetItemSuccessWindow");
	}
	#endregion

	#region PurchaseInProgress Hide and Show Window
	private void ShowPurchaseInProgressPopupWindow()
	{
		FUNC_ENTRY ("ShowPurchaseInProgressPopupWindow");
		// Pause All Windows
		PauseAllWindow(true);
		
		// Show Purchase In Progress Popup Window
		ShowWindow(popupWindowArr[POPUP_ID_PURCHASE_IN_PROG]);
		FUNC_EXIT ("ShowPurchaseInProgressPopupWindow");
	}
	#endregion
	
	#region PurchaseSuccessPopup
	private void HidePurchaseSuccessPopupWindow()
	{
		FUNC_ENTRY ("HidePurchaseSuccessPopupWindow");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Purchase Success PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_PURCHASE_SUCCESS]);
		FUNC_EXIT ("HidePurchaseSuccessPopupWindow");
	}
	
	private void ShowPurchaseSuccessPopupWindow()
	{
		FUNC_ENTRY ("ShowPurchaseSuccessPopupWindow");
		// Pause all Windows
		PauseAllWindow(true);
		
		// Show Purchase Success PopUp Window
		ShowWindow(popupWindowArr[POPUP_ID_PURCHASE_SUCCESS]);
		FUNC_EXIT ("ShowPurchaseSuccessPopupWindow");
	}
	#endregion
	
	#region Product Request Rxd. Success PopupWindow
	
	private void HideProductReqRxfPopup()
	{
		FUNC_ENTRY ("HideProductReqRxfPopup");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Product Request Received PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_PRODUCT_REQ_RXD]);
		FUNC_EXIT ("HideProductReqRxfPopup");
	}
	
	private void ShowProductReqRxfPopup()
	{
		FUNC_ENTRY ("ShowProductReqRxfPopup");
		// Pause all Windows
		PauseAllWindow(true);
		
		// Show Product Request Received PopUp Window
		ShowWindow(popupWindowArr[POPUP_ID_PRODUCT_REQ_RXD]);
		FUNC_EXIT ("HideProductReqRxfPopup");
	}
	#endregion
	
	#region PurchaseFailed Hide and Show PopUpWindows
	private void HidePurchaseFailedPopupWindow()
	{
		FUNC_ENTRY ("HidePurchaseFailedPopupWindow");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Purchase Failed PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_PURCHASE_FAILED]);
		FUNC_EXIT ("HidePurchaseFailedPopupWindow");
	}
	
	private void ShowPurchaseFailedPopupWindow()
	{
		FUNC_ENTRY ("ShowPurchaseFailedPopupWindow");
		// Pause all Windows
		PauseAllWindow(true);
		
		// All popups are cleared first, so only one popup is visible at a time.
		HideAllPopups();
		// Show Purchase Failed PopUp Window
		ShowWindow(popupWindowArr[POPUP_ID_PURCHASE_FAILED]);
		FUNC_EXIT ("ShowPurchaseFailedPopupWindow");
	}
	#endregion
	
	#region ProductRequestFailed Hide and Show
	private void HideProductRequestFailedPopup()
	{
		FUNC_ENTRY ("HideProductRequestFailedPopup");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Product Request Failed PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_PRODUCT_REQ_FAILED]);
		FUNC_EXIT ("HideProductRequestFailedPopup");
	}

	public void ShowGetOneLifePopupWindow()
	{
		FUNC_ENTRY ("ShowGetOneLifePopupWindow");
		// Pause all Windows
		PauseAllWindow(true);
		HideAllPopups();
		ShowWindow(popupWindowArr[POPUP_ID_GET_ONE_LIFE]);
		
		FUNC_EXIT ("ShowGetOneLifePopupWindow");
	}	
	
	public void HideGetOneLifePopupWindow()
	{
		FUNC_ENTRY ("HideGetOneLifePopupWindow");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Get One Life PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_GET_ONE_LIFE]);
		FUNC_EXIT ("HideGetOneLifePopupWindow");
	}

	public void ShowUnabletoPayPopupWindow()
	{
		FUNC_ENTRY ("ShowUnabletoPayPopupWindow");
		// Pause all Windows
		PauseAllWindow(true);
		HideAllPopups();
		ShowWindow(popupWindowArr[POPUP_ID_CAN_NOT_MAKE_PAYMENT]);
		
		FUNC_EXIT ("ShowUnabletoPayPopupWindow");
	}	
	
	public void HideUnabletoPayPopupWindow()
	{
		FUNC_ENTRY ("HideUnabletoPayPopupWindow");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Unable to Pay PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_CAN_NOT_MAKE_PAYMENT]);
		FUNC_EXIT ("HideUnabletoPayPopupWindow");
	}

	private void ShowProductRequestFailedPopup()
	{
		FUNC_ENTRY ("ShowProductRequestFailedPopup");
		// Pause all Windows
		PauseAllWindow(true);
		HideAllPopups();
		ShowWindow(popupWindowArr[POPUP_ID_PRODUCT_REQ_FAILED]);
		
		FUNC_EXIT ("ShowProductRequestFailedPopup");
	}
	
	public void HideNotEnoughStarsWindow()
	{
		FUNC_ENTRY ("HideNotEnoughStarsWindow");
		// Resume all Windows
		PauseAllWindow(false);
		
		// Hide Not Enough Stars PopUp Window
		HideWindow(popupWindowArr[POPUP_ID_NOT_ENOUGH_STARS]);
		FUNC_EXIT ("HideNotEnoughStarsWindow");
	}
	
	private void ShowNotEnoughStarsWindow()
	{
		FUNC_ENTRY ("ShowNotEnoughStarsWindow");
		// Pause all Windows
		PauseAllWindow(true);
		HideAllPopups();
		ShowWindow(popupWindowArr[POPUP_ID_NOT_ENOUGH_STARS]);
		
		FUNC_EXIT ("ShowNotEnoughStarsWindow");
	}
	
	/// <summary>
	/// The calling window (optional) and the item store are hidden. Only the two windows shown here
	/// get their colliders back, and other paused windows stay paused.
	/// </summary>
	public void ShowBuyStarsWindow(Transform txf)
	{
		FUNC_ENTRY ("ShowBuyStarsWindow");
		if (txf != null)
		{
			HideWindow(txf);
		}
		// Flow to show buy stars window
		HideWindow(WindowArray[WINDOW_ID_ITEM_STORE]);
		HideAllPopups();
		ShowWindow(WindowArray[WINDOW_ID_MAIN_STORE_AND_BUY]);
		ShowWindow(WindowArray[WINDOW_ID_BUY_STARS]);
		
		FUNC_EXIT ("ShowBuyStarsWindow");
	}
	
	/// <summary>
	/// This mirrors ShowBuyStarsWindow, with the item store and the buy-stars window swapped.
	/// </summary>
	public void ShowStoreWindow(Transform txf)
	{
		FUNC_ENTRY ("ShowStoreWindow");
		if (txf != null)
		{
			HideWindow(txf);
		}
		// Flow to show the Store 
		HideWindow(WindowArray[WINDOW_ID_BUY_STARS]);
		HideAllPopups();
		ShowWindow(WindowArray[WINDOW_ID_MAIN_STORE_AND_BUY]);
		ShowWindow(WindowArray[WINDOW_ID_ITEM_STORE]);
		
		FUNC_EXIT ("ShowStoreWindow");
	}
	#endregion

	#region Purchase Level 3
	private void ShowPurchaseLevel3PopupWindow()
	{
		FUNC_ENTRY ("ShowPurchaseLevel3PopupWindow");
		PauseAllWindow(true);
		HideAllPopups();
		ShowWindow(popupWindowArr[POPUP_ID_BUY_LEVEL_3]);
		FUNC_EXIT ("ShowPurchaseLevel3PopupWindow");
	}
	
	// Hide Purchase Level 3 Pop Up Window
	private void HidePurchaseLevel3PopupWindow()
	{
		FUNC_ENTRY ("HidePurchaseLevel3PopupWindow");
		// Resume All Windows
		PauseAllWindow(false);
		
		//Hide Buy_Level_3 PopUpWindow
		HideWindow(popupWindowArr[POPUP_ID_BUY_LEVEL_3]);
		
		FUNC_EXIT ("HidePurchaseLevel3PopupWindow");
	}
	#endregion
	
	#region Purchase Level 4
	private void ShowPurchaseLevel4PopupWindow()
	{
		FUNC_ENTRY ("ShowPurchaseLevel4PopupWindow");
		
		// Pause All Windows
		PauseAllWindow(true);
		
		HideAllPopups();
		
		//show Buy_Level_4 PopUpWindow
		ShowWindow(popupWindowArr[POPUP_ID_BUY_LEVEL_4]);
		FUNC_EXIT ("ShowPurchaseLevel3PopupWindow");
	}
	
	// Hide Purchase Level 4 Pop Up Window
	private void HidePurchaseLevel4PopupWindow()
	{
		FUNC_ENTRY ("HidePurchaseLevel4PopupWindow");
		
		// Resume All Windows
		PauseAllWindow(false);
		
		//Hide Buy_Level_4 PopUpWindow
		HideWindow(popupWindowArr[POPUP_ID_BUY_LEVEL_4]);
		
		FUNC_EXIT ("HidePurchaseLevel4PopupWindow");
	}
	#endregion
	
	#region Server Not COnnected
	private void ShowServerNotConnectedPopupWindow()
	{
		FUNC_ENTRY ("ShowServerNotConnectedPopupWindow");
		
		// Pause All Windows
		PauseAllWindow(true);
		
		HideAllPopups();
		
		//show Not_Connected PopUpWindow
		ShowWindow(popupWindowArr[POPUP_ID_NOT_CONNECTED]);
		FUNC_EXIT ("ShowServerNotConnectedPopupWindow");
	}
	
	// Hide Server Not Connected Pop Up Window
	private void HideServerNotConnectedPopupWindow()
	{
		FUNC_ENTRY ("HideServerNotConnectedPopupWindow");
		
		// Resume All Windows
		PauseAllWindow(false);
		
		// Close the Pop Window
		HideAllPopups();
		
		//Hide Not_Connected PopUpWindow
		HideWindow(popupWindowArr[POPUP_ID_NOT_CONNECTED]);
		
		FUNC_EXIT ("HideServerNotConnectedPopupWindow");
	}
	#endregion
	
	/// <summary>
	/// Being private, this is reachable only from this class or by name through Unity messaging.
	/// Matches are exact and case-sensitive.
	/// </summary>
	private void NotifyStoreKitEvent(string msg)
	{
		FUNC_ENTRY ("NotifyStoreKitEvent - WindowManager");
		Debug.Log("StoreKit Event: Inside WindowMgr:" + msg);
		
		// This removes any open popup, for example purchase-in-progress, before the result is
		// shown. An unmatched message only hides popups and leaves collider state as it is.
		HideAllPopups();
		if (msg == "purchase_success" || msg == "purchase_ok")
		{
			ShowPurchaseSuccessPopupWindow();
		}
		
		if (msg == "purchase_cancel" || msg == "purchase_failed")
		{
			ShowPurchaseFailedPopupWindow();
		}
		
		if (msg == "product_request_failed")
		{
			ShowProductRequestFailedPopup();
		}
		
		if ("ShowProductReqRxfPopup" == msg)
		{
			ShowProductReqRxfPopup();
		}
		
		if ("ShowBuyStarsWindow" == msg)
		{
		}
		FUNC_EXIT ("NotifyStoreKitEvent");
	}
}
