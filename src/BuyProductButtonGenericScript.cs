/*
 * Turns a click on a store button into a purchase request: the button's tag picks a product ID,
 * which is sent as a BuyStoreItem message to the store kit manager that the IAP window manager
 * hands back. Before that, the click records which window started the purchase, then stops at the
 * first gate that fails: no verified internet, no product list from the store, or no store kit
 * manager. Hover and press only play the configured sound.
 */
using UnityEngine;

public class BuyProductButtonGenericScript : MonoBehaviour {
	
	public Transform myWindowTxf;
    public AudioClip audioClip;
	/// <summary>
	/// Only the event matching this value plays the sound, and OnClick also requires it, so any
	/// other value makes the button buy nothing.
	/// </summary>
	public Trigger trigger = Trigger.OnClick;
 	
	
	/// <summary>
	/// Its IAP_WindowManagerScript supplies the store kit manager at click time.
	/// </summary>
	public Transform iapWindowMgrTxf;
	/// <summary>
	/// Receives the Show messages for the offline and in-progress popups.
	/// </summary>
	public Transform WindowMgrTxf;
	
	public float volume = 1f;
	public float pitch = 1f;
	
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			// Entering plays only for OnMouseOver and leaving only for OnMouseOut; a disabled
			// component plays nothing.
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut)
			{
				NGUITools.PlaySound(audioClip, volume, pitch);
			}
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			// Pressing down plays for OnPress and letting go for OnRelease; a click itself plays
			// no sound.
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease)
			{
				NGUITools.PlaySound(audioClip, volume, pitch);
			}
		}
	}  
	
	
	
	
	private void OnClick ()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
 			
			
			//Check Internet Availability
				bool isInternetAvailable =  ( InternetReachabilityVerifier.Instance.status == InternetReachabilityVerifier.Status.NetVerified );
			
			// myWindowTxf must carry a WindowScript, and its WINDOW_ID is stored before any gate,
			// so even an offline or failed click leaves the initiating window ID set.
			int windowID =myWindowTxf.GetComponent<WindowScript>().WINDOW_ID ;
			
			Debug.Log ( name + "Button Tag:" + transform.tag +", Setting IAP initiating Window ID:" + windowID);
			DalroraGameSettingScript.SetIapInitiatingWindowID(windowID);			

			if( isInternetAvailable == false)
			{
				Debug.Log ( name + " Internet is not reachable....");
				
				// Any status other than NetVerified counts as offline, so a connection that is
				// unverified or still being checked also shows this popup and nothing is bought.
				WindowMgrTxf.SendMessage("Show", WINDOW_MGR.BUTTON_TYPE_INTERNET_NOT_CONN_OK) ;
				return;
			}
			// Check whether DalroraIapManager received information from the store
			if ( BrapsIapManagerScript.productListReceived == false )
			{
				// Store information not received
				Prime31.EtceteraAndroid.showToast("Price info not yet received from IAP Server", false) ;
				// Only a toast is shown here, and no purchase is requested while the product list
				// has not arrived.
				return;
			}
				
// Pop up "Please wait ... when selecting Production 
 			WindowMgrTxf.SendMessage("Show",WINDOW_MGR.BUTTON_TYPE_IAP_IN_PROGRESS) ;
			
			IAP_WindowManagerScript iapWindowMgr = (IAP_WindowManagerScript)iapWindowMgrTxf.GetComponent(typeof(IAP_WindowManagerScript));
			Transform storeKitMgrTxf = iapWindowMgr.GetStoreKitMgr();
			
			
			// The in-progress popup is already showing when this returns; only a log line follows.
			if (storeKitMgrTxf == null )
			{
				Debug.Log("Buy Button Clicked but storekitMgr is NULL");
				return;
			}
			
			 // Each tag maps to one product ID. A tag not listed sends nothing but leaves the
			 // in-progress popup shown.
			 switch(transform.tag)
				{
				case "button_buy_pro":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.pro");
				break;
					
				case "button_buy_coin_doubler":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_COIN_DOUBLER");
				break;
					
				case "hearts_150":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.150hearts");
				break;
				
				case "hearts_500":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.500hearts");
				break;
				
				case "hearts_1500":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.1500hearts");
				break;
				

				case "button_buy_5k_coins":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.5kcoins");
				break;
				
				case "button_buy_50k_coins":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.50kcoins");
				break;
					
				case "button_buy_150k_coins":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.150kcoins");
				break;
				
				
				
				case "button_generic_buy_level3":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.level3");
				break;
				
				case "button_generic_buy_level4":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.level4");
				break;
				
				case "button_generic_buy_level5":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.level5");
				break;
				
				
				case "button_generic_buy_player01":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.biker_jack");
				break;
				
				case "button_generic_buy_player02":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.biker_maria");
				break;
				
				case "button_generic_buy_player03":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.biker_lily");
				break;
				
				case "button_generic_buy_player04":
					storeKitMgrTxf.SendMessage("BuyStoreItem","com.jalvavanapps.motothrillz.biker_john");
				break;
				
				case "button_generic_buy_bike01":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_01");
				break;
				
				case "button_generic_buy_bike02":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_02");
				break;
				
				case "button_generic_buy_bike03":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_03");
				break;
				
				case "button_generic_buy_bike04":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_04");
				break;
				
				case "button_generic_buy_bike05":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_05");
				break;
				
				// These tags send the same IDs as the button_generic_buy_bike cases above, so
				// either tag buys the same bike.
				case "bike_01":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_01");
				break;
				
				case "bike_02":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_02");
				break;
				
				case "bike_03":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_03");
				break;
				
				case "bike_04":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_04");
				break;
				
				case "bike_05":
					storeKitMgrTxf.SendMessage("BuyStoreItem","LOCAL_MOTO_THRILLZ_SUPER_BIKE_05");
				break;
				 
				
				}	
 			
		}
	}  
}
