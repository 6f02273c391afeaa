using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The store kit manager (tagged storekit_mgr): gets the product list from the billing service and
/// buys what the buy buttons send with BuyStoreItem. A result goes to the bike game's window manager
/// as an EVENT_TYPE_IAP_* code and to the star store's (tagged iap_window_mgr) as
/// NotifyStoreKitEvent, whichever the scene holds.
/// </summary>
public class BrapsIapManagerScript : MonoBehaviour {
	
	public static bool productListReceived = false;
	
	// The bike game's iWindowManagerScript, when the scene has one
	public Transform windowMgrTxf;
	
	// Use this for initialization
	void Start () {
		productListReceived = false;
		BillingService.requestProducts(ProductListReceived);
	}
	
	public bool IsProductListReady() {
		return productListReceived;
	}
	
	/// <summary>
	/// The prices go to the asset manager, when the scene has its shop side.
	/// </summary>
	void ProductListReceived(List<BillingProduct> products) {
		GameObject assetMgr = GameObject.FindGameObjectWithTag("asset_mgr");
		if(assetMgr != null && assetMgr.GetComponent<AssetManagerRunScript>() != null) {
			foreach(BillingProduct product in products) {
				assetMgr.GetComponent<AssetManagerRunScript>().SetPrice(product.productId, product.price);
			}
		}
		productListReceived = true;
	}
	
	void BuyStoreItem(string productId) {
		Debug.Log("[Storekit]: BuyStoreItem " + productId);
		BillingService.purchaseProduct(productId, PurchaseDone);
	}
	
	void PurchaseDone(string productId, bool paid) {
		if(paid) {
			AddPurchase(productId);
			NotifyResult("purchase_ok", WINDOW_MGR.EVENT_TYPE_IAP_PURCHASE_SUCCESS);
		} else {
			NotifyResult("purchase_failed", WINDOW_MGR.EVENT_TYPE_IAP_PURCHASE_FAILED);
		}
	}
	
	void NotifyResult(string msg, int eventType) {
		if(windowMgrTxf != null) {
			windowMgrTxf.SendMessage("Show", eventType);
		}
		GameObject iapWindowMgr = GameObject.FindGameObjectWithTag("iap_window_mgr");
		if(iapWindowMgr != null) {
			iapWindowMgr.SendMessage("NotifyStoreKitEvent", msg, SendMessageOptions.DontRequireReceiver);
			// The store's Pro buttons hide once Pro is owned
			if(AssetManagerRunScript.StaticIsPro()) {
				iapWindowMgr.BroadcastMessage("RemoveAds", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
	
	/// <summary>
	/// Records a paid purchase: a pack credits what its product ID names, anything else is owned from
	/// now on.
	/// </summary>
	void AddPurchase(string productId) {
		switch(productId) {
			case "com.jalvavanapps.motothrillz.150hearts" : DalroraAssetsStatusMgrScript.AddPickupHeartsCount(150); break;
			case "com.jalvavanapps.motothrillz.500hearts" : DalroraAssetsStatusMgrScript.AddPickupHeartsCount(500); break;
			case "com.jalvavanapps.motothrillz.1500hearts" : DalroraAssetsStatusMgrScript.AddPickupHeartsCount(1500); break;
			case "com.jalvavanapps.motothrillz.5kcoins" : DalroraAssetsStatusMgrScript.AddPickupCoinsCount(5000); break;
			case "com.jalvavanapps.motothrillz.50kcoins" : DalroraAssetsStatusMgrScript.AddPickupCoinsCount(50000); break;
			case "com.jalvavanapps.motothrillz.150kcoins" : DalroraAssetsStatusMgrScript.AddPickupCoinsCount(150000); break;
			case "STS_BasicPack" : AssetManagerScript.AddCount(AssetManagerScript.KEY_STARS, 2000); break;
			case "STS_MediumPack" : AssetManagerScript.AddCount(AssetManagerScript.KEY_STARS, 5000); break;
			case "STS_LargePack" : AssetManagerScript.AddCount(AssetManagerScript.KEY_STARS, 10000); break;
			case "STS_MegaPack" : AssetManagerScript.AddCount(AssetManagerScript.KEY_STARS, 25000); break;
			case "STS_One_Life_And_2000_Stars" :
				AssetManagerScript.AddCount(AssetManagerScript.KEY_STARS, 2000);
				AssetManagerScript.AddCount(AssetManagerScript.KEY_HEARTS, 1);
				break;
			default :
				PlayerPrefs.SetInt(productId, 1);
				PlayerPrefs.Save();
				break;
		}
	}
}
