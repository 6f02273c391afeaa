/*
 * A click finds the object tagged storekit_mgr and sends it a BuyStoreItem message with one fixed
 * product ID; hover and press only play the sound.
 */
using UnityEngine;

public class StoreBuySmallPackStarScript : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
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
			// Get BrapsIapManager
			GameObject goDalroraManager= GameObject.FindGameObjectWithTag("storekit_mgr");

			// Without a storekit_mgr object the click only logs, and no purchase is started.
			if ( goDalroraManager != null)
			{
				Transform DalroraMgrTxf = goDalroraManager.transform;
				
				// The lookup runs on each click, so a manager created after this button still
				// receives the request.
				DalroraMgrTxf.SendMessage("BuyStoreItem","STS_One_Life_And_2000_Stars");
			}
			else
				Debug.Log("Store Kit Manager is Null");
		}
 	}
	
}
