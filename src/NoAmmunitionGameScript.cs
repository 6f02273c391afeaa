/*
 * Handles a button on a not-enough-ammunition popup, where the button's tag decides whether it
 * buys ammunition with stars or just resumes play. Start caches the AssetManagerScript from the
 * object tagged asset_mgr, which OnClick needs for the star checks. OnClick maps
 * ammunitionNameArr[ammunitionIndex] to a popup ID and an ammunition ID and hides that popup. It
 * then either converts stars into ammunition and messages the ammunition manager, or shows the
 * not-enough-stars popup. OnHover and OnPress only play audioClip when the chosen trigger matches
 * the event.
 */
using UnityEngine;

public class NoAmmunitionGameScript : MonoBehaviour
{
    public Transform windowMgrGameTxf;
	public Transform ammunitionManagerTxf;
    /// <summary>
    /// This is an index into ammunitionNameArr; with the default array, 0 is bullets and 3 is
    /// missile, and a value outside the array makes OnClick throw.
    /// </summary>
    public int ammunitionIndex;
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

    private GameObject assetMgrGO;
    private AssetManagerScript assetMgrScript;

    
    public string[] ammunitionNameArr = {"bullets", "hp_bullets", "grenede", "missile"};

    // Sound to play on click.
	public AudioClip audioClip;

	// What type of trigger to use for the sound.
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
    public float pitch = 1f;
	
	// Use this for initialization
	void Start ()
	{
        assetMgrGO = GameObject.FindGameObjectWithTag("asset_mgr");
        Transform tx = assetMgrGO.transform;
        assetMgrScript = (AssetManagerScript)tx.GetComponent(typeof(AssetManagerScript));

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
        int ammunitionType = AmmunitionControllerScript.BULLETS_ID;
        // The value -1 means no name matched; a name outside the four checks keeps BULLETS_ID as
        // the type and skips the hide.
        int popupWindow=-1;
        WindowManagerGame windowMgr = (WindowManagerGame)windowMgrGameTxf.GetComponent(typeof(WindowManagerGame));
        Debug.Log("Window OK/Cancel Click for:" + ammunitionNameArr[ammunitionIndex]);

        if (ammunitionNameArr[ammunitionIndex] == "bullets")
        {
            popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_BULLETS;
            ammunitionType = AmmunitionControllerScript.BULLETS_ID;
        }

        if (ammunitionNameArr[ammunitionIndex] == "hp_bullets")
        {
            popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_HP_BULLETS;
            ammunitionType = AmmunitionControllerScript.HP_BULLETS_ID;
        }

        if (ammunitionNameArr[ammunitionIndex] == "missile")
        {
            popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_MISSLES;
            ammunitionType = AmmunitionControllerScript.MISSILE_ID ;
        }

        if (ammunitionNameArr[ammunitionIndex] == "grenede")
        {
            popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_GRENEDES;
            ammunitionType = AmmunitionControllerScript.GRENEDE_ID;
        }

		// The name mapping above runs on every click, but the actions below run only when trigger
		// is OnClick; with any other trigger the click does nothing.
		if (enabled && trigger == Trigger.OnClick)
		{
            if (popupWindow != -1)
            {
                windowMgr.HideWindow(popupWindow);
            }

            if (transform.tag == "ok")
            {   if(!assetMgrScript.CanGetAmmunitionFromStars(ammunitionType))
                {    windowMgr.ShowWindow(WindowManagerGame.POPUP_ID_NOT_ENOUGH_STARS);   }
                else
                {
                    assetMgrScript.GetAmmunitionsFromStars(ammunitionType);
                    // The ammunition manager gets the ammunition ID so it can clear that type's
                    // out-of-ammunition flag before the game resumes; a failed star check shows
                    // the stars popup without resuming.
                    ammunitionManagerTxf.SendMessage("ResetAmmunitionOverFlag", ammunitionType);
                    ammunitionManagerTxf.SendMessage("ResumeGame");
                }
            }

			if (transform.tag == "cancel")
			{
                ammunitionManagerTxf.SendMessage("ResumeGame");
			}
		}
	}
}
