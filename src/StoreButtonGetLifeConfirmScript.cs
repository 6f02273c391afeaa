/*
 * A click opens the store window through the window manager, unless the button is tagged ok, in
 * which case the click does nothing; hover and press only play the sound.
 */
using UnityEngine;

public class StoreButtonGetLifeConfirmScript : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public Transform WindowMgrTxf;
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
			
			// WindowMgrTxf must hold a WindowManagerScript, and it is looked up on every click,
			// even for ok.
			WindowManagerScript WindowMgrScript = (WindowManagerScript)WindowMgrTxf.GetComponent(typeof(WindowManagerScript));
			
 			
			switch(transform.tag)
			{
			case "ok":
				return;
			default:
				break;
			}
			
			// Reached for every tag except ok.
			WindowMgrScript.ShowStoreWindow(null);
		}
 	}
	
	
}
