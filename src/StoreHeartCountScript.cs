/*
 * Shows the asset manager's heart count in the UILabel on this object, setting it in Start and
 * rewriting it every frame.
 */
using UnityEngine;

public class StoreHeartCountScript : MonoBehaviour {
	
	private UILabel heartCountLabel;
	
	Transform assetMgrTxf ;
	
	AssetManagerScript assetMgrScript;
	
	
	int hearts ;
	
	// Use this for initialization
	void Start () {
		
		heartCountLabel = (UILabel)transform.GetComponent(typeof (UILabel));
		// Start needs an object tagged asset_mgr carrying an AssetManagerScript.
		GameObject goAssetMgr = GameObject.FindGameObjectWithTag("asset_mgr");
		assetMgrTxf = goAssetMgr.transform;
		
		
		assetMgrScript = (AssetManagerScript)assetMgrTxf.GetComponent(typeof(AssetManagerScript));
		
		hearts = assetMgrScript.GetHeartsCounts();
		
		// The format 000 pads to three digits: 7 shows as 007, while 1234 stays 1234.
		heartCountLabel.text = hearts.ToString("000");
		
	}
	
	void UpdateCount()
	{
		hearts  = assetMgrScript.GetHeartsCounts();
		heartCountLabel.text = hearts.ToString("000"); 
		
	}
	
	// Update is called once per frame
	void Update () {
		UpdateCount();
	}
}
