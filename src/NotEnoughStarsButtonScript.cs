/*
 * Buttons on the not-enough-stars window, routed by tag. Ok or buy opens the buy-stars window and
 * cancel opens the store window, each passing this button's root transform to the window manager.
 * A click on any other tag does nothing; hover and press only play the sound.
 */
using UnityEngine;

public class NotEnoughStarsButtonScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip 				audioClip;
	public Trigger 					trigger 			= Trigger.OnClick;
	public Transform 				windowManagerTxf;
	
	public float 					volume 				= 1f;
	public float 					pitch 				= 1f;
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
			// windowManagerTxf must be assigned in the Inspector and carry WindowManagerScript.
			WindowManagerScript windowMgrScript	= (WindowManagerScript)windowManagerTxf.GetComponent(typeof(WindowManagerScript));
		
			
			if (transform.tag == "ok" || transform.tag == "buy") {
				windowMgrScript.ShowBuyStarsWindow(transform.root);
			}
						
			if(transform.tag == "cancel") {
				windowMgrScript.ShowStoreWindow(transform.root);
			}
		}
	}
}
