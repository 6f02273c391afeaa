/*
 * Buttons on the save-me popup during play. Ok spends a heart if the asset manager has one,
 * revives the player and resumes the ammunition controller; with no hearts it opens the
 * not-enough-life popup instead. In either case the save-me popup is then hidden. Cancel loads the
 * game-over level through the level manager.
 */
using UnityEngine;

public class SaveMeButtonScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public Transform loadLevelMgrTxf;
	public Transform notEnoughLifeCountTxf;
	
	public Transform gameControlerTxf;
    public Transform windowMgrGameTxf;
	public Transform ammunitionControllerTxf;

	public AudioClip audioClip;
	
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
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
			if (transform.tag == "ok") {
			
				GameObject assetMgr = GameObject.FindGameObjectWithTag("asset_mgr");					
				if(assetMgr != null) { //Remove Heart if any
					Transform assetMgrTxf 				= assetMgr.transform;
					AssetManagerScript assetMgrScript	= (AssetManagerScript)assetMgrTxf.GetComponent(typeof(AssetManagerScript));
					int hearts 							= assetMgrScript.GetHeartsCounts();

					// Zero or a negative count both mean no hearts, so nothing is consumed and
					// nothing is resumed.
					if(hearts <= 0) {
						//No hearts present
						windowMgrGameTxf.SendMessage("ShowWindow", WindowManagerGame.POPUP_ID_NOT_ENOUGH_LIFE);
					}
					else {//Remove Assets
						assetMgrScript.ConsumeHeart();
						gameControlerTxf.SendMessage("PlayerAliveOnceAgain");
						ammunitionControllerTxf.SendMessage("ResumeGame");
					}
				}
			
				// This runs even when no asset manager is found, so the popup then closes without
				// any revive.
				windowMgrGameTxf.SendMessage("HideWindow", WindowManagerGame.POPUP_ID_SAVE_ME);
				
			}
			
			if (transform.tag == "cancel") {			
				// RequireReceiver makes Unity log an error if nothing on loadLevelMgrTxf handles
				// LoadLevel_GameOver.
				loadLevelMgrTxf.SendMessage("LoadLevel_GameOver", SendMessageOptions.RequireReceiver);
			}
		}
	}
}
