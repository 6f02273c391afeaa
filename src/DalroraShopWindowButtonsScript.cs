/*
 * Switches the shop between two button sets: on enable it shows the save-me set when the stored
 * save-me setting equals 1 and the normal set otherwise.
 */
using UnityEngine;

public class DalroraShopWindowButtonsScript : MonoBehaviour {
	
	public Transform normalButtonsTxf;
	public Transform savemeButtonsTxf;
			
	// Use this for initialization
	void Start () {
	
	}
	
	private void OnEnable() {		
		if(DalroraGameSettingScript.GetSaveme() == 1) {
			NGUITools.SetActive(savemeButtonsTxf.gameObject, true);
			NGUITools.SetActive(normalButtonsTxf.gameObject, false);				
		}
		else {			
			NGUITools.SetActive(normalButtonsTxf.gameObject, true);
			NGUITools.SetActive(savemeButtonsTxf.gameObject, false);				
		}
	}
		
	/// <summary>
	/// Hiding both sets here makes the next OnEnable start from a known state and choose again from
	/// the current setting.
	/// </summary>
	private void OnDisable() {
		NGUITools.SetActive(normalButtonsTxf.gameObject, false);
		NGUITools.SetActive(savemeButtonsTxf.gameObject, false);
	}
}
