/*
 * Shows or hides one in-game popup by switching the object at the given index of popupWindowArr on
 * or off through NGUITools.SetActive, logging the index first; the POPUP_ID_* values are those
 * indices.
 */
using UnityEngine;

/// <summary>
/// The in-game popups, found by POPUP_ID_* in popupWindowArr.
/// </summary>
public class WindowManagerGame : MonoBehaviour {

	public static int POPUP_ID_NOT_ENOUGH_BULLETS		= 0;
	public static int POPUP_ID_NOT_ENOUGH_HP_BULLETS	= 1;
	public static int POPUP_ID_NOT_ENOUGH_GRENEDES		= 2;
	public static int POPUP_ID_NOT_ENOUGH_MISSLES		= 3;
	public static int POPUP_ID_NOT_ENOUGH_LIFE			= 4;
	public static int POPUP_ID_NOT_ENOUGH_STARS			= 5;
	public static int POPUP_ID_SAVE_ME					= 6;

	/// <summary>
	/// Its order must match the POPUP_ID_* values; an index outside it throws.
	/// </summary>
	public Transform[] popupWindowArr;

	public void ShowWindow(int popupID) {
		Debug.Log("[WindowManagerGame] ShowWindow:" + popupID);
		NGUITools.SetActive(popupWindowArr[popupID].gameObject, true);
	}

	public void HideWindow(int popupID) {
		Debug.Log("[WindowManagerGame] HideWindow:" + popupID);
		NGUITools.SetActive(popupWindowArr[popupID].gameObject, false);
	}
}
