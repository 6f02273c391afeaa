/*
 * Runs the player's race lifecycle as a frame-by-frame state machine and sends game events to a
 * list of listener transforms. The public Trigger methods set flags or call helpers. Update reads
 * those flags in the current PLAYER_ROOT_STATE and moves between init, reset, wait, playing,
 * shielded auto-play, finished and end. Each lifecycle event is broadcast with SendMessage to
 * every non-null entry of notificationClients. Collisions are switched globally with
 * Physics.IgnoreLayerCollision on the layer pairs 8/12 and 12/13. After a shield or revive, player
 * collisions come back only after short timed delays.
 */
using UnityEngine;

/* 
 * Class: BrapsThirdPersonRaceControllerRootScript
 * 
 * 
 * This is the root controller that coordinates all other controller scripts 
 * that are attached as children
 * 
 * Application:
 *  Races
 *  
 * Requires:
 *  Attach this script to the Player (Drop Bike Player model that has the 
 *  BrapsThirdPersonMotorScript) and the player must be child of this controller.
 *  
 *  When the game is over, the EndGame() events are sent to all notification clients
 * 
 * Notes:
 *  Mainly handle Collisions, game events & notifications initiated when the
 *  main controller detects collision
 */
public class BrapsThirdPersonRaceControllerRootScript : MonoBehaviour {
    /// <summary>
    /// These are the values held by PLAYER_ROOT_STATE, and Update branches on them each frame. A
    /// fresh component starts in INIT (0) unless the inspector sets another value. State 7 is
    /// entered only from PLAYING and always passes to END on the next frame.
    /// </summary>
    public const int PLAYER_ROOT_STATE_INIT = 0;
    public const int PLAYER_ROOT_STATE_RESET = 1;
    public const int PLAYER_ROOT_STATE_PLAYING = 2;
    public const int PLAYER_ROOT_STATE_END = 3;
    public const int PLAYER_ROOT_STATE_SHIELDED = 4;
    public const int PLAYER_ROOT_STATE_WAIT = 5;
    public const int PLAYER_ROOT_STATE_WAIT_PLAY = 6;
    public const int PLAYER_ROOT_STATE_GAME_FINISHED = 7;
    
    public Transform roadGeneratorTxf;
    public Transform mainControllerTxf;
    public Transform collisonDetectorTxf;
    public Transform animationControllerTxf;
    public Transform dalroraPlayerModelMgrTxf;
    public Transform dalroraPlayerTerrainSensorTxf;
    public Transform shieldDisplayerTxf;
    public Transform levelMgrTxf;
    public Transform artifactMgrTxf;
    public Transform motorEngineTxf;
    public bool debug         = false;
    public UILabel scoreUIlabel;
    int scoreVal              = 0;
    /// <summary>
    /// Holds the current state, one of the PLAYER_ROOT_STATE_ constants. Because it is public, it
    /// shows in the inspector and other scripts can read or overwrite it.
    /// </summary>
    public int PLAYER_ROOT_STATE;

    /// <summary>
    /// Every Notify method broadcasts to these listeners. Null slots are skipped, and an empty
    /// array means events reach no one.
    /// </summary>
    public Transform[] notificationClients;
    /// <summary>
    /// The Trigger and reset methods write these flags, and the state machine in Update reads them.
    /// Several are cleared where they are consumed, so the same event is not handled twice.
    /// </summary>
    bool isGameFailed         = false;
    bool isGameReset          = false;
    bool isPlaying            = false;
    bool isRevivePlayer       = false;
    bool isGameFinished       = false;
    bool isGamePlayAfterReset = false;
    bool isBikerHitObstacles  = false;
    bool isGameExit           = false;
    
    /// <summary>
    /// ResetPlayerPos restores this pose. Start captures it, and WelcomeToGame captures it again.
    /// </summary>
    Vector3 initialPlayerPosition;
    Quaternion initialPlayerRotation;
    /// <summary>
    /// Being static, one value is shared by every instance, and other scripts can read it without a
    /// reference. It is true from a revive until the shield ends, last steps begin or the game
    /// resets.
    /// </summary>
    public static bool isPlayerReviving = false;
    /// <summary>
    /// The straight-road triggers set and clear this. The shield can only time out, and only sends
    /// its release warning, while this is true.
    /// </summary>
    bool playerOnStraightRoad = false;
    /// <summary>
    /// Once this is true, TriggerGameOver is ignored, and a running shield ends on the next
    /// SHIELDED frame.
    /// </summary>
    bool isGameInLastSteps    = false;
    Transform lastRoadPositionMarkTxf;
    /// <summary>
    /// Holds the blocker side from the last front collision until PLAYING passes it on. The value
    /// "none" means no hit is pending.
    /// </summary>
    string CollisionSide      = "none";
    /// <summary>
    /// Seconds of shielded auto-play before release is allowed. The release warning goes out at 60%
    /// of this value.
    /// </summary>
    public float SHIELD_TIMEOUT = 4.0f;
    /// <summary>
    /// Counts up to 0.25 s in WAIT_PLAY, then counts the shield in SHIELDED. It is zeroed on entry
    /// to WAIT_PLAY, on entry to SHIELDED and when the shield is released.
    /// </summary>
    float shieldTime          = 0.0f;
    float cTime               = 0.0f;
    /// <summary>
    /// Time spent in WAIT, zeroed each time WAIT is entered.
    /// </summary>
    float waitResetTime       = 0.0f;
    /// <summary>
    /// Advances every frame and is zeroed when the shield ends. The delayed collision enable in
    /// PLAYING therefore waits 0.25 s from that moment.
    /// </summary>
    float enablePlayerColliderTime = 0.0f;
    /// <summary>
    /// Ensures the shield release warning is sent at most once per shield.
    /// </summary>
    bool sendShieldAboutToRelease = false;
    /// <summary>
    /// Asks PLAYING to turn layers 8/12 back on once shieldDisplayTime passes 0.25 s.
    /// EnablePlayerCollisions sets it.
    /// </summary>
    bool enablePlayerCollision = false;
    /// <summary>
    /// Advances every frame. EnablePlayerCollisions zeroes it to start the 0.25 s delay checked in
    /// PLAYING.
    /// </summary>
    float shieldDisplayTime    = 0.0f;
    /// <summary>
    /// When true, ending auto-play leaves both layer pairs off. Only DisablePlayerCollisions sets
    /// it.
    /// </summary>
    bool  isPlayerShielded    = false;
    /// <summary>
    /// Set when an artifact shield times out. The last branch of PLAYING consumes it to bring
    /// collisions back.
    /// </summary>
    bool  isArtifactShieldEnd = false;
    /// <summary>
    /// Asks PLAYING to turn layers 8/12 back on once enablePlayerColliderTime passes 0.25 s. It is
    /// set when auto-play ends with the player not shielded.
    /// </summary>
    bool isDelayedPlayerCollisionEnable = false;

    //Initialize
    void Start () {
        initialPlayerPosition = this.transform.position;
        initialPlayerRotation = this.transform.rotation;
        // A debug value of true set in the inspector is kept. A value of false falls back to the
        // global player trace flag.
        if (debug == false) 
            debug = DalroraDebugTraceMgrScript.PLAYER_TRACE;
    }    

    void OnEnable() {

    }
    /**
     * PauseGame
     * 
     * Method that pauses the motor engine
     * 
     */        
    public void PauseGame() {
        // No SendMessageOptions is given, so Unity logs an error if the motor object has no
        // PauseGame receiver.
        motorEngineTxf.SendMessage("PauseGame");
    }    
    
    /**
     * ResumeGame
     * 
     * Method that resumes the motor engine
     * 
     */        
    public void ResumeGame() {
        // As with PauseGame, a ResumeGame receiver is required on the motor object.
        motorEngineTxf.SendMessage("ResumeGame");
    }        
    
    public void PausePlayer() {
    }

    public void ResumePlayer() {
    }

    public Transform GetLastRoadPositionMarkerTxf() {
        // Reads the marker from the collision detector component, not from this class's own field.
        // It throws if that object has no such component, because the GetComponent result is used
        // directly.
        return collisonDetectorTxf.GetComponent<BrapsPlayerCollisionDetectorScript>().lastRoadPositionMarkTxf;
    }

    /**
     * GetRemainingShieldTimePercentage
     * 
     * Method that gets the elapsed shield time as a percentage of the shield timeout.
     * 
     * @return: percentage w.r.t SHIELD_TIMEOUT
     */
    public float GetRemainingShieldTimePercentage() {
        // Returns the elapsed shield time as a percentage. For example, SHIELD_TIMEOUT 4 and
        // shieldTime 1 give 25. The result can pass 100 while SHIELDED waits for a straight road,
        // and a SHIELD_TIMEOUT of 0 makes the float division give infinity or NaN.
        return (shieldTime/SHIELD_TIMEOUT) * 100;
    }


    /**
     * ResetPlayerPos
     * 
     * Method that resets the player to the initial position and rotation,
     * resets the animations and enables the player collisions again
     */    
    public void ResetPlayerPos() {
        if (debug == true) print ("ResetPlayerPos");

        // The animation controller is reset before the pose changes. It must have a ResetGame
        // receiver, because no option is passed.
        animationControllerTxf.SendMessage("ResetGame");
        this.transform.position = initialPlayerPosition; 
        this.transform.rotation = initialPlayerRotation;
        // Kinematic with gravity off means the physics engine does not move the body after it is
        // placed.
        this.transform.rigidbody.isKinematic = true;
        this.transform.rigidbody.useGravity = false;
        
        CollisionSide = "none";
        // SimpleMove takes a speed and applies gravity itself. Here it moves the controller by a
        // near-zero forward step from the restored pose.
        this.transform.GetComponent<CharacterController>().SimpleMove(this.transform.forward * 0.001f);
        sendShieldAboutToRelease = false;
        // Turns both layer pairs back on, undoing any shield or revive that switched them off.
        EnablePlayerCollision(true);
        EnableRbSensorCollision(true);
    }

    /// <summary>
    /// Only prints; it does not call NotifyControllersEntryGame.
    /// </summary>
    public void EntryGame() {
        if (debug == true) 
            print ("PlayerRoot: EntryGame");
    }

    public void WelcomeToGame() {
        if (debug == true) 
            print ("PlayerRoot: WelcomeToGame()");
        // Captures the pose again, so later resets return here instead of to the pose recorded in
        // Start.
        initialPlayerPosition = this.transform.position;
        initialPlayerRotation = this.transform.rotation;
        
        EnablePlayerCollision(true);
        EnableRbSensorCollision(true);
        NotifyControllersWelcomeToGame();
    }


    /**
     * ResetGame
     * 
     * Method that resets the player and notifies all controllers when the race resets
     * or the player level changes.
     */    
    public void ResetGame() {
        if (debug == true)
            print ("BrapsThirdPersonRaceControllerRootScript: ResetGame()");
        // The pose is reset first, then listeners are told, then the flags are cleared.
        // isPlayerReviving is cleared last, so listeners reading it during NotifyResetGame still
        // see its old value.
        ResetPlayerPos();   
        NotifyResetGame();

        isArtifactShieldEnd = false;
        isGameExit = false;
        // isGameReset lets INIT move on to RESET. END also reads it and returns to INIT.
        isGameReset = true;
        isPlaying = false;
        isGameFinished = false;
        isRevivePlayer = false;
        isGameFinished = false;
        isGameInLastSteps = false;
        isDelayedPlayerCollisionEnable = false;
        enablePlayerCollision = false;
        playerOnStraightRoad = false;

        this.transform.GetComponent<CharacterController>().SimpleMove(this.transform.forward * 0.001f);
        this.transform.rigidbody.isKinematic = true;
        isPlayerShielded = false;
        EnablePlayerCollision(true);
        EnableRbSensorCollision(true);
        isPlayerReviving = false;
    }

    void PlayGame() {
        // isPlaying is what lets INIT and RESET move into PLAYING on their next frame.
        isPlaying = true;
        this.transform.LookAt(null);
        dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().PlayGame();
        NotifyControllersPlayGame();
    }
    // Public methods
    public void TriggerRevivePlayer() {
        isDelayedPlayerCollisionEnable = false;
        // Clearing this means an earlier artifact timeout is not acted on when PLAYING resumes
        // after the revive.
        isArtifactShieldEnd = false;
        isPlayerReviving = true;
        RevivePlayer();
    }

    public void TriggerResetPlayerPos() {
        if (debug == true) print (this.name + " TriggerResetPlayerPos()");
        ResetPlayerPos();
    }
    /**
     * Starts the game
     */    
    public void TriggerGamePlay() {
        if (debug == true) print (this.name + " TriggerGamePlay()");
        PlayGame();
    }

    // A bike toggle of the shop sends its bike id (its tag)
    public void TriggerChangeBikeModel(string bikeId) {
        dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().ChangeBikeModel(bikeId);
    }

    public void TriggerScoreMenuDisplayed() {
        if (debug == true) print (this.name + " TriggerScoreMenuDisplayed()");
        NotifyControllersScoreMenuDisplayed();
    }

    public void TriggerGamePlayAfterReset() {
        if (debug == true) print (this.name + " TriggerGamePlayAfterReset()");
        // Only raises a flag. INIT, RESET or END picks it up, runs a full reset and goes through
        // WAIT, which starts play after 0.3 s. In any other state the flag waits.
        isGamePlayAfterReset = true;        
    }
    
    public void TriggerNotifyStraightRoadStarts() {
        if (debug == true) 
            print (this.name + "NotifyStraightRoadStarts");

        artifactMgrTxf.SendMessage("NotifyStraightRoadStarts",SendMessageOptions.DontRequireReceiver);
        playerOnStraightRoad = true;
    }

    public void TriggerNotifyStraightRoadEnds() {
        if (debug == true) 
            print (this.name + "NotifyStraightRoadEnds");

        artifactMgrTxf.SendMessage("NotifyStraightRoadEnds",SendMessageOptions.DontRequireReceiver);
        playerOnStraightRoad = false;
    }



    /**
     * Bike Collision detection w.r.t the front of the Bike
     *
     * @param side: side of the blocker that was hit
     */
    void BikeFrontCollision (string side) {
        // Prints whatever the debug setting. The model manager gets this hit now, and again when
        // PLAYING consumes isBikerHitObstacles, which also clears CollisionSide.
        print (this.transform.name + " Player collided with Front side blocker side:" + side);
        isBikerHitObstacles = true;
        CollisionSide = side;
        dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().FrontCollision(side);
        mainControllerTxf.GetComponent<BrapsThirdPersonMainControllerScript>().FrontCollision(side);

    }

    public void TriggerFinishGame() {
        if (debug == true) 
            print (this.name + " TriggerFinishGame()");

        // Records the next level number: a currentLevel of 2 marks level 3 complete. PLAYING later
        // turns isGameFinished into the FinishGame broadcast.
        int requestedLevelCompleted = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel+1;

        DalroraGameSettingScript.SetLevelComplete(true, requestedLevelCompleted);
        isGameFinished = true;
    }    
    /**
     * Function that notifies the controllers that the exit gate has been placed
     */    
    public void TriggerGameExitGate() {
        if (debug == true) 
            print (this.name + " TriggerGameExitGate()");

        // ResetGame clears isGameExit again.
        isGameExit = true;
        NotifyControllersGamePlaceExitGate();
    }

    public void TriggerGameExit() {
        if (debug == true) 
            print (this.name + " TriggerGameExit()");
        // Broadcasts GameExit at once, without changing any state or flag.
        NotifyControllersGameExit();
    }
        
    /**
     * Function that notifies the controller that game should end
     */    
    public void TriggerGameOver() {
        if (debug == true) 
            print (this.name + " TriggerGameOver()");

        
        // Once last steps have begun, the call returns here and no failure is recorded.
        if (isGameInLastSteps == true) {
            print (this.name + " Not colliding as isGameInLastSteps:" + isGameInLastSteps);
            return;
        }
        // Update handles isGameFailed in PLAYING or SHIELDED by broadcasting EndGame and moving to
        // END. In PLAYING, an earlier branch of the else-if chain that fires in the same frame
        // delays this by one frame.
        isGameFailed = true;
        // Turns the 12/13 pair back on at once and sets enablePlayerCollision, which only PLAYING
        // acts on, after 0.25 s.
        EnablePlayerCollisions();
                

        int requestedLevelCompleted = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel+1;
        // Records a failure against currentLevel + 1, the same level number TriggerFinishGame
        // uses.
        DalroraGameSettingScript.SetLevelComplete(false, requestedLevelCompleted);

    }
    
    /**
     * Function that notifies the controller that laststeps of game has started
     */    
    public void TriggerGameLastSteps() {
        if (debug == true) print (this.name + " TriggerGameLastSteps()");
        // Blocks TriggerGameOver. If the state is SHIELDED, the shield ends on the next frame
        // whatever the road or time.
        isGameInLastSteps = true;
        NotifyControllersGamelastSteps();
        isPlayerReviving = false;
    }    

    public void TriggerGameReset() {
        if (debug == true) print (this.tag + " TriggerGameReset()...");
        ResetGame();
    }
        
    public void TriggerShieldPrepareForRelease() {
        // Prints without checking debug.
        print(this.name + " TriggerShieldPrepareForRelease");
        NotifyControllersPrepareForShieldRelease();
    }
    /**
     * RevivePlayer - Revives the player, disables the player collisions and
     * notifies the controllers to start the shielded auto play
     */    
    public void RevivePlayer() {
        if (debug == true) 
            print ("Player Root: RevivePlayer");
        
        
        // isRevivePlayer moves END to WAIT_PLAY. In other states it stays set until END reads it,
        // the shield ends or a reset clears it.
        isRevivePlayer = true;
        isDelayedPlayerCollisionEnable = false;
        enablePlayerCollision = false;
        isPlayerShielded = false;
        this.transform.rigidbody.isKinematic = true;
        NotifyControllersRevivePlayer();
        isPlayerReviving = true;
        // Turns both layer pairs off, then broadcasts StartShieldAutoPlay.
        NotifyControllerAutoShieldPlayGame(null);
    }

    /// <summary>
    /// Turns off both pairs and marks the player shielded. NotifyControllerAutoShieldEndGame then
    /// leaves them off.
    /// </summary>
    void DisablePlayerCollisions() {
        EnablePlayerCollision(false);
        EnableRbSensorCollision(false);
        isPlayerShielded = true;
    }

    /// <summary>
    /// The sensor pair comes back now. The 8/12 pair waits until PLAYING sees shieldDisplayTime,
    /// zeroed here, pass 0.25 s.
    /// </summary>
    void EnablePlayerCollisions() {
        shieldDisplayTime = 0.0f;
        isPlayerShielded = false;
        enablePlayerCollision  = true;
        EnableRbSensorCollision(true);
    }

    /// <summary>
    /// Only flags the event. PLAYING's last branch acts on it on a frame where no other branch
    /// fires. Being private, it can be reached from this class or by name through Unity's
    /// SendMessage.
    /// </summary>
    void ArtifactShieldTimeoutEnablePlayerCollisions() {
        isArtifactShieldEnd = true;
    }

	void Update () {
        // These timers run in every state. The two collision timers are zeroed where their delay
        // starts, so the 0.25 s checks in PLAYING measure from that point.
        cTime += Time.deltaTime;
        enablePlayerColliderTime += Time.deltaTime;
        shieldDisplayTime += Time.deltaTime;
        // Only one case runs per frame. Within a case, several ifs can fire in sequence, so a
        // later one can overwrite the state set by an earlier one.
        switch(PLAYER_ROOT_STATE) {
        case PLAYER_ROOT_STATE_INIT:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_INIT");
                // For example, after ResetGame in INIT this moves to RESET in the same frame. A
                // later TriggerGamePlay sets isPlaying, and RESET then moves to PLAYING.
                if (isGameReset == true) {
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_RESET;
                    ResetPlayerPos();                    
                    isPlaying = false;
                    isGameReset = false;
                    cTime = 0.0f;
                    
                }

                if (isPlaying == true) {
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_PLAYING;                    
                    isGameFailed = false;
                    isGameReset = false;
                }
                // Checked last, so a play-after-reset request overrides the other two transitions
                // in the same frame. ResetGame sets isGameReset again, which WAIT does not read.
                if (isGamePlayAfterReset == true) {
                    ResetGame();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_WAIT;
                    waitResetTime = 0.0f;
                }
            break;            
        case PLAYER_ROOT_STATE_RESET:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_RESET");

                // RESET clears any failure reported before play began.
                isGameFailed = false;

                if (isPlaying == true) {
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_PLAYING;                    
                    isGameFailed = false;
                    isGameReset = false;
                }

                if (isGamePlayAfterReset == true) {
                    ResetPlayerPos();
                    dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().SetDirectPlayAfterReset();
                    ResetGame();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_WAIT;
                    waitResetTime = 0.0f;
                }
            break;
        case PLAYER_ROOT_STATE_PLAYING:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_PLAYING");

                // This else-if chain handles one event per frame, in this order: collision
                // enables, finish, failure, front hit, artifact timeout. If shieldDisplayTime was
                // zeroed at time t, the first branch fires on the first frame after t + 0.25 s.
                if (enablePlayerCollision == true && shieldDisplayTime > 0.25f) {
                    enablePlayerCollision = false;
                    EnablePlayerCollision(true);
                }
                else if (isDelayedPlayerCollisionEnable == true && enablePlayerColliderTime > 0.25f) {
                    isDelayedPlayerCollisionEnable = false;
                    EnablePlayerCollision(true);
                }
                else if (isGameFinished == true) {
                    isGameFinished = false;
                    NotifyControllersFinishGame();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_GAME_FINISHED;

                } else if (isGameFailed == true) {
                    isPlaying = false;
                    isGameFailed = false;
                    NotifyControllersGameOver();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_END;
                } else if(isBikerHitObstacles == true) {
                    isBikerHitObstacles = false;
                    dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().FrontCollision(CollisionSide);
                    CollisionSide = "none";
                }
                else {
                    // Set by the artifact shield timeout; cleared here so the collisions come
                    // back once.
                    if (isArtifactShieldEnd == true) {
                        isArtifactShieldEnd = false;
                        EnablePlayerCollisions();
                    }
                }
        break;
        case PLAYER_ROOT_STATE_WAIT_PLAY:
                // Uses shieldTime as a 0.25 s pause before the shield starts. It is zeroed again
                // before SHIELDED starts timing the shield.
                shieldTime += Time.deltaTime;
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_WAIT_PLAY");
                if (shieldTime > 0.25f) {
                    shieldTime = 0.0f;
                    sendShieldAboutToRelease = false;
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_SHIELDED;
                    // SendMessage reaches TriggerGamePlay on every component of this GameObject.
                    // Play therefore starts while the state is already SHIELDED.
                    this.transform.SendMessage("TriggerGamePlay");
                }
        break;
        case PLAYER_ROOT_STATE_SHIELDED:
                if(debug == true) 
                    print ("PLAYER_ROOT_STATE_SHIELDED: Shield TIme:" + shieldTime + " TO:" + SHIELD_TIMEOUT );
                shieldTime += Time.deltaTime;
                // A failure reported during the shield still ends the game.
                if (isGameFailed == true) {
                    isPlaying = false;
                    isGameFailed = false;
                    NotifyControllersGameOver();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_END;
                    
                } else {
                    // With SHIELD_TIMEOUT 4 on a straight road, the warning goes out at 2.4 s and
                    // the release at 4 s. Off a straight road both wait, and shieldTime keeps
                    // growing until the road is straight.
                    if (playerOnStraightRoad && sendShieldAboutToRelease == false && shieldTime > SHIELD_TIMEOUT*0.6F) {
                        sendShieldAboutToRelease = true;
                        TriggerShieldPrepareForRelease();
                    }
                    // Last steps end the shield at once, whatever the road.
                    if (isGameInLastSteps == true || (shieldTime > SHIELD_TIMEOUT && playerOnStraightRoad)) {
                        shieldTime = 0.0f;                    
                        isGameInLastSteps = false;
                        isPlayerReviving = false;
                        NotifyControllerAutoShieldEndGame();
                        PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_PLAYING;
                        isRevivePlayer = false;    
                        // Zeroing here starts the 0.25 s delay before PLAYING turns layers 8/12
                        // back on, as requested by NotifyControllerAutoShieldEndGame.
                        enablePlayerColliderTime = 0.0f;
                    }
                }
            break;
        case PLAYER_ROOT_STATE_END:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_END");
                // All three ifs are checked, so a reset or play-after-reset request in the same
                // frame overrides the revive's move to WAIT_PLAY.
                if (isRevivePlayer == true) {
                    shieldTime = 0.0f;
                    isRevivePlayer = false;
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_WAIT_PLAY;
                }
                // isGameReset is not cleared here. INIT sees it on the next frame and moves on to
                // RESET.
                if (isGameReset == true) {
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_INIT;
                    ResetPlayerPos();                    
                }
                if (isGamePlayAfterReset == true) {
                    ResetPlayerPos();
                    dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().SetDirectPlayAfterReset();
                    ResetGame();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_WAIT;
                    waitResetTime = 0.0f;
                }
        break;
        case PLAYER_ROOT_STATE_WAIT:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_WAIT");
                // WAIT puts the player back at the start pose every frame for 0.3 s. It then
                // starts play and passes through RESET, which sees isPlaying and enters PLAYING on
                // the next frame.
                waitResetTime += Time.deltaTime;
                isGameFailed = false;
                ResetPlayerPos();
                
                if (waitResetTime > 0.3f) {
                    TriggerGamePlay();
                    PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_RESET;
                    isGamePlayAfterReset = false;
                }
            break;
        case PLAYER_ROOT_STATE_GAME_FINISHED:
                if (debug == true) 
                    print ("PLAYER_ROOT_STATE_GAME_FINISHED");              
                // FinishGame was already broadcast on the way in, so this state only hands over to
                // END.
                PLAYER_ROOT_STATE = PLAYER_ROOT_STATE_END;
            break;
        }
	}//Update


    
    /**
     * NotifyEnablePlayerCollision
     * 
     * Method that will be called from child object when the player 
     * rb sensor exits from wheel collision. 
     */    
    void NotifyEnablePlayerCollision() {
        if (debug == true) 
            print (this.name + " NotifyEnablePlayerCollision()");
        // Turns both pairs on at once, without the 0.25 s delays used elsewhere.
        EnablePlayerCollision(true);
        EnableRbSensorCollision(true);
    }

    void EnablePlayerCollision(bool enable) {
        // Layers 8 and 12 stop colliding when enable is false. This is a global physics setting,
        // so it affects every object on those layers, not only this player.
        Physics.IgnoreLayerCollision(8,12,!enable);
    }

    void EnableRbSensorCollision(bool enable) {
        if (debug == true) print (this.name + " EnableRbSensorCollision:" + enable);
        // Uses the same pattern for layers 12 and 13.
        Physics.IgnoreLayerCollision(12,13,!enable);
    }
    
    void NotifyControllersGameExit() {
        // Each Notify method uses this loop: it skips null entries and sends with
        // DontRequireReceiver, so clients without that method are passed over silently.
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending Exit() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("GameExit", SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }    

    void NotifyControllersGamePlaceExitGate() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending GamePlaceExitGate() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("GamePlaceExitGate",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }

    void NotifyControllersGamelastSteps() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending GameLastSteps() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("GameLastSteps",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//Utility

    void NotifyControllersPrepareForShieldRelease() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending PrepareForShieldRelease() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("PrepareForShieldRelease",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//Utility

    void NotifyControllersFinishGame() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending FinishGame() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("FinishGame",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//Utility

    void NotifyControllersWelcomeToGame() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending WelcomeToGame() Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("WelcomeToGame",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }
    void NotifyControllersEntryGame() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending EntryGame() Signal to:" + notificationClient.transform.name);
                // No SendMessageOptions is given, so Unity's default RequireReceiver logs an error
                // for any client without EntryGame.
                notificationClient.gameObject.SendMessage("EntryGame");
            }//if
        }//foreach
    }//Utility

    void NotifyControllerAutoShieldPlayGame(Transform lastRoadPositionMarkTxf) {
        // Collisions go off before the broadcast, so listeners that start auto-play run with both
        // pairs already disabled.
        EnablePlayerCollision(false);
        EnableRbSensorCollision(false);
        isDelayedPlayerCollisionEnable = false;
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending StartShieldAutoPlay Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("StartShieldAutoPlay",SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//Utility

    void NotifyControllerAutoShieldEndGame() {
        // If DisablePlayerCollisions marked the player shielded, both pairs stay off. Otherwise
        // the sensor pair returns now and the 8/12 pair after the PLAYING delay.
        if (isPlayerShielded == false) {
            EnableRbSensorCollision(true);
            isDelayedPlayerCollisionEnable = true;
        }
        
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending EndShieldAutoPlay Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("EndShieldAutoPlay",null,SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
        isRevivePlayer = false;
    }

    void NotifyResetGame() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending Reset Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("ResetGame", null, SendMessageOptions.DontRequireReceiver);
            }//if            
        }//foreach
    }//NotifyResetGame

    void NotifyControllersRevivePlayer() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending RevivePlayer Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("RevivePlayer", null, SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//NotifyControllersRevivePlayer


    void NotifyControllersGameOver() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending EndGame Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("EndGame",null, SendMessageOptions.DontRequireReceiver);
            }//if
        }//foreach
    }//NotifyControllersGameOver    

    void NotifyControllersPlayGame() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending PlayGame Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("PlayGame", null, SendMessageOptions.DontRequireReceiver);
            }    
        }//foreach
    }

    void NotifyControllersScoreMenuDisplayed() {
        foreach(Transform notificationClient in notificationClients) {
            if (notificationClient != null) {
                if (debug == true) 
                    print ("Sending ScoreMenuDisplayed Signal to:" + notificationClient.transform.name);
                notificationClient.gameObject.SendMessage("ScoreMenuDisplayed", null, SendMessageOptions.DontRequireReceiver);
            }    
        }//foreach
    }

};//CLASS
