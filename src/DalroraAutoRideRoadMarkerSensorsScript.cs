/*
 * Drives the bike's automatic ride along a chain of road marker transforms while a shield is
 * active and during revive, and rolls the 3D model to match each marker's tilt. Trigger entries
 * record the marker just passed and the one before it. GetNextRoadBlockMarkerTxf follows that
 * chain across road blocks. A state machine in LateUpdate moves through the steps idle, playing,
 * reviving, shielded auto ride, wait, shield ending and end. It reads flags that the public
 * methods set, and timers that Update advances.
 */
using UnityEngine;

public class DalroraAutoRideRoadMarkerSensorsScript : MonoBehaviour {
    private const int STATE_PLAYER_IDLE = 0;
    private const int STATE_PLAYER_PLAYING = 1;
    private const int STATE_PLAYER_SHIELDED = 2;
    private const int STATE_PLAYER_SHIELD_END = 3;
    private const int STATE_PLAYER_SHIELD_ENDING = 4;
    private const int STATE_PLAYER_WAIT = 5;
    private const int STATE_PLAYER_REVIVING = 6;

    public Transform mainPlayerControllerTxf;
    public Transform motoEngineTxf;
    public Transform tranformMgrTxf;
    /// <summary>
    /// Marker passed before the current one; used first as the respawn point on revive.
    /// </summary>
    public Transform lastRoadPositionMarkTxf ;   // Road Block which is encountered previously
    public Transform cameraTxf;
    public Transform nextRoadMarkerPosition_Target;
    public Transform autoPlayStartRoadBlockMarkerTxf;

    public bool debug;
    public Transform player3DModelTxf;
    public AudioClip autoPlaySoundClip;

    /// <summary>
    /// Field is assigned in Start, but nothing else in the shown code reads it.
    /// </summary>
    CharacterController playerCC;
    Transform playerRootTxf;
    bool isPlaying = false;
    public bool autoPlay = false;
    Transform currentRoadPositionMarkTxf;
    Transform nextRoadPositionMarkTxf;
    /// <summary>
    /// Player root height captured in Start plus 0.2; used as the respawn height when
    /// ReviveRepositionPlayer(true) is called.
    /// </summary>
    float initialPlayerRootPosY;
    bool isPlayerReviving = false;
    /// <summary>
    /// Once set by GameLastSteps, LateUpdate returns at once and the state machine stops; only
    /// ResetGame clears it.
    /// </summary>
    bool isGameLastSteps = false;
    public float currentTiltZ = 0.0f;
    public float nextTiltZ = 0.0f;
    public Quaternion lastBikeRotation = Quaternion.identity;
    string TAG = string.Empty;
    /// <summary>
    /// Multiplies the lerp rate in ApplyRoadPositionMarkerTiltZ; above 1 the roll reaches the next
    /// marker's angle before the bike does.
    /// </summary>
    public float tiltSmoothFactor = 1.2f;
    /// <summary>
    /// Seconds since the last road marker trigger; drives the roll interpolation and is reset to 0
    /// in OnTriggerEnter.
    /// </summary>
    float myTime;
    private Vector3 pos2;
    private Quaternion rotation;
    private float distance;
    private Quaternion currentBikeRotation = Quaternion.identity;
    /// <summary>
    /// Slerp rate for steering; at 60 fps the root turns about 1/60*3.75 ≈ 6% of the remaining
    /// angle each frame.
    /// </summary>
    private float damping = 3.75f;
    /// <summary>
    /// Horizontal distance to the target marker below which auto ride switches to the following
    /// marker.
    /// </summary>
    public float minDistance = 18.0f;
    private float tiltSpeed = 45.0f; // 45 units per s   
    /// <summary>
    /// Defaults to 0, which is STATE_PLAYER_IDLE; ResetGame does not change it.
    /// </summary>
    private int MY_STATE ;

    public float REVIVE_TIMEOUT = 0.5f;
    float currentTime;
    bool shieldReleasing = false;
    Quaternion initPlayer3DModelTxfRot = Quaternion.identity;
    /// <summary>
    /// Model roll captured when the shield starts releasing; ActionAutoPlayEnding lerps from it
    /// back to level.
    /// </summary>
    float gCurrentTiltZ;
    float reviveStateTime = 0.0f;
    bool giveControlToPlayer = false;

    void Start() {
        TAG = this.name;

        // An inspector-enabled debug flag is kept; otherwise the global road collision trace
        // setting decides.
        if (!this.debug) {
            debug = DalroraDebugTraceMgrScript.PLAYER_ROAD_COLLISION;
        }

        playerRootTxf = tranformMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT];
        playerCC = playerRootTxf.GetComponent<CharacterController>();

        nextRoadMarkerPosition_Target = null;
        autoPlay = false;

        initialPlayerRootPosY = playerRootTxf.position.y;
        initialPlayerRootPosY += 0.2f;
        
        autoPlayStartRoadBlockMarkerTxf = null;

        initPlayer3DModelTxfRot = player3DModelTxf.localRotation;
    }

    void ResetGame() {
        if (debug) {
            Debug.Log(this.name + " ResetGame()");
        }
        this.lastRoadPositionMarkTxf = null;
        currentRoadPositionMarkTxf = null;
        this.currentBikeRotation = Quaternion.identity;
        lastBikeRotation = Quaternion.identity;
        isPlaying = false;

        nextRoadMarkerPosition_Target = null;
        autoPlayStartRoadBlockMarkerTxf = null;

        player3DModelTxf.localRotation = initPlayer3DModelTxfRot;

        isGameLastSteps = false;
        shieldReleasing = false;
        isPlayerReviving = false;
        autoPlay = false;
      
    }

    void PlayGame() {
        if (debug) {
            Debug.Log(this.name + " PlayGame()");
        }
        isPlaying = true;
        shieldReleasing = false;
    }

    void EndGame() {
        if (debug) {
            Debug.Log(this.name + " EndGame()");
        }
        this.isPlaying = false;
        autoPlay = false;
    }

    public void ReviveRepositionPlayer(bool setY) {
        if (debug) {
            Debug.Log(this.name + " ReviveRepositionPlayer()");
        }
        // Prefers the previous marker and falls back to the current one; if both are null the
        // position reads below throw.
        autoPlayStartRoadBlockMarkerTxf = ((lastRoadPositionMarkTxf == null) ? currentRoadPositionMarkTxf : lastRoadPositionMarkTxf);
        float y = initialPlayerRootPosY;
        // With setY false the current height is kept, so the repeated calls made while reviving do
        // not snap the player vertically.
        if (!setY) {
            y = playerRootTxf.position.y;
        }
        Vector3 pos = new Vector3(autoPlayStartRoadBlockMarkerTxf.position.x, y, autoPlayStartRoadBlockMarkerTxf.position.z);
        playerRootTxf.position = pos;

        if (debug) {
            Debug.Log(this.name + " ReviveRepositionPlayer: Marker Pos:" + autoPlayStartRoadBlockMarkerTxf.position + " player root pos:" + playerRootTxf.position);
        }
        // The root takes the marker's full orientation, and the model's local roll is cleared so
        // that only the root orientation applies.
        Vector3 rot = new Vector3(autoPlayStartRoadBlockMarkerTxf.eulerAngles.x, autoPlayStartRoadBlockMarkerTxf.eulerAngles.y, autoPlayStartRoadBlockMarkerTxf.eulerAngles.z);
        playerRootTxf.eulerAngles = rot;

        player3DModelTxf.localEulerAngles = Vector3.zero;

    }

    public void RevivePlayer() {
        if (debug) {
            Debug.Log(this.name + " RevivePlayer()");
        }
        player3DModelTxf.localRotation = initPlayer3DModelTxfRot;
        ReviveRepositionPlayer(true);
        isPlaying = true;
        // Seen only by the PLAYING state in LateUpdate, which switches to REVIVING and clears the
        // flag.
        isPlayerReviving = true;
        // The steering target begins one marker past the respawn point, so auto ride heads forward
        // from it.
        nextRoadMarkerPosition_Target = GetNextRoadBlockMarkerTxf(autoPlayStartRoadBlockMarkerTxf);
    }

    public void GameLastSteps() {
        if (debug) {
            Debug.Log(this.name + " GameLastSteps()");
        }
        this.isGameLastSteps = true;
        player3DModelTxf.localEulerAngles = new Vector3(0, 0, 0);
    }

    public void StartShieldAutoPlay() {
        if (debug) {
            Debug.Log(TAG + " StartShieldAutoPlay: Position:");
        }
        this.autoPlay = true;
        audio.PlayOneShot(this.autoPlaySoundClip);

        player3DModelTxf.localRotation = initPlayer3DModelTxfRot;

        if (currentRoadPositionMarkTxf == null) {
            player3DModelTxf.localEulerAngles = new Vector3(0, 0, 0);
        } else {
            Vector3 rot;
            // Marker tilt is scaled by 100 to get degrees; note that ApplyRoadPositionMarkerTiltZ
            // also negates this value.
            float tilt = currentRoadPositionMarkTxf.GetComponent<DalroraRoadMarkerInfoScript>().tilt * 100 ;

            rot = new Vector3(0, 0, tilt);
            player3DModelTxf.localEulerAngles =  rot;
        }
    }

    public void EndShieldAutoPlay() {
        if (debug) {
            Debug.Log(TAG + " EndShieldAutoPlay ");
        }
        autoPlay = false;
    }

    /// <summary>
    /// Clears the steering target, so callers must stop ActionAutoPlay first; LateUpdate sets
    /// giveControlToPlayer before calling this.
    /// </summary>
    void EndAutoPlay() {
        nextRoadMarkerPosition_Target = null;
        autoPlayStartRoadBlockMarkerTxf = null;
        player3DModelTxf.localEulerAngles = new Vector3(0, 0, 0);
        motoEngineTxf.SendMessage("ActivateManualMode");
    }

    /// <summary>
    /// Returns the marker's own successor when it has one. Otherwise it climbs two parents to the
    /// RoadBasicBlock and takes the start marker of the block linked as next, so the chain
    /// continues across blocks.
    /// </summary>
    public Transform GetNextRoadBlockMarkerTxf(Transform cRoadMarkerTxf) {
        if (debug) {
            Debug.Log(TAG + " GetNextRoadBlockMarkerTxf(): Current Road Marker=>>" + cRoadMarkerTxf);
        }

        Transform nextRoadBlockMarkerTxf = cRoadMarkerTxf.GetComponent<DalroraRoadMarkerInfoScript>().next;
        if (debug) {
            Debug.Log(TAG + " GetNextRoadBlockMarkerTxf(): Next Road Marker=>>" + nextRoadBlockMarkerTxf);
        }
        if (nextRoadBlockMarkerTxf == null) {
            Transform curRoadBlockTxf = cRoadMarkerTxf.parent.parent;
            Transform nextBlockTxf = curRoadBlockTxf.GetComponent<RoadBasicBlock>().nextRoadBlockGO.transform;
            nextRoadBlockMarkerTxf = nextBlockTxf.GetComponent<RoadBasicBlock>().startRoadPositionMarkerTxf;
        }

        if (debug)
            Debug.Log(TAG + " GetNextRoadBlockMarkerTxf(): Next Road Marker=>>" + nextRoadBlockMarkerTxf);

        if (debug) {
            Debug.Log(TAG + " Next Road block marker txf:" + nextRoadBlockMarkerTxf);
        }
        return nextRoadBlockMarkerTxf;
    }

    void ActionAutoPlay() {
        if (debug) {
            Debug.Log(TAG + " ActionAutoPlay():Target:" + nextRoadMarkerPosition_Target);
        }
        // The target is flattened to the player's height so steering turns only about the
        // vertical.
        pos2 = new Vector3(nextRoadMarkerPosition_Target.position.x, playerRootTxf.position.y, nextRoadMarkerPosition_Target.position.z);
        distance = Vector3.Distance(pos2, playerRootTxf.position);
        // The target moves on once inside minDistance, but pos2 still holds the old target for
        // this frame's steering.
        if (distance < minDistance) {
            nextRoadMarkerPosition_Target = GetNextRoadBlockMarkerTxf(nextRoadMarkerPosition_Target);
        }
        // Steering blends part of the way toward the target each frame rather than snapping to it.
        rotation = Quaternion.LookRotation(pos2 - playerRootTxf.position);
        playerRootTxf.rotation = Quaternion.Slerp(playerRootTxf.rotation, rotation, Time.deltaTime * damping);
        if (debug) {
            Debug.Log(TAG + " Target:" + nextRoadMarkerPosition_Target.tag + " distance:" + distance + " minDistance:" + this.minDistance + " Rotation:" + playerRootTxf.rotation);
        }
    }

    public void PrepareForShieldRelease() {
        shieldReleasing = true;
    }

    /// <summary>
    /// Lerps the model roll from the value captured at shield release back to level, over about
    /// 1/2.2 ≈ 0.45 s of currentTime.
    /// </summary>
    void ActionAutoPlayEnding() {
        float nextZ;
        float tempTilt;
        bool tiltFlag = false;
        if (debug) {
            Debug.Log(TAG + " ActionAutoPlayEnding");
        }
        if (!tiltFlag) {
            nextZ = 0;
            // Euler angles read back in the range 0–360, so a left roll of 350 goes to 360 rather
            // than spinning back through 180 to 0; 20 goes to 0.
            if (gCurrentTiltZ > 270) {
                nextZ = 360;
            }
            tempTilt = Mathf.Lerp(gCurrentTiltZ, nextZ, currentTime * 2.2f );
            if (debug) {
                Debug.Log(TAG + ",currentTime:" + currentTime + ",gCurrentTiltz:" + gCurrentTiltZ + ", nextTiltZ:" + nextZ + ", Temp Tilt Z:" + tempTilt);
            }
            player3DModelTxf.localEulerAngles = new Vector3(player3DModelTxf.localEulerAngles.x, player3DModelTxf.localEulerAngles.y, tempTilt);
        }
        // Once control is handed back the target is null, so steering must be skipped here.
        if (!giveControlToPlayer) {
            this.ActionAutoPlay();
        }
    }

    /// <summary>
    /// Timers advance here; LateUpdate runs after Update, so its timeouts see this frame's time.
    /// </summary>
    void Update() {
        currentTime += Time.deltaTime;
        reviveStateTime += Time.deltaTime;
    }
    
	void LateUpdate() {
        if (isGameLastSteps) {
            return;
        }
        switch (MY_STATE) {
            case STATE_PLAYER_IDLE:
            if (debug) {
                Debug.Log("STATE_PLAYER_IDLE");
            }
            if (isPlaying) {
                MY_STATE = STATE_PLAYER_PLAYING;
                motoEngineTxf.SendMessage("NormalSpeed");
                giveControlToPlayer = false;
            }
            break;
            
            case STATE_PLAYER_PLAYING:
            if (debug) {
                Debug.Log("STATE_PLAYER_PLAYING");
            }
            // Revive takes priority over stopping when both happen in the same frame.
            if (isPlayerReviving) {
                MY_STATE = STATE_PLAYER_REVIVING;
                isPlayerReviving = false;
                reviveStateTime = 0;
                motoEngineTxf.SendMessage ("LowSpeed");
                break;
            }
            if (!isPlaying) {
                motoEngineTxf.SendMessage("LowSpeed");
                MY_STATE = STATE_PLAYER_IDLE;
                break;
            }
            break;
            case STATE_PLAYER_REVIVING:
            if (debug) {
                Debug.Log(" STATE_PLAYER_REVIVING");
            }
            isPlayerReviving = false;
            // The player is pinned to the respawn marker until REVIVE_TIMEOUT passes, and any
            // forward motion is undone every frame.
            ReviveRepositionPlayer(false);
            // With the default 0.5, about half a second after the revive starts the ride moves on
            // to the shielded state.
            if (reviveStateTime > REVIVE_TIMEOUT) {
                MY_STATE = STATE_PLAYER_SHIELDED;
                cameraTxf.SendMessage("EnableFollowPlayer");
                motoEngineTxf.SendMessage("NormalSpeed");
                break;
            } else {
                if (!isPlaying) {
                    MY_STATE = STATE_PLAYER_IDLE;
                    motoEngineTxf.SendMessage("LowSpeed");

                    break;
                }
                break;
            }

            case STATE_PLAYER_SHIELDED:
            if (debug) {
                Debug.Log("STATE_PLAYER_SHIELDED");
            }
            isPlayerReviving = false;
            ActionAutoPlay();
            // Both calls write the model's roll; the tilt set here comes after the roll that
            // ActionAutoPlay leaves, so it wins.
            ApplyRoadPositionMarkerTiltZ(this.currentRoadPositionMarkTxf);
            if (!autoPlay) {
                isPlayerReviving = false;
                MY_STATE = STATE_PLAYER_SHIELD_ENDING;
                break;
            }
            // Release starts a one-second wait; the time starts at zero and the current roll is
            // kept as the start value of the lerp.
            if (shieldReleasing) {
                currentTime = 0.0f;
                gCurrentTiltZ = player3DModelTxf.localEulerAngles.z;
                MY_STATE = STATE_PLAYER_WAIT;
                giveControlToPlayer = false;
            }
            break;

            case STATE_PLAYER_WAIT:
            if (debug) {
                Debug.Log("STATE_PLAYER_WAIT");
            }
            ApplyRoadPositionMarkerTiltZ(this.currentRoadPositionMarkTxf);
            // Runs after the marker tilt, so the level-out roll overwrites it in this state.
            ActionAutoPlayEnding();
            if (this.currentTime > 1.0f) {
                MY_STATE = STATE_PLAYER_SHIELD_ENDING;
                // Set before EndAutoPlay nulls the target, so that ActionAutoPlayEnding in
                // SHIELD_ENDING skips steering.
                giveControlToPlayer = true;
                EndAutoPlay();
                isPlayerReviving = false;
            }
            break;

            case STATE_PLAYER_SHIELD_ENDING:
            if (debug) {
                Debug.Log(this.name + " STATE_PLAYER_SHIELD_ENDING");
            }
            if (debug) {
                Debug.Log(this.name + "autoPlay:" + autoPlay);
            }
            ActionAutoPlayEnding();
            // Waits here until EndShieldAutoPlay or EndGame clears autoPlay.
            if (!autoPlay) {
                MY_STATE = STATE_PLAYER_SHIELD_END;
                giveControlToPlayer = false;
                break;
            }
            break;

            case STATE_PLAYER_SHIELD_END:
            if (debug) {
                Debug.Log("STATE_PLAYER_SHIELD_END");
            }
            this.playerRootTxf.SendMessage("NotifyEnablePlayerCollision");
            // If isPlaying is still true, IDLE moves back to PLAYING on the next frame.
            MY_STATE = STATE_PLAYER_IDLE;
            break;	
		}

	}

    public void ApplyRoadPositionMarkerTiltZ(Transform roadPositionMarkerTxf ) {
        if (debug)
            Debug.Log(this.name + " ApplyRoadPositionMarkerTiltZ():roadPositionMarkerTxf=>" + roadPositionMarkerTxf);
        if (roadPositionMarkerTxf == null)
            return;

        Transform nextRoadMarkerTxf = GetNextRoadBlockMarkerTxf(roadPositionMarkerTxf);

        myTime += Time.deltaTime;

        // Marker tilt × 100 gives degrees, negated; for example a tilt of 0.15 becomes −15.
        float currentRollAngle = roadPositionMarkerTxf.GetComponent<DalroraRoadMarkerInfoScript>().tilt*100*-1;
        float nextRollAngle = 0; // Default: Flat
        float markerDistance = 30.0f; 
        if (nextRoadMarkerTxf != null) {
            nextRollAngle = nextRoadMarkerTxf.GetComponent<DalroraRoadMarkerInfoScript>().tilt * 100 * -1;
            markerDistance = Vector3.Distance(nextRoadMarkerTxf.position, roadPositionMarkerTxf.position);
        }

        // For markers 45 apart at tiltSpeed 45, the travel time is 1 s, so the rate is 1 per
        // second; with factor 1.2 the roll reaches the next angle after about 0.83 s and Lerp
        // clamps it there.
        float markerTravelTime = markerDistance / this.tiltSpeed;
        float tiltAnimationSpeed = 1.0f / markerTravelTime;
        float tempTilt = Mathf.Lerp(currentRollAngle, nextRollAngle, myTime * tiltAnimationSpeed * this.tiltSmoothFactor );
        player3DModelTxf.localEulerAngles = new Vector3(player3DModelTxf.localEulerAngles.x, player3DModelTxf.localEulerAngles.y, tempTilt);
    }

    void OnTriggerEnter(Collider other) {
        if (!isPlaying) {
            return;
        }
        if (this.debug)
            Debug.Log("Player - OnTriggerEnter: Triggerto " + other.transform.tag);

        if (other.tag == "road_position_mark") {
            // Every marker trigger restarts the roll interpolation from the new current marker.
            myTime = 0.0f;
            if (debug) {
                Debug.Log("Collision Detectror: PRE: currentRoadPositionMarkTxf:" + currentRoadPositionMarkTxf + " lastRoadPositionMarkTxf:" + lastRoadPositionMarkTxf );
                if (currentRoadPositionMarkTxf != null && debug) {
                    Debug.Log("CurrentRoad:" + currentRoadPositionMarkTxf.GetComponent<DalroraRoadMarkerInfoScript>().GetMyRoadBlockTxf());
                }
                if (debug && lastRoadPositionMarkTxf != null) {
                    Debug.Log("Last Road Block Name:" + lastRoadPositionMarkTxf.GetComponent<DalroraRoadMarkerInfoScript>().GetMyRoadBlockTxf());
                }
            }
            if (currentRoadPositionMarkTxf != null) {
                if (currentRoadPositionMarkTxf == other.transform ) {
                    if (debug) {
                        Debug.Log("CurrentRoadPositionMarkTxf is same as other.transform");
                    }
                } else {
                    // Entering the marker just left again is ignored, so last and current are not
                    // swapped back.
                    if (lastRoadPositionMarkTxf != other.transform) {
                        lastRoadPositionMarkTxf = currentRoadPositionMarkTxf;
                        currentRoadPositionMarkTxf = other.transform;
                        lastBikeRotation = currentBikeRotation;
                    }
                }
            } else if (currentRoadPositionMarkTxf == null) {
                currentRoadPositionMarkTxf = other.transform;
                lastRoadPositionMarkTxf = null;
            }
            // Runs for every marker trigger, including repeats, so lastBikeRotation gets the root
            // rotation from the last time a marker was entered.
            currentBikeRotation = this.transform.root.rotation;
        }
    } // End of OnTriggerEnter
}
