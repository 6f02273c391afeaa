/*
 * Hides its own button once the asset manager reports the pro purchase, checking on every enable
 * and whenever an UpdatePrice broadcast reaches it.
 */
using UnityEngine;

public class BrapsUpdateIapItemStatusScript : MonoBehaviour {
	public Transform gameSystemTxf;
	private Transform assetMgrTxf;
	private bool debug=false;
	private float time = 0f;
	private bool isPurchased=false;
	// Use this for initialization
	void Start () {
	  
	}
	
	void OnEnable() {
	 time=2f;
	 UpdatePrice();
	}
	
	void UpdatePrice() {
		if(debug == true) {
	      Debug.Log("Updating Price.." + transform.tag);
		}
		
		if(assetMgrTxf == null) {
		  assetMgrTxf = gameSystemTxf.GetComponent<GameSystemScript>().GetAssetMgrTxf();
		}
		
	 	switch(transform.tag) {
		case "iap_item_pro"  :
		case "button_generic_no_ads" :
        			if(debug == true) {
					  Debug.Log("IAP_ITEM Update Price for Pro: Price:" + assetMgrTxf.GetComponent<AssetManagerRunScript>().PRICE_PRODUCT_PRO);
					}
		// isPurchased latches: after IsPro returns true once, the manager is no longer asked, and
		// every later call deactivates the object again.
		if(assetMgrTxf &&  isPurchased == false) {
		  isPurchased = assetMgrTxf.GetComponent<AssetManagerRunScript>().IsPro();
		}
		
		if(isPurchased == true) {
		 transform.gameObject.SetActive(false);
		}
		break;
		 }
	}
}
