/*
 * Drives a shield object for auto-play: the shield is shown while auto-play runs, hidden
 * otherwise, and blinks during a release phase before it goes away. Game events arrive through the
 * public methods, which set isPlaying, autoPlay and shieldReleasing, and Update acts only while
 * shieldReleasing is true. Whether the shield is hidden on enable, reset or shield end depends on
 * the global DalroraPlayControlMgr.AUTO_PLAY flag.
 */
using UnityEngine;

public class BrapsTPSAutoDriveControllerScript : MonoBehaviour {

    public Transform playerTxf;
    public bool debug;
    public bool autoPlay;
    public Transform shieldTxf;
    public bool isPlaying;
    private string TAG = "AUTO DRIVER:";
    /// <summary>
    /// While true, Update toggles the shield every 0.3 s; PlayGame, ResetGame, EndGame and both
    /// shield auto-play methods clear it.
    /// </summary>
    private bool shieldReleasing;
    private Transform target;
    /// <summary>
    /// Seconds since the last blink toggle; it advances only while releasing and is not cleared
    /// when releasing stops, so a later release can toggle sooner than 0.3 s.
    /// </summary>
    private float mTime;


	void Start () 
    {
        // Start runs after OnEnable, so any inspector value of debug is overwritten here.
        debug = DalroraDebugTraceMgrScript.AUTO_PLAY;
	}


    void OnEnable() {
        target = null;

        if (!DalroraPlayControlMgr.AUTO_PLAY) {
            shieldTxf.gameObject.SetActive(false);
            autoPlay = false;
        }
        else{
            autoPlay = true;
        }
    }

	void Update () 
    {
        if (!shieldReleasing)
            return;

        mTime += Time.deltaTime;
        // Example: at 60 fps mTime passes 0.3 on about the 19th frame, giving roughly three
        // toggles per second, alternately shown and hidden.
        if (mTime > 0.3f)
        {
            mTime = 0.0f;
            if (shieldTxf.gameObject.activeInHierarchy) {
                shieldTxf.gameObject.SetActive(false);
            }
            else
            {
                shieldTxf.gameObject.SetActive(true);
            }
        }
	}

    void OnDisable()
    {
        target = null;
    }


    public void PrepareForShieldRelease()
    {
        shieldReleasing = true;
    }

    public void RevivePlayer()
    {
        isPlaying = true;
    }

    public void PlayGame() {
        if (debug)
            Debug.Log(TAG + " PlayGame ");

        isPlaying = true;
        shieldReleasing = false;
    }

    public void ResetGame() {
        if (debug)
            Debug.Log(TAG + " ResetGame ");

        isPlaying = false;
        autoPlay = false;

        if (!DalroraPlayControlMgr.AUTO_PLAY) {
            shieldTxf.gameObject.SetActive(false);
            autoPlay = false;
        }
        shieldReleasing = false;
    }

    public void EndGame() {
        if (debug)
            Debug.Log(TAG + " EndGame ");

        isPlaying = false;
        shieldReleasing = false;
        shieldTxf.gameObject.SetActive(false);
    }

    public void FinishGame() {
        if (debug)
            Debug.Log(TAG + " FinishGame ");

        isPlaying = false;
        autoPlay = false;
    }


    public void StartShieldAutoPlay()
    {
        if (debug)
            Debug.Log(TAG + " StartShieldAutoPlay");

        autoPlay = true;
        shieldTxf.gameObject.SetActive(true);

        shieldReleasing = false;
    }


    public void EndShieldAutoPlay() {
        if (debug)
            Debug.Log(TAG + " EndShieldAutoPlay ");
        shieldReleasing = false;
        // With global auto-play on, the shield stays visible and autoPlay stays set; otherwise
        // both are turned off.
        if (!DalroraPlayControlMgr.AUTO_PLAY) {
            shieldTxf.gameObject.SetActive(false);
            autoPlay = false;
        }
    }
}
