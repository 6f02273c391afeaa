/*
 * Shows the asset manager's star count in this object's UILabel, setting it in Start and then
 * refreshing it about every 1.5 seconds.
 */
using UnityEngine;

public class StoreStarCountScript : MonoBehaviour {
	
	private UILabel starCountLabel;
	
	Transform assetMgrTxf ;
	
	AssetManagerScript assetMgrScript;
	
	int stars;
	
	
	// Use this for initialization
	void Start () {
		
		starCountLabel = (UILabel)transform.GetComponent(typeof (UILabel));
		GameObject goAssetMgr = GameObject.FindGameObjectWithTag("asset_mgr");
		assetMgrTxf = goAssetMgr.transform;
		
		
		assetMgrScript = (AssetManagerScript)assetMgrTxf.GetComponent(typeof(AssetManagerScript));
		
		
		
		stars = assetMgrScript.GetStarCounts();
		// Pads to seven digits, so 42 shows as 0000042.
		starCountLabel.text = stars.ToString("0000000");
		
	}
	
	
	void UpdateCount()
	{
	}
	
	float updateStats=0;
	// Update is called once per frame
	void Update () {
		
		// The check runs before the frame time is added, so the first refresh happens on the frame
		// after more than 1.5 seconds have built up.
		if( updateStats>1.5f)
		{
			updateStats =0;
			stars = assetMgrScript.GetStarCounts();
			starCountLabel.text = stars.ToString("0000000"); 
		}
		updateStats+= Time.deltaTime;
		
	}
}
