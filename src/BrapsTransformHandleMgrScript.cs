/*
 * Holds TransformArr, filled in the inspector, beside fourteen public static integer ids numbered
 * 0 to 13; Start does nothing.
 */
using UnityEngine;

public class BrapsTransformHandleMgrScript : MonoBehaviour {

    /// <summary>
    /// These ids are static but not const or readonly, so any script can reassign one at runtime.
    /// </summary>
    public static int TRANSFORM_ID_SOCIAL_MGR = 0;
    public static int TRANSFORM_ID_WINDOW_MGR = 1;
    public static int TRANSFORM_ID_GAME_SYSTEM= 2;
    public static int TRANSFORM_ID_PLAYER_ROOT= 3;
    public static int TRANSFORM_ID_SCORE      = 4;
    public static int TRANSFORM_ID_FRIEND_LIST_MGR = 5;
    public static int TRANSFORM_ID_FB_FRIENDS_UI_SCROLL  = 6;
    public static int TRANSFORM_ID_FB_PROFILE_RETRIEVER  = 7;
    public static int TRANSFORM_ID_SCENARIO_MGR = 8;
    public static int TRANSFORM_ID_LEVEL_MGR = 9;
    public static int TRANSFORM_ID_DASHBOARD = 10;
    public static int TRANSFORM_ID_DALRORA_PLAYER_MODELS_MGR = 11;
    public static int TRANSFORM_ID_DALRORA_GAME_CENTER = 12;
    public static int TRANSFORM_ID_DALRORA_TWITTER = 13;
    public Transform[] TransformArr;
    // Use this for initialization
    void Start () {
	
	}
	
}//CLASS
