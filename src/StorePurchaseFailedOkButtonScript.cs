/*
 * OK button for the purchase-failed popup: a click sends HidePurchaseFailedPopupWindow to the
 * window manager, and hover and press only play the sound.
 */
using UnityEngine;

public class StorePurchaseFailedOkButtonScript : MonoBehaviour {
	
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public Transform windowMgrTxf;
	public float volume = 1f;
	public float pitch = 1f;
	
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if (isOver && trigger == Trigger.OnMouseOver ||
				!isOver && trigger == Trigger.OnMouseOut)
			{
				NGUITools.PlaySound(audioClip, volume, pitch);
			}
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			// Pressing down plays for OnPress and letting go for OnRelease; a disabled component
			// stays silent.
			if (isPressed && trigger == Trigger.OnPress ||
				!isPressed && trigger == Trigger.OnRelease)
			{
				NGUITools.PlaySound(audioClip, volume, pitch);
			}
		}
	}
	
	private void OnClick ()
	{
	    
		if (enabled && trigger == Trigger.OnClick)
		{
			this.windowMgrTxf.SendMessage("HidePurchaseFailedPopupWindow");
		}
 	}
	
	
	
}
