using UnityEngine;

/// <summary>
/// Hands the buy buttons the store kit manager set in the inspector.
/// </summary>
public class IAP_WindowManagerScript : MonoBehaviour {
	
	public Transform storeKitMgrTxf;
	
	public Transform GetStoreKitMgr() {
		return storeKitMgrTxf;
	}
}
