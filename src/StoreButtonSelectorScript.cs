/*
 * Routes a click to a store screen by the button's tag. The tag store opens the store window, buy
 * opens the buy-stars window, and any other tag does nothing. Hover and press only play the sound.
 */
using UnityEngine;

/// <summary>
/// Lists the component under NGUI/Interaction/Button Sound in the editor's Add Component menu.
/// </summary>
[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class StoreButtonSelectorScript : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public Transform WindowManagerTxf;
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
			// WindowManagerTxf must carry a WindowManagerScript, and it is fetched before the tag
			// is checked.
			WindowManagerScript WindowMgrScript = (WindowManagerScript)WindowManagerTxf.GetComponent(typeof(WindowManagerScript));
			
			switch(transform.tag)
			{
				case "store":
					WindowMgrScript.ShowStoreWindow(null);
				break;
				
			case "buy":
					WindowMgrScript.ShowBuyStarsWindow(null);
				break;
				
			default:
				break;
			}
			
		}
 	}
	

	
	
}
