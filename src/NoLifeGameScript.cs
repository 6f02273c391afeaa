/*
 * Handles the OK and Cancel buttons on the not-enough-life popup, chosen by the button's tag. OK
 * finds AssetManagerScript on the object tagged asset_mgr. When CanGetLife allows it, OK trades
 * stars for a life, consumes a heart, revives the player through the game controller and resumes
 * through the ammunition controller; otherwise it shows the not-enough-stars popup. Cancel loads
 * the game-over level instead of resuming.
 */
using UnityEngine;

public class NoLifeGameScript : MonoBehaviour
{
    public Transform loadLevelMgrTxf;
    public Transform gameControlerTxf;
    public Transform windowMgrGameTxf;
    public Transform ammunitionControllerTxf;
	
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
		// Only the OnClick trigger lets a click act; other trigger values leave these buttons
		// playing sounds only.
		if (enabled && trigger == Trigger.OnClick)
		{
			if (transform.tag == "ok")
			{
                GameObject assetMgrGo = GameObject.FindGameObjectWithTag("asset_mgr");
                if (assetMgrGo != null)
                {
                    Transform tx = assetMgrGo.transform;
                    AssetManagerScript assetMgrScript = (AssetManagerScript)tx.GetComponent(typeof(AssetManagerScript));

                    Debug.Log("[LIFE COUNT]: Lifecount=" + assetMgrScript.GetHeartsCounts());
                    if(!assetMgrScript.CanGetLife())
                    {    windowMgrGameTxf.SendMessage("ShowWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_STARS); }
                    else
                    {
                        assetMgrScript.GetLifeCountFromStars();
                        // Hearts are added from stars before one is consumed for the revival, so
                        // the count logged next reflects both steps.
                        assetMgrScript.ConsumeHeart();
                        Debug.Log("[LIFE COUNT]: Consume Heart Lifecount="
                                                + assetMgrScript.GetHeartsCounts());
                        gameControlerTxf.SendMessage("PlayerAliveOnceAgain");
                        ammunitionControllerTxf.SendMessage("ResumeGame");
                    }
                    // The popup is hidden whether or not the purchase succeeded, but only when the
                    // asset_mgr object was found.
                    windowMgrGameTxf.SendMessage("HideWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_LIFE);
                }
			}

			if (transform.tag == "cancel")
			{
                loadLevelMgrTxf.SendMessage("LoadLevel_GameOver");
			}
		}
	}
}
