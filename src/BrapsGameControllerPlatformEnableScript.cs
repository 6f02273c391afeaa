/*
 * On each enable, hides the iOS Game Center button when one is assigned and always shows the
 * Android button.
 */
using UnityEngine;

public class BrapsGameControllerPlatformEnableScript : MonoBehaviour {
	public UIButton iOSGameCenterButton;
	public UIButton androidGameButton;
	

	void OnEnable() {
		if(iOSGameCenterButton != null) {
		  NGUITools.SetActive(iOSGameCenterButton.gameObject, false);
		}
		NGUITools.SetActive(androidGameButton.gameObject,    true);
	}

	
}
