using UnityEngine;

/// <summary>
/// Hands out the scene's managers, as set in the inspector.
/// </summary>
public class GameSystemScript : MonoBehaviour {
	
	public Transform assetMgrTxf;
	public Transform iapStoreMgrTxf;
	
	public Transform GetAssetMgrTxf() {
		return assetMgrTxf;
	}
	
	public Transform GetIapStoreMgr() {
		return iapStoreMgrTxf;
	}
}
