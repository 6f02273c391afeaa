using UnityEngine;

public class FullScreenAdsDisplayScript : MonoBehaviour {

	//component to attach to AdCOlony Ad UI icon
	private GameObject adMgrGO;
	// Use this for initialization
	void Start () 
	{		
		// The object must be tagged "ad_mgr" for this lookup to find it.
		adMgrGO = GameObject.FindGameObjectWithTag("ad_mgr");
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	public void LoadAd()
	{
	}
	
	public void Display()
	{
	}
}
