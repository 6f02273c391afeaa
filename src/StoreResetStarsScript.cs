/*
 * A click calls Reset on the asset manager, which is found by the asset_mgr tag on each click;
 * hover and press only play the sound.
 */
using UnityEngine;

public class StoreResetStarsScript : MonoBehaviour
{
	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	private Transform AssetManagerTxf;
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
	
	/// <summary>
	/// Entering plays only for OnMouseOver and leaving only for OnMouseOut.
	/// </summary>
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
			Debug.Log("Resetting Star Count.");
			
			this.AssetMgr_ResetStarCounts();
		}
 	}
	
	/// <summary>
	/// Logs on entry and exit around the lookup and the Reset call.
	/// </summary>
	private bool AssetMgr_ResetStarCounts()
	{
		bool isStarReset = false;
		Debug.Log ("-->AssetMgr_ResetStarCounts");
		GameObject goAssetMgr = GameObject.FindGameObjectWithTag("asset_mgr");
		
		// With no object tagged asset_mgr, the click just logs entry and exit and resets nothing.
		if ( goAssetMgr != null)
		{
			Transform AssetManagerTxf= goAssetMgr
				.transform;
			
			AssetManagerScript AssetMgrScript = (AssetManagerScript)AssetManagerTxf.GetComponent(typeof(AssetManagerScript));
			
			AssetMgrScript.Reset();
		}
		
		Debug.Log ("<--AssetMgr_ResetStarCounts");
		return isStarReset;
	}
		
 	
	
}
