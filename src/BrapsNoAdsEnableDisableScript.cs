/*
 * Hides the ad display button at startup when AssetManagerRunScript.StaticIsPro() returns true.
 */
using UnityEngine;

public class BrapsNoAdsEnableDisableScript : MonoBehaviour {

	public UIButton adDisplayButton;
	// Use this for initialization
	void Start () 
	{
		if(AssetManagerRunScript.StaticIsPro())
		{
			NGUITools.SetActive(adDisplayButton.gameObject,false);
		}
	}
}
