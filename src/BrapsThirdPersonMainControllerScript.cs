/*
 * Runs the player's round as a state machine stepped once per Update: INIT waits for PlayGame,
 * moves through STARTED to IN_PROGRESS, where score is added each second and a front hit is
 * handled, then goes via HIT_FRONT or END and RESET back to INIT. PlayGame, EndGame, ResetGame and
 * FrontCollision only set flags, and Update reads and clears them, so their effect shows one or
 * more frames later. Pausing freezes the whole machine, timers included. SetSpeed passes a speed
 * on to the motorcycle engine.
 */
using UnityEngine;

public class BrapsThirdPersonMainControllerScript : MonoBehaviour {

    public Transform playerRootTxf;
    public Transform scoreManagerTxf;
    public Transform animationControllerTxf;
    public Transform InputControllerTxf;
    public Transform motorCycleEngineTxf;
    public bool IsShielded;

    public bool debug;
    public float speed;
    public float rotateSpeed;


    public const int NORMAL_SCORE_FACTOR = 2;
    private const int GAME_INIT = 0;
    private const int GAME_STARTED = 1;
    private const int GAME_IN_PROGRESS = 2;
    private const int GAME_END = 3;
    private const int GAME_RESET = 4;
    private const int GAME_HIT_FRONT = 5;
    private const int GAME_HIT_LEFT = 6;
    private const int GAME_HIT_RIGHT = 7;


    private CharacterController controller;
    /// <summary>
    /// Seconds toward the next score award; it advances in every unpaused state and is cleared on
    /// entering GAME_END, by EndGame and after each award.
    /// </summary>
    private float time;
    private bool hitFront;
    /// <summary>
    /// Holds one of the GAME_ constants; Update handles INIT, STARTED, IN_PROGRESS, HIT_FRONT, END
    /// and RESET.
    /// </summary>
    private int PLAYER_MAIN_CONTROLLER_STATE;
    private bool isPlayGame;
    private bool isGameOver;
    private bool isGameReset;
    private bool isGamePaused;
    private bool isShielded;
    private Vector3 forward;
    /// <summary>
    /// Seconds spent in GAME_HIT_FRONT; game over follows once it passes 1.5.
    /// </summary>
    private float hitTime;
    private float TIME_OUT = 1.0f;
    string roadBlockerSide = "none";

	void Start () {
	
	}

    void EnablePlayerControls()
    {

    }

    public void PausePlayer()
    {
        isGamePaused = true;
    }

    public void FrontCollision(string side)
    {
        if (debug)
            Debug.Log(name + " Front Collison:...blocker side:" + side);

        hitFront = true;
        roadBlockerSide = side;
        // BroadcastMessage reaches InputControllerTxf and all its children; the hit itself is
        // acted on only by Update in GAME_IN_PROGRESS.
        InputControllerTxf.BroadcastMessage("PlayerHit");
    }

    public void ResumePlayer()
    {
        isGamePaused = false;
    }

    public void SetSpeed(float s)
    {
        Debug.Log(name + " SetSpeed():" + s);
        speed = s;
        // Expects a DalroraMotorCycleEngineScript on motorCycleEngineTxf; without one this line
        // throws.
        motorCycleEngineTxf.GetComponent<DalroraMotorCycleEngineScript>().SetSpeed(s);
    }
	void Update () {
        // Returning here also stops time and hitTime from advancing while paused.
        if (isGamePaused)
            return;
        time += Time.deltaTime;
        switch (PLAYER_MAIN_CONTROLLER_STATE)
        {
            case GAME_INIT:
                if (debug)
                    Debug.Log("GAME_INIT");

                // The play flag stays set here and is consumed in GAME_STARTED, so reaching
                // GAME_IN_PROGRESS takes two unpaused frames.
                if (isPlayGame)
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_STARTED;

                break;
            case GAME_STARTED:
                if (debug)
                    Debug.Log("GAME_STARTED");
                if (isPlayGame)
                {
                    isPlayGame = false;
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_IN_PROGRESS;
                }
                break;
            case GAME_IN_PROGRESS:
                if (debug)
                    Debug.Log("GAME_IN_PROGRESS");
                // isGameOver is cleared here, but isGameReset is left set for GAME_END to consume.
                if (isGameOver || isGameReset)
                {
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_END;
                    time = 0;
                    isGameOver = false;

                }
                else
                {
                    if (debug)
                        Debug.Log("Player Main Controller: Moving with speed:" + speed);

                    // A hit while shielded is thrown away and does not wait.
                    if (!isShielded)
                    {
                        if (hitFront)
                        {
                            hitFront = false;
                            if (debug)
                                Debug.Log("GAME IN PROG and Hit Front found");
                            // Speed is zeroed and roadBlockerSide reset to "none", and the break
                            // skips this frame's score check.
                            PLAYER_MAIN_CONTROLLER_STATE = GAME_HIT_FRONT;
                            speed = 0;
                            hitTime = 0;
                            roadBlockerSide = "none";
                            break;
                        }
                    }
                    else
                    {
                        hitFront = false;
                    }


                    
                    // Example: at 50 fps about 51 frames pass before time exceeds 1.0, adding 2
                    // points; time then restarts at 0, dropping any leftover fraction.
                    if (time > TIME_OUT)
                    {
                        scoreManagerTxf.GetComponent<DalroraScoreMgrScript>().AddScore(NORMAL_SCORE_FACTOR);
                        time = 0;

                    }
                }


                break;

            case GAME_HIT_FRONT:
                if (debug)
                    Debug.Log("GAME_HIT_FRONT");
                hitTime += Time.deltaTime;
                if (hitTime > 1.5f)
                {
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_END;
                    // SendMessage reports game over to playerRootTxf; GAME_END and GAME_RESET then
                    // return the machine to GAME_INIT over the next two frames.
                    playerRootTxf.SendMessage("TriggerGameOver");
                  
                }
                break;
            case GAME_END:
                if (debug)
                    Debug.Log("PlayerMainController:Player falling with equation...");
                // Both branches go to GAME_RESET; this one also consumes the reset flag set by
                // ResetGame.
                if (isGameReset)
                {
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_RESET;
                    isGameReset = false;
                }
                else
                {
                    PLAYER_MAIN_CONTROLLER_STATE = GAME_RESET;
                    
                        break;
                }

                break;
            case GAME_RESET:
                if (debug)
                    Debug.Log("GAME_RESET");
                PLAYER_MAIN_CONTROLLER_STATE = GAME_INIT;
                break;


        }

	}

    void ResetScreen()
    {
        Screen.SetResolution(Screen.width, Screen.height, true);
    }

    public void ResetGame()
    {
        if (debug)
            Debug.Log("TP-Main Controller: ResetGame()");
        speed = 0.0f;
        rotateSpeed = 0.0f;
        isGameReset = true;
        isGameOver = false;
        isPlayGame = false;
    }

    public void PlayGame()
    {
        // Sets the field directly; unlike SetSpeed, this does not pass the speed on to the
        // motorcycle engine.
        speed = 150.0f;
        if (debug)
            Debug.Log("ThirdPersonMainController.. PlayGame");
        rotateSpeed = 5.0f;
        if (debug)
            Debug.Log("Starting Game MainController..");
        isPlayGame = true;
        isGameOver = false;
        isGameReset = false;
        hitFront = false;
    }

    public void EndGame()
    {
        if (debug)
            Debug.Log("BRAPS: TPC: EndGame Received..");
        speed = 0.0f;
        rotateSpeed = 0.0f;
        isGameOver = true;
        isPlayGame = false;
        time = 0.0f;
    }

    public void FinishGame()
    {
        if (debug)
            Debug.Log(name + "FinishGame()");
        EndGame();
    }

   /// <summary>
   /// Private, yet other objects can reach it through Unity messaging such as SendMessage, which
   /// also finds private methods.
   /// </summary>
   private void StartShieldAutoPlay()
    {
        isShielded = true;
    }

    private void EndShieldAutoPlay()
    {
        isShielded = false;
    }
}
