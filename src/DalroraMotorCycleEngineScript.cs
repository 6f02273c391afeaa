/*
 * Moves the player's CharacterController forward each frame and steers it from device tilt.
 * FixedUpdate reads Input.acceleration and compares x and negated z against the baseline captured
 * by InitializeAxis, turning them into a smoothed steering value and a clamped speed offset
 * (deltaSpeed). Update eases tempSpeed toward motoSpeed plus that offset, floors the result at
 * minMotoCycleSpeed, moves the controller, spins the wheels through DalroraPlayerModelsMgrScript,
 * and yaws and leans playerRootTxf. Messages such as PlayGame, PauseGame, RevivePlayer and the
 * shield and ending calls switch the flags that gate both loops. PlayGame has to run before Update
 * moves anything, because it sets isPlaying and caches the models manager.
 */
using UnityEngine;

public class DalroraMotorCycleEngineScript : MonoBehaviour
{
    private float brake = 1f;
    public bool debug = true;
    public Transform playerRootTxf;
    public CharacterController playerCC;
    public Transform transformHandleMgrTxf;
    public bool isGrounded = true;
    public bool isPlaying = false;
    private Transform playerModelMgrTxf;
    private Rigidbody rigidBody;
    public float torque = 1;
    public float brakeTorque = 1;
    public UILabel bikeSpeedUiLabel;
    public string brakeKey = "down";
    public string accelerationKey = "up";
    public float AcceleroMeterFactor = 0.8f;

    public float minMotoCycleSpeed = 45.0f;
    public float avgMotoCycleSpeed = 100f;
    public float maxMotoCycleSpeed = 150f;

    /// <summary>
    /// Static, so it can be read without a reference to this instance; Update writes it on every
    /// frame that gets past its early returns.
    /// </summary>
    public static float currentPlayerSpeed = 0;

    private float motoSpeed;
    private float DirectionVec;
    private Vector3 bufferV;
    private float initialBikeSteering;
    private float initialBikeSpeed_ACC_Z;
    private float bikeSpeed_ACC_Z;
    private bool isGameEnding;
    private DalroraPlayerModelsMgrScript myDalroraPlayerModelsMgrScript;
    private bool shieldReleasing;
    private bool isGamePaused;
    private bool isReviving;
    private bool autoPlay;
    private float deltaSpeed;
    private float bikeSteer;
    private float bikeSteerChange;
    private float turnSpeed;
    private float tempSpeed;
    //******************************************************
    private string TAG = "NONE";
    private bool startTurns;
    private bool lowSpeed;
    private float currentSpeed;
    private float updateSpeedTime;
    //******************************************************
    private void InitializeAxis()
    {
        // Baseline tilt: steering and speed offsets are measured against these readings, so
        // whatever pose the device has at capture counts as neutral.
        initialBikeSteering = Input.acceleration.x;
        // Negated the same way as in FixedUpdate, so deltaSpeed compares values with matching
        // signs.
        initialBikeSpeed_ACC_Z = -1.0f*Input.acceleration.z;
    }



    //******************************************************
    void Start()
    {
        motoSpeed = 0;
        DirectionVec = 0;
        isPlaying = false;
        Input.ResetInputAxes();
        isGameEnding = false;
        TAG = this.name;
    }

    //******************************************************
    public void PrepareForShieldRelease()
    {
        shieldReleasing = true;
        DirectionVec = 0;
    }
    //******************************************************
    public void PauseGame()
    {
        isGamePaused = true;
    }
    //******************************************************
    public void ResumeGame()
    {
        isGamePaused = false;
    }
    //******************************************************
    public void ResetGame()
    {
        isPlaying = false;
        motoSpeed = 0;
        DirectionVec = 0;
        // SimpleMove applies gravity in addition to this near-zero forward velocity.
        playerCC.SimpleMove(playerRootTxf.forward*0.001f);
        isGameEnding = false;
        shieldReleasing = false;
        lowSpeed = false;
        InitializeAxis();
    }
    //******************************************************
    public void PlayGame()
    {

        // After a revive, the earlier tilt baseline is kept; this branch only clears the
        // isReviving flag set by RevivePlayer.
        if (!isReviving)
        {
            InitializeAxis();
            
        }
        else
        {
            isReviving=false;
        }
        isPlaying = true;
        shieldReleasing = false;
        startTurns = false;
        // Each start begins at avgMotoCycleSpeed, and tempSpeed and currentSpeed are seeded with
        // it so Update's easing starts there rather than from zero.
        motoSpeed = avgMotoCycleSpeed;
        currentSpeed = motoSpeed;
        tempSpeed = motoSpeed;
        // The models manager is looked up once through BrapsTransformHandleMgrScript's transform
        // table and then cached.
        if (playerModelMgrTxf == null)
        {
            playerModelMgrTxf = transformHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr [BrapsTransformHandleMgrScript.TRANSFORM_ID_DALRORA_PLAYER_MODELS_MGR];
        }
        myDalroraPlayerModelsMgrScript = playerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>();
    }
    //******************************************************
    public void EndGame()
    {
        isPlaying = false;
        motoSpeed = 0;
        isGameEnding=false;
        autoPlay = false;

    }
    //******************************************************
    public void FinishGame()
    {
        isPlaying = false;
        motoSpeed = 0;
        DirectionVec = 0;
    }
    //******************************************************
    public void GameLastSteps()
    {
        // While isGameEnding is set, FixedUpdate stops reading tilt and Update moves at
        // minMotoCycleSpeed with the wheels spinning at a fixed rate.
        isGameEnding = true;
        motoSpeed = avgMotoCycleSpeed;
    }
    //******************************************************
    public void RevivePlayer()
    {
        // isReviving makes both loops return early until PlayGame clears it; autoPlay stays on
        // afterwards until ActivateManualMode or EndGame.
        motoSpeed = 0;
        isReviving=true;
        startTurns=false;
        autoPlay = true;
    }
    //******************************************************
    public void StartShieldAutoPlay()
    {
        if (debug)
            Debug.Log(TAG + " StartShieldAutoPlay: Position:");
        // autoPlay without shieldReleasing stops tilt input in FixedUpdate and pins Update's speed
        // at avgMotoCycleSpeed; PrepareForShieldRelease turns tilt input back on while autoPlay is
        // still set.
        shieldReleasing = false;
        autoPlay = true;
        motoSpeed = 0;
    }
    //******************************************************
    public void EndShieldAutoPlay()
    { 
        if (debug)
            Debug.Log(TAG + " EndShieldAutoPlay ");
    }
    //******************************************************
    public void ActivateManualMode()
    {
        autoPlay = false;
        DirectionVec = 0;
    }
    //******************************************************
    public void SetSpeed(float s)
    {
        if (debug)
            Debug.Log(TAG + "SetSpeed:" + s);
        motoSpeed = s;
    }

    private void ClampDeltaSpeed()
    {
        // Limits the tilt speed offset to the range -20 to 25; for example, a z change of 0.3
        // gives 30, which is cut to 25.
        if (deltaSpeed > 25)
        {
            deltaSpeed = 25;
        }
        if (deltaSpeed < -20)
        {
            deltaSpeed = -20;
        }
    }
    //******************************************************
    void FixedUpdate()
    {
        // Pause, not playing, game ending and reviving each end the step before any input is read.
        if (isGamePaused)
            return;
        if (!isPlaying)
            return;
        if (isGameEnding)
            return;
        if (isReviving)
            return;
        if (playerModelMgrTxf == null)
        {
            playerModelMgrTxf = transformHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr [BrapsTransformHandleMgrScript.TRANSFORM_ID_DALRORA_PLAYER_MODELS_MGR];
        }

        // Turning scales with speed: with maxMotoCycleSpeed 150, a currentSpeed of 150 gives a
        // factor of 8 and 75 gives 4.
        float speedFactor = ((8 * currentSpeed) / maxMotoCycleSpeed);

        // Tilt is read in manual mode, or during a shield release even while autoPlay is on;
        // otherwise DirectionVec, turnSpeed and deltaSpeed keep their last values. startTurns
        // latches true here and is cleared only by PlayGame and RevivePlayer.
        if (!autoPlay || shieldReleasing)
        {
            startTurns = true;
            bikeSteer = Input.acceleration.x;
            float deltaSteer = bikeSteer - initialBikeSteering;

            bikeSpeed_ACC_Z = -1.0f * Input.acceleration.z;
            deltaSpeed = (bikeSpeed_ACC_Z - initialBikeSpeed_ACC_Z) * 100;
            ClampDeltaSpeed();
            // Inside FixedUpdate, Time.deltaTime is the fixed step, so with a step of 0.02 s
            // steering closes 4% of the gap to 1.35 times the tilt offset on each step.
            DirectionVec = Mathf.Lerp(DirectionVec, deltaSteer * 1.35f, Time.deltaTime * 2.0f);
            turnSpeed = DirectionVec * speedFactor;

            if (debug)
            {
                Debug.Log(this.name + " Initial Y:" + initialBikeSpeed_ACC_Z + " bikeSpeed_ACC_Z:" + bikeSpeed_ACC_Z + " Diff is: " + ((bikeSpeed_ACC_Z - initialBikeSpeed_ACC_Z)));
            }
        }
    }
    //******************************************************
    public void LowSpeed()
    {
        if(debug)
            Debug.Log(this.name + " LowSpeed");
        lowSpeed = true;
    }
    //******************************************************
    public void NormalSpeed()
    {
        if (debug)
            Debug.Log(this.name + " NormalSpeed");
        lowSpeed = false;
        motoSpeed = avgMotoCycleSpeed;
    }
    //******************************************************
    void Update()
    {
        if (isGamePaused)
            return;
        if (!isPlaying)
            return;
        if (isReviving)
            return;
        if (playerModelMgrTxf == null)
        {
            playerModelMgrTxf = transformHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr [BrapsTransformHandleMgrScript.TRANSFORM_ID_DALRORA_PLAYER_MODELS_MGR];
        }
        if (lowSpeed)
        {
        }
        else
        {

            // Eases toward the target at deltaTime*5 per frame; for example, at 60 fps with
            // tempSpeed 100, motoSpeed 100 and deltaSpeed 25, the next value is about 102.1.
            tempSpeed = Mathf.Lerp(tempSpeed, motoSpeed + deltaSpeed, Time.deltaTime * 5.0f);
            currentSpeed = tempSpeed;

            // Only currentSpeed is floored; tempSpeed can stay below the minimum and keeps easing
            // from its own value.
            if (currentSpeed <= minMotoCycleSpeed)
            {
                currentSpeed = minMotoCycleSpeed;
            }
            if(debug)
                Debug.Log("CurrentSpeed:"+currentSpeed + " Delta Speed:"+deltaSpeed);
            if (isGameEnding)
            {
                playerCC.SimpleMove(playerRootTxf.forward.normalized * minMotoCycleSpeed);
                myDalroraPlayerModelsMgrScript.RotateWheels((avgMotoCycleSpeed*0.7f * 20.0f) * Time.deltaTime);
            }
            else
            {
                // During autoplay without a shield release, speed is pinned to avgMotoCycleSpeed
                // whatever the eased value is.
                if (autoPlay && !shieldReleasing)
                {
                    currentSpeed = avgMotoCycleSpeed;
                }
                playerCC.SimpleMove(playerRootTxf.forward.normalized * currentSpeed);
                // Wheel spin per frame is proportional to speed; for example, speed 100 at dt 0.02
                // gives 40.
                myDalroraPlayerModelsMgrScript.RotateWheels((Mathf.Abs(currentSpeed) * 20.0f) * Time.deltaTime);
            }
        }


        // When lowSpeed is set, currentSpeed is not recomputed, so the static keeps the last
        // computed speed.
        currentPlayerSpeed = currentSpeed;
        // Yaw accumulates turnSpeed degrees per frame, roll is set to -30 times turnSpeed and
        // pitch is forced to 0; for example, turnSpeed 0.5 adds 0.5° of yaw and a -15° lean.
        if (startTurns)
            playerRootTxf.eulerAngles = new Vector3(0, playerRootTxf.eulerAngles.y + turnSpeed, -turnSpeed * 30);
    }
}
