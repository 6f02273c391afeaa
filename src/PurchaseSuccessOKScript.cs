/*
 * OK button on the purchase-success window: a click with the click trigger sends ResumeAll to the
 * assigned window manager transform, while hover or press only play the sound.
 */
using UnityEngine;

public class PurchaseSuccessOKScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip 			audioClip;
	public Trigger 				trigger 			= Trigger.OnClick;
	public Transform 			WindowMgrTxf;
	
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
			// SendMessage without options requires a receiver by default, so Unity logs an error
			// if nothing on WindowMgrTxf handles ResumeAll.
			WindowMgrTxf.SendMessage("ResumeAll");
		}
	}
}
