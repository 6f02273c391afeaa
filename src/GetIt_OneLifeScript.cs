/*
 * Button that offers one life in exchange for stars. On click it asks the asset manager, through
 * CanGetLife, whether a life can be had. It then sends the window manager either
 * ShowGetOneLifePopupWindow or ShowNotEnoughStarsWindow. This check changes nothing itself; the
 * popup's ok button later calls GetLifeCountFromStars. Hover and press only play the sound.
 */
using UnityEngine;

public class GetIt_OneLifeScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip 			audioClip;
	public Trigger 				trigger 			= Trigger.OnClick;
	
	public Transform 			WindowManagerTxf;
	public Transform			AssetManagerTxf;
	
	public float 				volume 				= 1f;
	public float 				pitch 				= 1f;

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
			
			if(AssetMgrGetLifeFromStars())
				WindowManagerTxf.SendMessage("ShowGetOneLifePopupWindow");
			else
				WindowManagerTxf.SendMessage("ShowNotEnoughStarsWindow");	
		}
		
	}
	
	
	/// <summary>
	/// Returns true only when an object tagged asset_mgr exists and its AssetManagerScript reports
	/// CanGetLife. A missing manager and a refusal both give false, so either case leads to the
	/// not-enough-stars window.
	/// </summary>
	bool AssetMgrGetLifeFromStars() {
		bool returnVal				= false;
		
		Debug.Log("-->AssetMgrGetLifeFromStars");
		
		GameObject assetMgr 		= GameObject.FindGameObjectWithTag("asset_mgr");
		
		if(assetMgr != null) {
			Transform assetMgrTxf 				= assetMgr.transform;
			AssetManagerScript assetMgrScript	= (AssetManagerScript)assetMgrTxf.GetComponent(typeof(AssetManagerScript));
			if(assetMgrScript.CanGetLife()) {
				Debug.Log("Get One Life: Enough Stars for one life");
				Debug.Log("-->AssetMgrGetLifeFromStars");
				returnVal = true;				
			}
			
		}
		else {
			Debug.Log("Get One Life: Not Enough Stars for One Life");
		}

		Debug.Log("<--AssetMgrGetLifeFromStars");

		return returnVal;
	}
}
