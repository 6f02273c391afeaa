/*
 * Hides its own game object when the asset manager reports a pro player, but only when RemoveAds
 * is called; Update just restarts a three-second timer.
 */
using UnityEngine;

public class StoreBuyProHideScript : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	
	void RemoveAds()
	{
		// If no object is tagged asset_mgr, nothing is hidden.
		GameObject goAssetMgr = GameObject.FindGameObjectWithTag("asset_mgr");
		if( goAssetMgr != null)
		{
			Transform AssetManagerTxf= goAssetMgr.transform;
			AssetManagerScript AssetMgrScript = (AssetManagerScript)AssetManagerTxf.GetComponent(typeof(AssetManagerScript));
			
			if ( AssetMgrScript.IsPro())
				NGUITools.SetActive(this.gameObject, false);
			
		}
		
		isAdUIUpdated=true;
	}
	
	
	bool isAdUIUpdated =false;
	
	float t = 0;
	
	
	
	
	// Update is called once per frame
	void Update () {
		
		t+=Time.deltaTime;
		// Each time t passes 3 seconds it restarts at zero and clears isAdUIUpdated.
		if( t>3f){
			t=0;			
			isAdUIUpdated=false;
		}
		
	}
	}
