/*
 * Button handler that starts an in-app purchase of a star pack. On click it finds the store
 * manager and the purchase-window manager by tag. It asks the window manager to show a progress
 * popup, then sends BuyStoreItem with a product id chosen from this button's own tag. Hover and
 * press events only play the configured sound, and only when the trigger matches.
 */
using UnityEngine;

public class BuyStarButtonScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public AudioClip 				audioClip;
	public Trigger 					trigger 			= Trigger.OnClick;
	public float 					volume 				= 1f;
	public float 					pitch 				= 1f;

	private Transform 				WindowMgrTxf;
	
	void OnHover (bool isOver){
		if (enabled){
			if ((isOver && trigger == Trigger.OnMouseOver) ||
					(!isOver && trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress(bool isPressed){
		if (enabled){
			if ((isPressed && trigger == Trigger.OnPress) ||
					(!isPressed && trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnClick(){
	
		if (enabled && trigger == Trigger.OnClick) {			
			GameObject storeKitMgr 		= GameObject.FindGameObjectWithTag("storekit_mgr");
			GameObject WindowMgr 		= GameObject.FindGameObjectWithTag("iap_window_mgr");
			WindowMgrTxf 				= WindowMgr.transform;
			
			if(storeKitMgr != null) {
				// RequireReceiver makes Unity log an error if nothing on the window manager object
				// handles ShowPurchaseInProgressPopupWindow.
				WindowMgrTxf.SendMessage("ShowPurchaseInProgressPopupWindow", SendMessageOptions.RequireReceiver);
				Transform storeKitMgrTxf			= storeKitMgr.transform;
				// The product id comes from this object's tag. A tag outside the four pack tags
				// sends no purchase, even though the progress popup has already been requested.
				switch(transform.tag) {
					case "basic_pack": {
						storeKitMgrTxf.SendMessage("BuyStoreItem", "STS_BasicPack");
						break;
					}
					
					case "medium_pack": {
						storeKitMgrTxf.SendMessage("BuyStoreItem", "STS_MediumPack");
						break;
					}
					
					case "large_pack": {
						storeKitMgrTxf.SendMessage("BuyStoreItem", "STS_LargePack");
						break;
					}
					
					case "mega_pack": {
						storeKitMgrTxf.SendMessage("BuyStoreItem", "STS_MegaPack");
						break;
					}
				}
			}
			else {
				Debug.Log("Store Kit Manager is Null");
			}
		}
	}
}
