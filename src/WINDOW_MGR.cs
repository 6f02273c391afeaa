/*
 * Defines the integer codes the window manager routes on: window IDs that index its window array,
 * and button and event codes that callers pass to iWindowManagerScript.Show to choose which window
 * appears. Most button codes follow the pattern window ID times ten plus a small number, so the
 * tens part of a code names the window its button sits in. The class holds no state, and its Start
 * and Update do nothing.
 */
using UnityEngine;

public class WINDOW_MGR : MonoBehaviour {

	/// <summary>
	/// These four are const, so their values are copied into calling code when it is compiled,
	/// while the static int IDs below are read at run time and could be reassigned by any script.
	/// </summary>
	public const int WINDOW_ID_SHOP = 6;
	public const int WINDOW_ID_UPGRADE_BIKES = 7;
	public const int WINDOW_ID_PLAYERS_UPGRADE = 20;
	public const int WINDOW_ID_LEVELS = 21;

	public const int BUTTON_TYPE_INTERNET_ACCESS_TYPE_IAP = 0;
	public const int BUTTON_TYPE_INTERNET_ACCESS_TYPE_SOCIAL = 1;

	/// <summary>
	/// Each window ID is used directly as an index into iWindowManagerScript.WindowArray, so the
	/// slot order set in the editor must match these numbers; IDs 100 and 200 further down serve
	/// only as bases for code ranges.
	/// </summary>
	public static int WINDOW_ID_MAIN_MENU = 0;
	public static int WINDOW_ID_PLAY_MENU = 1;
	public static int WINDOW_ID_INTERNET_NOT_CONNECTED = 2;
	public static int WINDOW_ID_SAVE_ME_NOT_ENOUGH_GEMS = 3;
	public static int WINDOW_ID_SAVE_ME = 4;
	public static int WINDOW_ID_SCORE_MENU = 5;
	public static int WINDOW_ID_FB_MENU = 8;
	public static int WINDOW_ID_TW_MENU = 9;
	public static int WINDOW_ID_IAP_INPROGRESS = 10;
	public static int WINDOW_ID_IAP_UNABLE_TO_PAY = 11;
	public static int WINDOW_ID_IAP_PURCHASE_SUCCESS = 12;
	public static int WINDOW_ID_IAP_PURCHASE_CANCELLED = 13;
	public static int WINDOW_ID_IAP_PURCHASE_FAILED = 14;
	public static int WINDOW_ID_SHARE = 15;
	public static int WINDOW_ID_SOCIAL_IN_PROGRESS = 16;
	/// <summary>
	/// Show opens slot 17 for the Facebook share button, so this ID still needs a window with a
	/// WindowScript in the array.
	/// </summary>
	public static int WINDOW_ID_NONE = 17;
	public static int WINDOW_ID_TOAST = 18;
	public static int WINDOW_ID_FRIENDS = 19;
	public static int WINDOW_ID_UNLOCK_POPUP = 22;
	public static int WINDOW_ID_GAME_LEVEL_COMPLETED = 23;
	public static int WINDOW_ID_MY_POWERS = 24;
	public static int WINDOW_ID_GOOGLE_GAME_PLAY = 25;
	public static int WINDOW_ID_SETTING = 26;
	public static int WINDOW_ID_TWITTER = 27;
	public static int WINDOW_ID_HELP = 28;
	public static int WINDOW_ID_POPUP_MENU = 29;
	public static int WINDOW_ID_POPUP_PRODUCT_RXD = 30;
	public static int WINDOW_ID_RATE_ME = 31;
	/// <summary>
	/// Base for the generic button range: 100 * 10 + n gives 1001 to 1024, above every other window
	/// ID times ten used here.
	/// </summary>
	public static int WINDOW_ID_GENERIC_BUTTONS = 100;
	/// <summary>
	/// Base for the IAP codes, giving 2001 to 2004 for purchase results and 2007 for the notify OK
	/// button.
	/// </summary>
	public static int WINDOW_ID_IAP_EVENTS = 200;

	/// <summary>
	/// In Show, a normal window replaces the current one and is tracked for ShowLast, while an
	/// overlay is shown on top and leaves the tracked current and last windows unchanged.
	/// </summary>
	public static int WINDOW_TYPE_NORMAL = 0;
	public static int WINDOW_TYPE_OVERLAY = 1;

	public static int BUTTON_TYPE_MAIN_MENU_OK = 0;
	public static int BUTTON_TYPE_CANCEL = 1;

	/// <summary>
	/// These initializers depend on WINDOW_ID_GENERIC_BUTTONS being declared above them, since
	/// static field initializers run in textual order; moved above it, they would read 0 and give 1
	/// to 24, clashing with the main-menu and play-menu codes.
	/// </summary>
	public static int BUTTON_TYPE_GENERIC_MENU = WINDOW_ID_GENERIC_BUTTONS * 10 + 1;
	public static int BUTTON_TYPE_GENERIC_HOME = WINDOW_ID_GENERIC_BUTTONS * 10 + 2;
	public static int BUTTON_TYPE_GENERIC_SHARE = WINDOW_ID_GENERIC_BUTTONS * 10 + 3;
	public static int BUTTON_TYPE_GENERIC_PLAY = WINDOW_ID_GENERIC_BUTTONS * 10 + 4;
	public static int BUTTON_TYPE_GENERIC_SHARE_FB = WINDOW_ID_GENERIC_BUTTONS * 10 + 5;
	public static int BUTTON_TYPE_GENERIC_SHARE_TW = WINDOW_ID_GENERIC_BUTTONS * 10 + 6;
	public static int BUTTON_TYPE_GENERIC_FB_FRIENDS = WINDOW_ID_GENERIC_BUTTONS * 10 + 7;
	public static int BUTTON_TYPE_GENERIC_SCORES = WINDOW_ID_GENERIC_BUTTONS * 10 + 8;
	public static int BUTTON_TYPE_GENERIC_UPGRADE_PLAYERS = WINDOW_ID_GENERIC_BUTTONS * 10 + 9;
	public static int BUTTON_TYPE_GENERIC_LEVELS = WINDOW_ID_GENERIC_BUTTONS * 10 + 10;
	public static int BUTTON_TYPE_GENERIC_LEVEL_LOCK_POPUP = WINDOW_ID_GENERIC_BUTTONS * 10 + 11;
	public static int BUTTON_TYPE_GENERIC_SCORE_MENU = WINDOW_ID_GENERIC_BUTTONS * 10 + 12;
	public static int BUTTON_TYPE_GENERIC_LEVEL_COMPLETED = WINDOW_ID_GENERIC_BUTTONS * 10 + 13;
	public static int BUTTON_TYPE_GENERIC_UPGRADE_BIKES = WINDOW_ID_GENERIC_BUTTONS * 10 + 14;
	public static int BUTTON_TYPE_GENERIC_SHOP = WINDOW_ID_GENERIC_BUTTONS * 10 + 15;
	public static int BUTTON_TYPE_GENERIC_POWERS = WINDOW_ID_GENERIC_BUTTONS * 10 + 16;
	public static int BUTTON_TYPE_GAME_SERVICES = WINDOW_ID_GENERIC_BUTTONS * 10 + 17;
	public static int BUTTON_TYPE_SETTINGS = WINDOW_ID_GENERIC_BUTTONS * 10 + 18;
	public static int BUTTON_TYPE_TWITTER = WINDOW_ID_GENERIC_BUTTONS * 10 + 19;
	public static int BUTTON_TYPE_BACK_TO_GAME = WINDOW_ID_GENERIC_BUTTONS * 10 + 20;
	public static int BUTTON_TYPE_HELP = WINDOW_ID_GENERIC_BUTTONS * 10 + 21;
	public static int BUTTON_TYPE_GENERIC_POPUP = WINDOW_ID_GENERIC_BUTTONS * 10 + 22;
	public static int BUTTON_TYPE_PRODUCT_ALREADY_RECEIVED = WINDOW_ID_GENERIC_BUTTONS * 10 + 23;
	public static int BUTTON_TYPE_RATE_ME_MAC_OSX = WINDOW_ID_GENERIC_BUTTONS * 10 + 24;

	/// <summary>
	/// Main-menu codes add straight to ID 0 with no * 10, giving 1 to 9; 6 and 7 fall in the same
	/// range as the shop and bike window IDs.
	/// </summary>
	public static int BUTTON_TYPE_MAIN_MENU_HOME = WINDOW_ID_MAIN_MENU + 1;
	public static int BUTTON_TYPE_MAIN_MENU_PLAY = WINDOW_ID_MAIN_MENU + 2;
	public static int BUTTON_TYPE_MAIN_MENU_SHARE = WINDOW_ID_MAIN_MENU + 3;
	public static int BUTTON_TYPE_MAIN_MENU_SHOP = WINDOW_ID_MAIN_MENU + 4;
	public static int BUTTON_TYPE_MAIN_MENU_RIGHT = WINDOW_ID_MAIN_MENU + 5;
	public static int BUTTON_TYPE_MAIN_MENU_LEFT = WINDOW_ID_MAIN_MENU + 6;
	public static int BUTTON_TYPE_MAIN_MENU_UNLOCK_BIKE_01 = WINDOW_ID_MAIN_MENU + 7;
	public static int BUTTON_TYPE_MAIN_MENU_FB = WINDOW_ID_MAIN_MENU + 8;
	public static int BUTTON_TYPE_MAIN_MENU_TW = WINDOW_ID_MAIN_MENU + 9;

	/// <summary>
	/// Play-menu codes run 11 to 16; BUTTON_TYPE_PLAY_MENU_GAME_OVER (15) is the one ShowSaveMeMenu
	/// sends to open the save-me window.
	/// </summary>
	public static int BUTTON_TYPE_PLAY_MENU_MENU = WINDOW_ID_PLAY_MENU * 10 + 1;
	public static int BUTTON_TYPE_PLAY_MENU_SCORE = WINDOW_ID_PLAY_MENU * 10 + 2;
	public static int BUTTON_TYPE_PLAY_MENU_FB = WINDOW_ID_PLAY_MENU * 10 + 3;
	public static int BUTTON_TYPE_PLAY_MENU_TW = WINDOW_ID_PLAY_MENU * 10 + 4;
	public static int BUTTON_TYPE_PLAY_MENU_GAME_OVER = WINDOW_ID_PLAY_MENU * 10 + 5;
	public static int BUTTON_TYPE_PLAY_MENU_SHOP = WINDOW_ID_PLAY_MENU * 10 + 6;

	/// <summary>
	/// Save-me codes are 41 to 44; the not-enough-gems pair below is 31 and 32.
	/// </summary>
	public static int BUTTON_TYPE_SAVEME_FREE = WINDOW_ID_SAVE_ME * 10 + 1;
	public static int BUTTON_TYPE_SAVEME_GEM = WINDOW_ID_SAVE_ME * 10 + 2;
	public static int BUTTON_TYPE_SAVEME_SKIP = WINDOW_ID_SAVE_ME * 10 + 3;
	public static int BUTTON_TYPE_SAVEME_BACK_TO_GAME = WINDOW_ID_SAVE_ME * 10 + 4;

	public static int BUTTON_TYPE_SAVEME_NOT_ENGOUGH_GEM_OK = WINDOW_ID_SAVE_ME_NOT_ENOUGH_GEMS * 10 + 1;
	public static int BUTTON_TYPE_SAVEME_NOT_ENGOUGH_GEM_CANCEL = WINDOW_ID_SAVE_ME_NOT_ENOUGH_GEMS * 10 + 2;

	/// <summary>
	/// Shop codes are written as literals that match WINDOW_ID_SHOP * 10 + n for ID 6, so changing
	/// the shop ID does not move them.
	/// </summary>
	public static int BUTTON_TYPE_SHOP_MENU_BUTTON = 61;
	public static int BUTTON_TYPE_SHOP_SHARE_BUTTON = 62;
	public static int BUTTON_TYPE_SHOP_UPGRADE_BUTTON = 63;
	public static int BUTTON_TYPE_SHOP_BUY_BUTTON = 64;
	public static int BUTTON_TYPE_SHOP_LEFT_BUTTON = 65;
	public static int BUTTON_TYPE_SHOP_RIGHT_BUTTON = 66;
	public static int BUTTON_TYPE_SHOP_PLAY_BUTTON = 67;
	public static int BUTTON_TYPE_SHOP_BACK_TO_SAVE_ME = 68;

	public static int BUTTON_TYPE_SCORE_GAME_RESTART = WINDOW_ID_SCORE_MENU * 10 + 1;

	public static int BUTTON_TYPE_INTERNET_NOT_CONN_OK = WINDOW_ID_INTERNET_NOT_CONNECTED * 10 + 1;

	public static int BUTTON_TYPE_IAP_IN_PROGRESS = WINDOW_ID_IAP_INPROGRESS * 10 + 1;
	public static int BUTTON_TYPE_SOCIAL_IN_PROGRESS = WINDOW_ID_SOCIAL_IN_PROGRESS * 10 + 1;

	/// <summary>
	/// Event codes run unable, cancelled, success, failed, while the matching window IDs run unable
	/// 11, success 12, cancelled 13, failed 14, so Show pairs them by name and not by offset.
	/// </summary>
	public static int EVENT_TYPE_IAP_UNABLE_TO_PAY = WINDOW_ID_IAP_EVENTS * 10 + 1;
	public static int EVENT_TYPE_IAP_PURCHASE_CANCELLED = WINDOW_ID_IAP_EVENTS * 10 + 2;
	public static int EVENT_TYPE_IAP_PURCHASE_SUCCESS = WINDOW_ID_IAP_EVENTS * 10 + 3;
	public static int EVENT_TYPE_IAP_PURCHASE_FAILED = WINDOW_ID_IAP_EVENTS * 10 + 4;
	/// <summary>
	/// Show assigns no window for 2007, so this code falls through to the play-menu default.
	/// </summary>
	public static int BUTTON_TYPE_IAP_NOTIFY_WINDOW_OK = WINDOW_ID_IAP_EVENTS * 10 + 7;

	/// <summary>
	/// Facebook menu codes are 81 to 86 and Twitter menu codes below are 91 to 96.
	/// </summary>
	public static int BUTTON_TYPE_FB_MENU_LOGIN = WINDOW_ID_FB_MENU * 10 + 1;
	public static int BUTTON_TYPE_FB_MENU_LOGOUT = WINDOW_ID_FB_MENU * 10 + 2;
	public static int BUTTON_TYPE_FB_MENU_FINDUS = WINDOW_ID_FB_MENU * 10 + 3;
	public static int BUTTON_TYPE_FB_MENU_HOME = WINDOW_ID_FB_MENU * 10 + 4;
	public static int BUTTON_TYPE_FB_MENU_PLAY = WINDOW_ID_FB_MENU * 10 + 5;
	public static int BUTTON_TYPE_FB_MENU_MAIN_MENU = WINDOW_ID_FB_MENU * 10 + 6;

	public static int BUTTON_TYPE_TW_MENU_LOGIN = WINDOW_ID_TW_MENU * 10 + 1;
	public static int BUTTON_TYPE_TW_MENU_LOGOUT = WINDOW_ID_TW_MENU * 10 + 2;
	public static int BUTTON_TYPE_TW_MENU_FINDUS = WINDOW_ID_TW_MENU * 10 + 3;
	public static int BUTTON_TYPE_TW_MENU_HOME = WINDOW_ID_TW_MENU * 10 + 4;
	public static int BUTTON_TYPE_TW_MENU_PLAY = WINDOW_ID_TW_MENU * 10 + 5;
	public static int BUTTON_TYPE_TW_MENU_MAIN_MENU = WINDOW_ID_TW_MENU * 10 + 6;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
