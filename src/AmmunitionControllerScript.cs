/*
 * Keeps the selected ammunition type and spends one unit of it per shot from the
 * SessionAssetsScript on the same object, refreshing the dashboard count after every change. On
 * Start it loads the session loadout for the game controller's level. When the selected type's
 * count reaches zero, it marks that type over, freezes time and asks the game window manager for
 * that type's not-enough popup. ResetAmmunitionOverFlag clears a type's flag and loads the loadout
 * again, and ResumeGame sets the time scale back to 1.
 */
using UnityEngine;

/// <summary>
/// Holds the chosen ammunition and spends it from the session's loadout (SessionAssetsScript on
/// the same object); when a type runs out the game pauses and its not-enough popup opens.
/// </summary>
public class AmmunitionControllerScript : MonoBehaviour {

	/// <summary>
	/// These IDs index ammunitionOver, which has four slots, so they must stay within 0 to 3.
	/// </summary>
	public static int BULLETS_ID				= 0;
	public static int HP_BULLETS_ID				= 1;
	public static int GRENEDE_ID				= 2;
	public static int MISSILE_ID				= 3;

	/// <summary>
	/// Any value outside 0 to 3 makes OnFireConsumeAmmunition throw on ammunitionOver.
	/// </summary>
	public int currentAmmunitionID				= 0;

	public Transform gameControllerTxf;
	public Transform dashBoardControllerTxf;
	public Transform windowMgrGameTxf;

	private SessionAssetsScript sessionAssetsScript;
	private bool[] ammunitionOver				= new bool[4];

	// Use this for initialization
	void Start () {
		// Start must run before any fire message, since every count and consume call goes through
		// this reference.
		sessionAssetsScript = (SessionAssetsScript)GetComponent(typeof(SessionAssetsScript));
		SetSessionAssets();
	}

	public int GetCurrentAmmunitionID() {
		return currentAmmunitionID;
	}

	void SetSessionAssets() {
		GameControllerCScript gameControllerScript = (GameControllerCScript)gameControllerTxf.GetComponent(typeof(GameControllerCScript));
		sessionAssetsScript.SetSessionAssets(gameControllerScript.GetGameLevel());
		UpdateDashBoard();
	}

	/// <summary>
	/// Any ID other than 1, 2 or 3 falls through to the bullets count.
	/// </summary>
	int GetAmmunitionCount(int ammoID) {
		if(ammoID == GRENEDE_ID) return sessionAssetsScript.GetSessionGrenedes();
		if(ammoID == HP_BULLETS_ID) return sessionAssetsScript.GetSessionHPBullets();
		if(ammoID == MISSILE_ID) return sessionAssetsScript.GetSessionMissiles();
		return sessionAssetsScript.GetSessionBullets();
	}

	void UpdateDashBoard() {
		GameDashBoardControllerScript dashBoardScript = (GameDashBoardControllerScript)dashBoardControllerTxf.GetComponent(typeof(GameDashBoardControllerScript));
		dashBoardScript.UpdateBulletCounts(GetAmmunitionCount(currentAmmunitionID));
	}

	// One shot was fired (ShootControllerScript)
	void OnFireConsumeAmmunition() {
		int ammoID = currentAmmunitionID;

		// A type marked over spends nothing more, but the count is still checked afterwards. With
		// one bullet left, a shot consumes it, the count reads 0 and the popup shows. Every later
		// shot consumes nothing, reads 0 again and shows the popup again.
		if(!ammunitionOver[ammoID]) {
			if(ammoID == BULLETS_ID) sessionAssetsScript.ConsumeSessionBullets();
			if(ammoID == HP_BULLETS_ID) sessionAssetsScript.ConsumeSessionHPBullets();
			if(ammoID == GRENEDE_ID) sessionAssetsScript.ConsumeSessionGrenedes();
			if(ammoID == MISSILE_ID) sessionAssetsScript.ConsumeSessionMissiles();
		}
		UpdateDashBoard();

		if(GetAmmunitionCount(ammoID) <= 0) {
			Debug.Log("[AMMUNITION] Over:" + ammoID);
			ammunitionOver[ammoID] = true;
			// Time stays frozen until ResumeGame sets the time scale back to 1.
			Time.timeScale = 0.0f;

			int popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_BULLETS;
			if(ammoID == HP_BULLETS_ID) popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_HP_BULLETS;
			if(ammoID == GRENEDE_ID) popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_GRENEDES;
			if(ammoID == MISSILE_ID) popupWindow = WindowManagerGame.POPUP_ID_NOT_ENOUGH_MISSLES;
			windowMgrGameTxf.SendMessage("ShowWindow", popupWindow);
		}
	}

	// Ammunition bought with stars: the session's loadout is given again
	void ResetAmmunitionOverFlag(int ammoID) {
		// The flag is cleared before the loadout reloads, so the next shot spends from the new
		// counts.
		ammunitionOver[ammoID] = false;
		SetSessionAssets();
	}

	void ResetBulletOver() {
		ResetAmmunitionOverFlag(BULLETS_ID);
	}

	void ResumeGame() {
		Time.timeScale = 1.0f;
	}
}
