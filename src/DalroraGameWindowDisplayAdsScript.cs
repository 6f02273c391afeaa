using UnityEngine;

public class DalroraGameWindowDisplayAdsScript : MonoBehaviour {

	public Transform adMgrTxf;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	}

	void OnEnable()
	{
		// Requests a banner every time this object is enabled.
		adMgrTxf.SendMessage("Display","banner");
	}
}
