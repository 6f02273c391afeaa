/*
 * Trades stars for one heart. A click closes the window this button sits under and resumes. If the
 * button is tagged ok, it spends StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS stars and reports
 * success or failure through the window manager.
 */
using UnityEngine;

public class StoreButtonGetLifeScript : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	public Transform windowManagerTxf;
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
	private void OnClick () {
	    
		if (enabled && trigger == Trigger.OnClick)
		{
			// Runs for every tag and before the switch, so the window closes whether or not the
			// trade goes through.
			windowManagerTxf.SendMessage("HideWindow", transform.root);
			windowManagerTxf.SendMessage("ResumeAll");
			
			
			switch(transform.tag)
			{
			// DecreaseStars takes 2000 stars only when the balance covers them: 2500 leaves 500
			// and a heart is added below, while 1500 is left untouched and the failed window
			// shows.
			case "ok":
				// Decrease Stars counts
				
				if( StarsManagerScript.DecreaseStars (StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS) == false)
				{
					// Insufficient stars
					windowManagerTxf.SendMessage("ShowGetItemFailedWindow");

				}
				else
				{
					AssetManagerScript.AddCount(AssetManagerScript.KEY_HEARTS, 1);
					windowManagerTxf.SendMessage("ShowGetItemSuccessWindow");
				}
				break;
 			default:
				break;
			}
			
		}
 	}
	
}
