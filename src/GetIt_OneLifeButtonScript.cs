/*
 * Buttons on the get-one-life popup. A click on a button tagged ok asks the asset manager, found
 * by tag, to run GetLifeCountFromStars. Then every click with the click trigger hides the popup
 * through the assigned window manager. Hover and press only play the sound.
 */
using UnityEngine;

public class GetIt_OneLifeButtonScript : MonoBehaviour {
	
	
	
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public Transform 				windowMgrTxf;
	
	public AudioClip 				audioClip;
	

	
	public Trigger 					trigger 			= Trigger.OnClick;
	public float 					volume 				= 1f;
	public float 					pitch 				= 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnHover (bool isOver){
		if (enabled){
			if ((isOver && trigger == Trigger.OnMouseOver) ||
					(!isOver && trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress(bool isPressed){
		if (enabled){
			if ((isPressed && trigger == Trigger.OnPress) ||
					(!isPressed && trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}

	
	void OnClick(){
	
		if (enabled && trigger == Trigger.OnClick) {
			// windowMgrTxf must be assigned and carry WindowManagerScript. The popup is hidden
			// whatever the tag, so a button with any other tag just closes it.
			WindowManagerScript windowMgrScript	= (WindowManagerScript)windowMgrTxf.GetComponent(typeof(WindowManagerScript));
		
			
			if (transform.tag == "ok") {
				//Remove Star if any
				GameObject assetMgr 				= GameObject.FindGameObjectWithTag("asset_mgr");
				
				Transform assetMgrTxf 				= assetMgr.transform;
				AssetManagerScript assetMgrScript	= (AssetManagerScript)assetMgrTxf.GetComponent(typeof(AssetManagerScript));				
				assetMgrScript.GetLifeCountFromStars();
			}
												
			windowMgrScript.HideGetOneLifePopupWindow();
		}
	}
}
