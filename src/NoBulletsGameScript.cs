/*
 * Handles the OK and Cancel buttons on the not-enough-bullets popup, chosen by the button's tag.
 * On each click, OK looks up AssetManagerScript on the object tagged asset_mgr. If the trade is
 * allowed, it swaps stars for bullets and tells the ammunition manager to clear its bullets-over
 * state and resume; otherwise it shows the not-enough-stars popup. Both buttons hide the bullets
 * popup, and Cancel resumes without buying.
 */
using UnityEngine;

public class NoBulletsGameScript : MonoBehaviour
{
    public Transform windowMgrGameTxf;
	public Transform ammunitionManagerTxf;
	
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	// Sound to play on click.
	public AudioClip audioClip;

	// What type of trigger to use for the sound.
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
    public float pitch = 1f;
	
	// Use this for initialization
	void Start ()
	{

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnHover (bool isOver)
	{
		if (enabled)
		{
			if( (isOver && trigger == Trigger.OnMouseOver) || (!isOver && trigger == Trigger.OnMouseOut) )
				NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress (bool isPressed)
	{
		if (enabled)
		{
			if( (isPressed && trigger == Trigger.OnPress) || (!isPressed && trigger == Trigger.OnRelease) )
				NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick)
		{
			if (transform.tag == "ok")
			{
                GameObject assetMgrGo = GameObject.FindGameObjectWithTag("asset_mgr");
                // If no object carries the asset_mgr tag, OK does nothing at all, not even hiding
                // the popup.
                if (assetMgrGo != null)
                {
                    Transform tx = assetMgrGo.transform;
                    AssetManagerScript assetMgrScript = (AssetManagerScript)tx.GetComponent(typeof(AssetManagerScript));

                    if(!assetMgrScript.CanGetBulletsFromStars())
                    {    windowMgrGameTxf.SendMessage("ShowWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_STARS); }
                    else
                    {
                        assetMgrScript.GetBulletsFromStars();

                        Debug.Log("[Bullet COUNT]: Bullets=" + assetMgrScript.GetBulletsCount());
                        ammunitionManagerTxf.SendMessage("ResetBulletOver");
                        ammunitionManagerTxf.SendMessage("ResumeGame");
                    }

                    // This runs after either branch, so on a failed star check the stars popup is
                    // shown and the bullets popup is hidden, while the game is not resumed.
                    windowMgrGameTxf.SendMessage("HideWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_BULLETS);
                }
			}

			if (transform.tag == "cancel")
			{
                windowMgrGameTxf.SendMessage("HideWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_BULLETS);
                ammunitionManagerTxf.SendMessage("ResumeGame");
			}
		}
	}
}
