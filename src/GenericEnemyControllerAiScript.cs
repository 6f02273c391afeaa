/*
 * Drives one enemy character as an integer state machine run from Update. It walks waypoint layers
 * supplied by the waypoint controller and can switch to following the player when the player is
 * visible or near, or when it is asked to join an attack. From there it cycles between a ready
 * phase and an attack phase that fires once per cycle. Damage from Hit is applied through the hit
 * state, and at zero health the enemy passes through the die states and destroys its root object.
 * Movement is steered by messages to the root and to MoveControllerTxf and by moving the MineBotAI
 * target. Waypoint and aim set-up waits for the first Update that finds the game not over.
 */
using UnityEngine;

public class GenericEnemyControllerAiScript : MonoBehaviour {
    public enum WEAPON {
        MACHINE_GUN,
        MISSILE,
        ENERGY
    }
    /// <summary>
    /// Base walking speed; the walk state sets zSpeed to it, and a stuck enemy uses half of it
    /// reversed, -1.25.
    /// </summary>
    const float ENEMY_WALK_SPEED = 2.5f;
    const float ENEMY_FULL_WALK_SPEED_DISTANCE = 10.0f; //The distance after which, enemy move at full speed.
    /// <summary>
    /// Used both as a distance, in the melee approach speeds, and as a limit in seconds on
    /// following an unseen player.
    /// </summary>
    const float ENEMY_MIN_DISTANCE = 1.5f;
    /// <summary>
    /// State codes held in ENEMY_STATE; Update's switch handles only walk, attack, die, died, won,
    /// follow-player, died-adjust-pos, hit and attack-ready.
    /// </summary>
    const int ENEMY_STATE_WALK = 0;
    const int ENEMY_STATE_ATTACK = 1;
    const int ENEMY_STATE_DIE = 2;
    const int ENEMY_STATE_DIED = 3;
    const int ENEMY_STATE_DODGE = 4;
    const int ENEMY_STATE_COLLIDED = 5;
    const int ENEMY_STATE_FIND_WAY = 6;
    const int ENEMY_STATE_WALK_ALONG = 7;
    const int ENEMY_STATE_WON = 8;
    const int ENEMY_STATE_FOLLOW_PLAYER = 9;
    const int ENEMY_STATE_DIED_ADJUST_POS = 12;
    const int ENEMY_STATE_ROTATING = 13;
    const int ENEMY_STATE_ROTATE = 14;
    const int ENEMY_STATE_HIT = 15;
    const int ENEMY_STATE_TURN_AND_RECT = 16;
    const int ENEMY_STATE_RUN_ATTACK = 17;
    const int ENEMY_STATE_ROTATE_SMOOTH = 18;
    const int ENEMY_STATE_FOLLOW_CORNER = 19;
    const int ENEMY_STATE_ATTACK_READY = 20;
    const int ENEMY_STATE_ATTACK_TO_REST = 20;
    public bool enableDebugLog=false;
    public Transform MainEnemyTransform;
    [HideInInspector]
    public Transform AnimatorTransform;
    public Transform MoveControllerTxf;
    public Transform soundControllerTxf;
    public Transform shootingControlTxf;
    public Transform AimControllerTxf;
    [HideInInspector]
    public bool attackInstance = true;
    [HideInInspector]
    public bool bStuck;
    /// <summary>
    /// Chooses a ranged profile: when true, Start multiplies the attack, offset and stop distances;
    /// when false, the attack state sets its own approach speeds.
    /// </summary>
    public bool isEnemyShooting=true;
    /// <summary>
    /// Forward speed sent to the root each physics step and to MoveControllerTxf when it changes;
    /// each state sets it.
    /// </summary>
    public float zSpeed = 2.0f;
    [HideInInspector]
    public bool followPlayer;
    /// <summary>
    /// Index into the current waypoint layer, chosen by the waypoint script and refreshed each time
    /// a new target waypoint is picked.
    /// </summary>
    public int currentWayPointIndex = 0;
    /// <summary>
    /// Layer being walked; if still null when set-up runs, the waypoint script's default layer is
    /// used.
    /// </summary>
    public Transform currentWaypointLayerTxf = null;
    Transform playerEndWayPointLayerTxf;
    public WEAPON weaponType = WEAPON.MACHINE_GUN;
    /// <summary>
    /// Player distance under which a walking, living-player enemy starts to chase; 3 by default, 75
    /// after Start for a shooting enemy.
    /// </summary>
    float ENEMY_ATTACK_DISTANCE = 3.0f;
    const float ENEMY_INITIAL_TARGET_DUR = 0.2f;
    public string EnemyName = "lion";
    public string ObstacleTag = "f1_house";

    //All characters in the map, will either be walking on the waypints or
    //attacking the player.
    //there is no way that a character is walking on the waypoitns and not attacking the player.
    Transform PlayerTransform;
    Transform CharacterToAvoid;
    bool Avoiding = false;
    float atime = 0;
    public float DistanceStop = 0;

    //Walking Parameters..
    public float ATTACK_DISTANCE_OFFSET = 3.0f;
    /// <summary>
    /// Distance to the target waypoint at which the walk state moves on to the next layer and picks
    /// a new waypoint.
    /// </summary>
    float ENEMY_WAYPOINT_CHANGE_DISTANCE = 20.0f;
    //should a little greated then the StopDistance in the navigation
    float ENEMY_STOP_DISTANCE = 3.0f;
    //should be same as the gizmos line StopDistance.
    float ATTACK_MAX_DUR = 3.0f;
    /// <summary>
    /// Base length in seconds of the attack-ready phase, before the random extra delay.
    /// </summary>
    float ATTACK_READY_DUR = 0.4f;

    /// <summary>
    /// Cached player-alive flag; refreshed only while this enemy is alive, and gates chasing and
    /// attacking.
    /// </summary>
    bool isArcherAlive = true;
    /// <summary>
    /// Hit points; Hit subtracts truncated damage, and the hit state starts dying once this is zero
    /// or below.
    /// </summary>
    public int HealthLevel = 10;
    /// <summary>
    /// Minimum seconds between two counted hits; hits arriving sooner change no health.
    /// </summary>
    float MAX_ENEMY_HIT_TIME = 0.5f;

    //Script references..
    GenericEnemyWayPointScript wpScript;

    //Current State of enemy..
    int ENEMY_STATE = ENEMY_STATE_WALK;

    //attack values
    float attackTime = 0.0f;
    /// <summary>
    /// Distance from the root to the player, measured once near the start of each Update.
    /// </summary>
    float playerDistance = 0.0f;

    //scripts
    Transform GameControllerTransform = null;
    GameControllerCScript gameControllerScript = null;
    GenericShooterPlayerScript genericShooterPlayerScript = null;

    //Player Tracking parameters       
    Transform playerVisionTxf = null;
    /// <summary>
    /// Set from outside through PlayerVisible; drives chasing and, for machine guns, attacking.
    /// </summary>
    bool playerVisible = false;
    bool bLookPos=true;
    /// <summary>
    /// Copied from the game controller in Start and again on each physics step.
    /// </summary>
    float ENEMY_VISION_DISTANCE = 0.0f;

    //death parameters
    float enemy_ArcherDeadTime = 0;
    /// <summary>
    /// Timer shared by the died and adjust-pos states; reset when each starts.
    /// </summary>
    float enemy_DeathAnimTime = 0;

    //Enemy Attack/Hit Level stuff...
    bool isHit = false;
    /// <summary>
    /// Last speed sent to MoveControllerTxf; -1 makes the first UpdateSpeed call always send.
    /// </summary>
    float lastSpeed = -1.0f;
    GenericEnemyAnimatorScript genericEnemyAnimatorScript = null;
    float forcedPlayerTargetTime = 0.0f;
    Vector3 LookPos;
    Transform WayPointControllerTxf = null;
    public Transform currentWayPointTxfTarget = null;
    /// <summary>
    /// Set by Update_WPLayerAndWaypoint when the layer just reached was the final one; cleared at
    /// the start of each call.
    /// </summary>
    bool ifFinalWayPointLayerReached = false;

    //MineBot Controls..
    public MineBotAI mineBotAIScript = null;
    /// <summary>
    /// Set by InternalGrenedeHit; while true, EnableMove, DisableMove and SetTargetObject do
    /// nothing, and nothing in this class clears it.
    /// </summary>
    bool enemyHit = false;
    Vector3 hitPos;
    /// <summary>
    /// Score awarded by the hit state; Hit replaces it with the absolute damage.
    /// </summary>
    int hitPoint = 5;
    /// <summary>
    /// Seconds since the last counted hit; grows each Update.
    /// </summary>
    float enemyHitTime = 0;


    bool lastEnableCmd;
    Transform lastTargetTxf;
    /// <summary>
    /// Becomes true after the deferred set-up in the first Update that gets past the game-over
    /// check.
    /// </summary>
    bool initUpdate = false;
    bool bStop = false;
    float dist = 0;
    bool isAttacking = false;

    /// <summary>
    /// Caches game controller, player and animator references, so it needs an object tagged
    /// game_controller and AnimatorTransform assigned beforehand. For a shooting enemy with default
    /// values the distances become 3 * 25 = 75 to attack, 3 * 15 = 45 offset and 3 * 2 = 6 to stop.
    /// </summary>
    void Start ()
    {
        GameControllerTransform = GameObject.FindGameObjectWithTag("game_controller").transform;
        gameControllerScript = (GameControllerCScript)GameControllerTransform.GetComponent(typeof(GameControllerCScript));
        PlayerTransform = gameControllerScript.GetPlayerTransform();
        genericShooterPlayerScript = gameControllerScript.GetPlayerScript();
        ENEMY_VISION_DISTANCE = gameControllerScript.GetVisionDistance();
        genericEnemyAnimatorScript = (GenericEnemyAnimatorScript)AnimatorTransform.GetComponent(typeof(GenericEnemyAnimatorScript));
        LookPos = new Vector3(0,0,0);

        if (isEnemyShooting)
        {
            ENEMY_ATTACK_DISTANCE = ENEMY_ATTACK_DISTANCE * 25.0f;
            ATTACK_DISTANCE_OFFSET = ATTACK_DISTANCE_OFFSET * 15.0f;
            ENEMY_STOP_DISTANCE = ENEMY_STOP_DISTANCE * 2.0f;
        }
        if (weaponType == WEAPON.MISSILE || weaponType==WEAPON.ENERGY)
        {
            // Unity's integer Random.Range excludes the upper bound, so the extra ready delay is 2
            // or 3 seconds; machine-gun enemies keep the default 0.
            additionAttackDelay = Random.Range(2, 4);
        }
    }
    /// <summary>
    /// Must run before InitializeCurrentWpLayerAndIndex, which needs wpScript and a layer.
    /// </summary>
    void InitializeWayPointController()
    {
        WayPointControllerTxf = gameControllerScript.GetWayPointControllerTxf();
        wpScript = (GenericEnemyWayPointScript)WayPointControllerTxf.GetComponent(typeof(GenericEnemyWayPointScript));
        if (currentWaypointLayerTxf == null)
        {
            currentWaypointLayerTxf = wpScript.GetDefaultWpLayerTxf();
        }
    }
    /// <summary>
    /// Asks the waypoint script for an index in the current layer and caches that waypoint as the
    /// walk target.
    /// </summary>
    void InitializeCurrentWpLayerAndIndex()
    {
        //Get Index for name specific Layer..
        currentWayPointIndex = GetNewWaypointIndex();
        currentWayPointTxfTarget = wpScript.GetwayPointTransform(currentWaypointLayerTxf, currentWayPointIndex);
    }
    //End- Initialize the waypoints stuff using WayPointScript
    public int GetNewWaypointIndex()
    {
        return wpScript.GetWayPointIndex(currentWaypointLayerTxf);
    }
    /// <summary>
    /// Only stores the layer; the target waypoint changes when a new index is next chosen.
    /// </summary>
    public void SetCurrentLayer(Transform layerTxf)
    {
        currentWaypointLayerTxf = layerTxf;
    }
    public Transform GetGameControllerTxf()
    {
        return GameControllerTransform;
    }
    /// <summary>
    /// True only while walking or following the player.
    /// </summary>
    public bool CanRoar()
    {
        if (ENEMY_STATE == ENEMY_STATE_WALK || ENEMY_STATE == ENEMY_STATE_FOLLOW_PLAYER)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// False in the die, died and died-adjust-pos states, true in all others.
    /// </summary>
    public bool isAlive()
    {
        bool alive = true;
        switch (ENEMY_STATE)
        {
            case ENEMY_STATE_DIE:
                alive = false;
                break;
            case ENEMY_STATE_DIED:
                alive = false;
                break;
            case ENEMY_STATE_DIED_ADJUST_POS:
                alive = false;
                break;
        }
        return alive;
    }
    /// <summary>
    /// Damage counts only if more than MAX_ENEMY_HIT_TIME seconds passed since the last counted
    /// hit; the float is truncated, so 2.7 removes 2 health and later scores 2. The rest happens on
    /// the next Update, where Checkenemy_HitAndSetState enters the hit state.
    /// </summary>
    public void Hit(float points)
    {
        if (ENEMY_STATE == ENEMY_STATE_DIED || ENEMY_STATE == ENEMY_STATE_DIE || ENEMY_STATE == ENEMY_STATE_DIED_ADJUST_POS)
        {
            return;
        }
        int healthPoints = (int)(points);
        if (enemyHitTime > MAX_ENEMY_HIT_TIME)
        {
            HealthLevel -= healthPoints;
            hitPos = this.transform.root.position;
            hitPoint = Mathf.Abs(healthPoints);
            isHit = true;
            enemyHitTime = 0;
        }
        LookAtTxf(null);
    }
    /// <summary>
    /// Scores 10 at the root position and sets enemyHit, which freezes later movement and targeting
    /// calls.
    /// </summary>
    void InternalGrenedeHit()
    {
        enemyHit = true;
        gameControllerScript.AddScore(10, base.transform.root.position);
    }
    /// <summary>
    /// Runs each Update before the state switch, so a pending hit overrides whatever state was
    /// current, except the death states.
    /// </summary>
    void Checkenemy_HitAndSetState()
    {
        if (ENEMY_STATE == ENEMY_STATE_DIE || ENEMY_STATE == ENEMY_STATE_DIED || ENEMY_STATE == ENEMY_STATE_DIED_ADJUST_POS)
        {
            return;
        }
        if (isHit)
        {
            enemyHitTime = 0;
            ENEMY_STATE = ENEMY_STATE_HIT;
        }
    }
    public void PlayerVisible(bool visible)
    {
        playerVisible = visible;
    }

    /// <summary>
    /// Refreshes the vision distance and pushes zSpeed to the root on every physics step, whatever
    /// the state.
    /// </summary>
    void FixedUpdate ()
    {
        ENEMY_VISION_DISTANCE = gameControllerScript.GetVisionDistance();
        this.transform.root.SendMessage("SetSpeed", zSpeed);
    }

    /// <summary>
    /// Runs after Update, so the gun turns toward the player vision point after the frame's state
    /// logic; the flag is set only in the machine-gun attack state.
    /// </summary>
    void LateUpdate ()
    {
        if (enableGunAimRotate)
        {
            genericEnemyAimControllerScript.RotateInShootingDir(playerVisionTxf);
        }
    }

    /// <summary>
    /// Turns the root toward the target with the target's height replaced by its own, so the enemy
    /// yaws without tilting.
    /// </summary>
    void LookAtPlayer(float dist,Transform playerHitPosTxf)
    {
        if (playerHitPosTxf == null)
        {
            this.transform.root.LookAt(null);
            return;
        }
        LookPos.x = playerHitPosTxf.position.x;
        LookPos.z = playerHitPosTxf.position.z;
        LookPos.y = this.transform.root.position.y;
        if (playerDistance > ENEMY_STOP_DISTANCE)
        {
            this.transform.root.LookAt(LookPos);
        } else
        {
            this.transform.root.LookAt(LookPos);
        }
    }

    /// <summary>
    /// Turns the root toward the target on the horizontal plane by keeping its own height in
    /// LookPos.
    /// </summary>
    void LookAtTxf(Transform targetTxf)
    {
        if (targetTxf != null)
        {
            LookPos.x = targetTxf.position.x;
            LookPos.z = targetTxf.position.z;
            LookPos.y = this.transform.root.position.y;
            this.transform.root.LookAt(LookPos);
        } else
        {
            this.transform.root.LookAt(null);
        }
    }

    /// <summary>
    /// Faces the shoot point reported by the player script, on the horizontal plane.
    /// </summary>
    void LookAtPlayerShootingPoint(float dist)
    {
        Transform enemyHitPosition = GetShootingPointOnPlayer();
        if (enableDebugLog)
        {
            Debug.Log("[Enemy] Shooting at Player Point:" + enemyHitPosition.tag);
        }
        LookPos.x = enemyHitPosition.position.x;
        LookPos.z = enemyHitPosition.position.z;
        LookPos.y = this.transform.root.position.y;
        this.transform.root.LookAt(LookPos);
    }

    /// <summary>
    /// Once within ENEMY_WAYPOINT_CHANGE_DISTANCE, 20 units, of the target waypoint, moves to the
    /// next layer unless the current one is final, then picks a new index in whichever layer is now
    /// current; in the final layer it keeps re-picking there. Returns true when a change happened.
    /// </summary>
    bool Update_WPLayerAndWaypoint()
    {
        //-Change Waypoint Layer Logic..
        float dist2CurrentWaypoint = Vector3.Distance(currentWayPointTxfTarget.position, this.transform.root.position);
        if (enableDebugLog)
        {
            Debug.Log("[ENEMY] Current Layer:" + this.transform.root.tag);
        }
        if (enableDebugLog)
        {
            Debug.Log("[ENEMY] Change Target:  Dist=" + dist2CurrentWaypoint + " :ENEMY_WAYPOINT_CHANGE_DISTANCE:" + ENEMY_WAYPOINT_CHANGE_DISTANCE + "currentWayPointIndex:" + currentWayPointIndex);
        }

        bool layerUpdated = false;
        ifFinalWayPointLayerReached=false;
        //-Update the layer or Waypoint inside a waypoint layer.. 
        if (dist2CurrentWaypoint <= ENEMY_WAYPOINT_CHANGE_DISTANCE)
        {
            if (enableDebugLog)
            {
                Debug.Log("[ENEMY]: Chaning Waypoint from ...Dist:" + dist2CurrentWaypoint + " Change WP Distance:" + ENEMY_WAYPOINT_CHANGE_DISTANCE);
            }
            ifFinalWayPointLayerReached = wpScript.IfFinalLayer(currentWaypointLayerTxf);
            Transform nextLayerTxf = null;
            if (!ifFinalWayPointLayerReached)
            {
                nextLayerTxf = wpScript.GetNextWpLayerTxf(currentWaypointLayerTxf);
            }
            //Check if the new lager is there
            if (nextLayerTxf != null)
            {
                currentWaypointLayerTxf = nextLayerTxf;
            }

            //- Update the waypointIndex
            UpdateWayPoint();
            layerUpdated = true;
        }
        return layerUpdated; //return true if the end is close..in that case we don't need to check anything else..
    }
    /// <summary>
    /// Same lookup as InitializeCurrentWpLayerAndIndex, used after a possible layer change.
    /// </summary>
    void UpdateWayPoint()
    {
        currentWayPointIndex = GetNewWaypointIndex();
        currentWayPointTxfTarget = wpScript.GetwayPointTransform(currentWaypointLayerTxf, currentWayPointIndex);
    }
    /// <summary>
    /// Re-picks within the current layer without changing layers; the walk state calls it while
    /// stuck.
    /// </summary>
    void FindAndUpdateNewWpIndexInCurrentLayer()
    {
        currentWayPointIndex = GetNewWaypointIndex();
        currentWayPointTxfTarget = wpScript.GetwayPointTransform(currentWaypointLayerTxf, currentWayPointIndex);
    }
    /// <summary>
    /// Sets the stuck flag read by the walk state.
    /// </summary>
    void StuckNotify(bool stuck)
    {
        bStuck = stuck;
    }

    /// <summary>
    /// Forwards the speed to MoveControllerTxf only when it differs from the last value sent, so
    /// there is no message every frame.
    /// </summary>
    void UpdateSpeed(float cSpeed)
    {
        if (enableDebugLog)
        {
            Debug.Log("Current Speed:" + cSpeed);
        }
        if (lastSpeed != cSpeed)
        {
            MoveControllerTxf.SendMessage("SetSpeed", zSpeed);
            lastSpeed = cSpeed;
        }
    }

    /// <summary>
    /// Looks up the player's script on each call; the local variable shadows the cached field of
    /// the same name.
    /// </summary>
    Transform GetShootingPointOnPlayer()
    {
        GenericShooterPlayerScript genericShooterPlayerScript = (GenericShooterPlayerScript)PlayerTransform.GetComponent(typeof(GenericShooterPlayerScript));
        return genericShooterPlayerScript.GetShootPointTxf();
    }

    /// <summary>
    /// Enters attack-ready with attackTime at 0, which that state treats as the start of a ready
    /// phase, and stops movement.
    /// </summary>
    void FOLLOW_TO_ATTACK()
    {
        ENEMY_STATE = ENEMY_STATE_ATTACK_READY;
        DisableMove();
        attackTime = 0;
        zSpeed = 0;
    }

    /// <summary>
    /// Resets the follow timer that the follow state uses for its 4 and 5 second give-up checks.
    /// </summary>
    void FOLLOW_PLAYER()
    {
        bStuck = false;
        LookAtTxf(null);
        followPlayerTime = 0;
        ENEMY_STATE = ENEMY_STATE_FOLLOW_PLAYER;
    }
    /// <summary>
    /// Setting waitInWalkState with walkTime at 0 stops mere visibility from restarting a chase for
    /// MAX_WALK_STATE_WAIT_TIME seconds; it also stops gun aim rotation.
    /// </summary>
    void ENEMY_ATTACK_TO_WALK()
    {
        bStuck = false;
        walkTime = 0;
        waitInWalkState = true;
        LookAtTxf(null);
        ENEMY_STATE = ENEMY_STATE_WALK;
        enableGunAimRotate = false;

    }
    /// <summary>
    /// Same return to walking as ENEMY_ATTACK_TO_WALK, also clearing the follow timer.
    /// </summary>
    void ENEMY_FOLLOW_TO_WALK()
    {
        bStuck = false;
        walkTime = 0;
        waitInWalkState = true;
        followPlayerTime = 0;
        LookAtTxf(null);
        ENEMY_STATE = ENEMY_STATE_WALK;
    }
    /// <summary>
    /// Caches the flag so SetCanMove or ResetCanMove goes to the root only when the value changes.
    /// </summary>
    void SetCanMove(bool val)
    {
        if (this.canMove != val)
        {
            this.canMove = val;
            if (val)
            {
                this.transform.root.SendMessage("SetCanMove");
            } else
            {
                this.transform.root.SendMessage("ResetCanMove");
            }
        }
    }

    /// <summary>
    /// Each frame: stops entirely once the game is over, runs the deferred set-up once, updates
    /// timers, distance and player-alive status, applies a pending hit, then runs one case of the
    /// state switch, so a state set inside a case is handled on the next frame.
    /// </summary>
    void Update ()
    {
        if (gameControllerScript.GameOver())
        {
            return;
        }
        if (!initUpdate)
        {
            InitializeWayPointController();
            playerVisionTxf = gameControllerScript.GetPlayerVisionTxf();
            //Initialzed waypoitns..
            InitializeCurrentWpLayerAndIndex();
            //Initialize Waypoiins End..
            SetTargetObject(this.currentWayPointTxfTarget);

            // Fetched here so LateUpdate has the aim controller once gun aiming is enabled.
            genericEnemyAimControllerScript = (GenericEnemyAimControllerScript)AimControllerTxf.GetComponent(typeof(GenericEnemyAimControllerScript));
            initUpdate = true;
        }

        forcedPlayerTargetTime += Time.deltaTime;

        // Avoiding clears itself ENEMY_INITIAL_TARGET_DUR, 0.2 seconds, after a collision with an
        // obstacle.
        if (Avoiding)
        {
            atime += Time.deltaTime;

            if (atime > ENEMY_INITIAL_TARGET_DUR)
            {
                Avoiding = false;
                atime = 0;
            }
        }
        playerDistance = Vector3.Distance(this.transform.root.position, PlayerTransform.position);
        // Player status is only refreshed while alive, so a dead enemy keeps its death states; a
        // dead player sends a living enemy back to walking.
        if (isAlive())
        {
            isArcherAlive = gameControllerScript.IsPlayerAlive();
            if (!isArcherAlive)
            {
                ENEMY_STATE = ENEMY_STATE_WALK;
            }
        }


        // enemy_ArcherDeadTime leaves 0 on the first frame the player is seen dead, so the won
        // state is entered once; that state returns to walking on the next frame.
        if (!isArcherAlive && enemy_ArcherDeadTime == 0)
        {
            enemy_ArcherDeadTime += Time.deltaTime;
            ENEMY_STATE = ENEMY_STATE_WON;
        }

        //Inits
        bLookPos = false;
        enemyHitTime += Time.deltaTime;
        walkTime += Time.deltaTime;
        Checkenemy_HitAndSetState();
        // Ends the post-attack walk pause after MAX_WALK_STATE_WAIT_TIME, 2 seconds.
        if (walkTime > MAX_WALK_STATE_WAIT_TIME) waitInWalkState = false;
        UpdateSpeed(zSpeed);

        if (enableDebugLog)
        {
            Debug.Log("[Enemy]: Archer Alive:" + isArcherAlive + " PlayerVisible:" + playerVisible);
        }

        //Can we move the enemy...
        if (ENEMY_STATE == ENEMY_STATE_WALK || ENEMY_STATE == ENEMY_STATE_FOLLOW_PLAYER)
        {
            // Movement is allowed only while walking or following; SetCanMove sends nothing when
            // the value is unchanged.
            SetCanMove(true);
        } else
        {
            SetCanMove(false);
        }

        switch (ENEMY_STATE)
        {
            // Holds still; on a pending hit it scores hitPoint at the hit position and either
            // starts dying at zero health or plays the hit reaction and restarts the 1.2 second
            // recovery timer before walking again.
            case ENEMY_STATE_HIT:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("ENEMY AI: STATE_HIT");
                    }
                    isAttacking = false;
                    zSpeed = 0;
                    if (isHit)
                    {
                        gameControllerScript.AddScore(hitPoint, hitPos);
                        if (HealthLevel <= 0)
                        {
                            ENEMY_STATE = ENEMY_STATE_DIE;
                            break;
                        }
                        genericEnemyAnimatorScript.PlayAnimation("hit");
                        soundControllerTxf.SendMessage("AudioPlayHit");
                        isHit = false;
                        enemyHitTime = 0;
                    }
                    if (enemyHitTime >= 1.2f)
                    {
                        ENEMY_STATE = ENEMY_STATE_WALK;
                    }
                    break;
                }
            // Each frame advances the waypoint if close, re-targets the mine bot, walks at 2.5,
            // and backs away at -1.25 with a fresh waypoint while stuck.
            case ENEMY_STATE_WALK:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("[ENEMY AI] ENEMY_STATE_WALK - WP Index:" + currentWayPointIndex + " Waypoint tag:" + currentWayPointTxfTarget.tag);
                    }
             
                    LookAtTxf(null);
                    isAttacking = false;
                    //Allow movements
                    EnableMove();
                    //----------Update WP - Get the new canidate for target waypoint.. End--------
                    Update_WPLayerAndWaypoint();

                    SetTargetObject(this.currentWayPointTxfTarget);
                    if (enableDebugLog)
                    {
                        Debug.Log("[ENEMY AI] ifFinalWayPointLayerReached:" + ifFinalWayPointLayerReached + " playerVisible:" + playerVisible + " Wait In Walk State:" + waitInWalkState);
                    }
                    genericEnemyAnimatorScript.PlayAnimation("walk");
                    zSpeed = ENEMY_WALK_SPEED;
                    //Update EnemyNavigation if Stuck..
                    if (bStuck)
                    {
                        FindAndUpdateNewWpIndexInCurrentLayer();
                        zSpeed = (zSpeed / 2.0f) * -1.0f;
                    }
                    if (enableDebugLog)
                    {
                        Debug.Log("[Enemy]: Wait In Walk State:" + waitInWalkState + " Archer Alive:" + isArcherAlive + " PlayerVisible:" + playerVisible +
                            " Player Distance:" + playerDistance + " Stuck:" + bStuck);
                    }
                    // The three checks run in order, so the wait only cancels a chase triggered by
                    // visibility; since && binds before ||, a join request or the player closer
                    // than ENEMY_ATTACK_DISTANCE, such as 50 against 75 for a shooter, still
                    // starts a chase while the player lives.
                    if (isArcherAlive && playerVisible) followPlayer = true;
                    if (waitInWalkState) followPlayer = false;
                    if (isArcherAlive && JoinAttack || isArcherAlive && playerDistance < ENEMY_ATTACK_DISTANCE) followPlayer = true;

                    // Both flags are cleared so one request starts one chase.
                    if (followPlayer)
                    {
                        FOLLOW_PLAYER();
                        soundControllerTxf.SendMessage("AudioPlayRoar");
                        genericEnemyAnimatorScript.PlayAnimation("roar");
                        JoinAttack = false;
                        followPlayer = false;
                    }

                    break;
                }
            // The mine bot target is moved to the player's current position each frame, and
            // enemies with missile or energy weapons go straight to attack-ready.
            case ENEMY_STATE_FOLLOW_PLAYER:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("ENEMY_STATE_FOLLOW_PLAYER");
                    }
                    followPlayerTime += Time.deltaTime;


                    SetTargetObject(gameControllerScript.GetPlayerTransform());
                    if (weaponType != WEAPON.MACHINE_GUN)
                    {
                        FOLLOW_TO_ATTACK();
                    } else
                    {
                        //Lion/Lionness.. Attack.
                        //-----------------------------------------------------
                        genericEnemyAnimatorScript.PlayAnimation("walk");
                       
                        bool attack = false;
                        if (weaponType == WEAPON.MISSILE || weaponType==WEAPON.ENERGY)
                        {
                            attack = true;
                        }
                        if (enableDebugLog)
                        {
                            Debug.Log("[ENEMY]:FOLLOW_PLAYER- player distance:" + playerDistance + " Attack Dist:" + ENEMY_ATTACK_DISTANCE);
                        }
                        if (playerDistance < ENEMY_ATTACK_DISTANCE - ENEMY_FULL_WALK_SPEED_DISTANCE)
                        {
                            if (attackInstance)
                            {
                                attack = true;
                            }
                        }
                        // For the machine gun this decides attack: it is false only when the
                        // player is unseen and following has lasted over ENEMY_MIN_DISTANCE, 1.5
                        // seconds; the vision-distance check below can then clear it.
                        if (weaponType == WEAPON.MACHINE_GUN)
                        {
                            if (!playerVisible && followPlayerTime > ENEMY_MIN_DISTANCE)
                            {
                                attack = false;
                            } else
                            {
                                attack = true;
                            }
                        }
                        // A player beyond vision distance is never attacked from here.
                        if(attack){
                            if(playerDistance>this.ENEMY_VISION_DISTANCE){
                                attack=false;
                            }
                        }

                        //Process attack.
                        if (attack == true && playerVisible)
                        {
                            // Attack starts only when the player is also visible in this frame.
                            FOLLOW_TO_ATTACK();
                        }
                        //Back to walk..
                        if (!attack && followPlayerTime > 5)
                        {
                            // Gives up after 5 seconds of following without an attack.
                            ENEMY_FOLLOW_TO_WALK();
                        }
                        // Also gives up after 4 seconds if the player is beyond 1.25 times the
                        // vision distance, past 50 when vision is 40.
                        if (playerDistance > (1.25f * ENEMY_VISION_DISTANCE) && followPlayerTime >= 4)
                        {
                            ENEMY_FOLLOW_TO_WALK();
                        }
                    }
                    break;
                }
            // Faces the player vision point and re-targets to it; attackTime at 0 marks the phase
            // start, when the delay is re-rolled and the ready animation plays.
            case ENEMY_STATE_ATTACK_READY:
                {
                   
                    if (enableDebugLog)
                    {
                        Debug.Log("[ENEMY] STATE ATTACK READY: Player Distance-" + playerDistance + " Attack Time:" + attackTime);
                    }
                    if ((weaponType == WEAPON.MISSILE || weaponType == WEAPON.ENERGY) && attackTime == 0) {
                        additionAttackDelay = Random.Range(2, 4);
                    }
                    // A dead player ends the attack cycle at once.
                    if (!isArcherAlive)
                    {
                        //Do nothing - because player is already dead
                        //jump to walking state..
                        ENEMY_STATE = ENEMY_STATE_WALK;
                        LookAtTxf(null);
                    } else
                    {
                        playerVisionTxf = gameControllerScript.GetPlayerVisionTxf();
                        LookAtPlayer(playerDistance, playerVisionTxf);
                        SetTargetObject(playerVisionTxf);
                        if (attackTime == 0)
                        {
                            genericEnemyAnimatorScript.PlayAnimation("attack_ready");
                        }
                        // The ready phase lasts 0.4 seconds plus the random delay, for example 0.4
                        // + 2 = 2.4 seconds for a missile enemy; the delay is rolled as the phase
                        // starts.
                        if (attackTime >= ATTACK_READY_DUR + additionAttackDelay)
                        {
                            ENEMY_STATE = ENEMY_STATE_ATTACK;
                            enableGunAimRotate = false;
                            // Reset so the attack state fires on its first frame.
                            attackTime = 0;
                        } else
                        {
                            attackTime += Time.deltaTime;
                        }
                    }
                    break;
                }
            // Fires and plays the attack animation only on the first frame, while attackTime is 0,
            // then after ATTACK_MAX_DUR, 3 seconds, returns to attack-ready; with no extra delay a
            // machine gun fires about every 0.4 + 3 = 3.4 seconds.
            case ENEMY_STATE_ATTACK:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("[ENEMY] STATE ATTACK: Player Distance:" + playerDistance + " Attack Time:" + attackTime);
                    }
                    isAttacking = true;
                    // The enemy breaks off when the player moves past attack distance plus offset,
                    // 75 + 45 = 120 for a shooter with defaults.
                    if (playerDistance > ENEMY_ATTACK_DISTANCE + ATTACK_DISTANCE_OFFSET)
                    {
                        ENEMY_ATTACK_TO_WALK();
                    } else
                    {
                        //machnie gun..
                        if (weaponType == WEAPON.MACHINE_GUN)
                        {
                            // Only machine guns break off when the player is unseen or dead.
                            if (!playerVisible)
                            {
                                ENEMY_ATTACK_TO_WALK();
                                break;
                            }
                            if (!isArcherAlive)
                            {
                                ENEMY_ATTACK_TO_WALK();
                                break;
                            }
                        }
                        playerVisionTxf = gameControllerScript.GetPlayerVisionTxf();
                        LookAtPlayer(playerDistance, playerVisionTxf);
                        if (weaponType == WEAPON.MACHINE_GUN)
                        {
                            LookAtPlayer(playerDistance, playerVisionTxf);
                            // Enables LateUpdate's gun rotation toward the player; the ready
                            // transition turns it off.
                            enableGunAimRotate = true;
                        }
                        //Update Animation based on shooting..
                        SetTargetObject(playerVisionTxf);
                        if (attackTime == 0)
                        {
                            shootingControlTxf.SendMessage("Fire");
                            genericEnemyAnimatorScript.PlayAnimation("attack");
                            //Stop Movement
                            this.transform.root.SendMessage("SetSpeed", 0.001f);

                        }
                        attackTime += Time.deltaTime;
                        // Melee enemies creep toward the player: with the default offset of 3,
                        // speed is 1.25 at 13 or more, 0.25 from 4.5, else 0.
                        if (isEnemyShooting == false)
                        {
                            if (playerDistance >= ENEMY_FULL_WALK_SPEED_DISTANCE + ATTACK_DISTANCE_OFFSET)
                            {
                                zSpeed = 1.25f;
                            } else if (playerDistance >= ENEMY_MIN_DISTANCE + ATTACK_DISTANCE_OFFSET)
                            {
                                zSpeed = 0.25f;
                            } else
                            {
                                zSpeed = 0;
                            }
                        }
                        if (attackTime >= ATTACK_MAX_DUR)
                        {
                            attackTime = 0;
                            ENEMY_STATE = ENEMY_STATE_ATTACK_READY;
                        }
                    }
                    break;
                }
            // Lasts one frame: stops, plays the die animation and moves to died.
            case ENEMY_STATE_DIE:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("[enemy_]: ENEMY_STATE_DIE");
                    }
                    zSpeed = 0;
                    isAttacking = false;
                    enemy_DeathAnimTime = 0;
                    this.transform.root.LookAt(null);
                    ENEMY_STATE = ENEMY_STATE_DIED;
                    genericEnemyAnimatorScript.PlayAnimation("die");
                    break;
                }
            case ENEMY_STATE_DIED:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("[enemy]: ENEMY_STATE_DIED");
                    }
                    isAttacking = false;
                    enemy_DeathAnimTime += Time.deltaTime;
                    this.transform.root.LookAt(null);
                    // After 0.1 seconds the game controller is told of the death once, by name,
                    // and the timer restarts for the removal delay.
                    if (enemy_DeathAnimTime > 0.1f)
                    {
                        ENEMY_STATE = ENEMY_STATE_DIED_ADJUST_POS;
                        enemy_DeathAnimTime = 0;
                        gameControllerScript.EnemyDead(EnemyName);
                    }

                    break;
                }
            case ENEMY_STATE_DIED_ADJUST_POS:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("ENEMY AI: ADJUST_POS");
                    }

                    isAttacking = false;
                    enemy_DeathAnimTime += Time.deltaTime;
                    // The root object is destroyed a little over 3 seconds after the death was
                    // reported, about 3.1 after entering died.
                    if (enemy_DeathAnimTime > 3.0f)
                    {
                        GameObject.Destroy(this.transform.root.gameObject);
                    }
                    break;
                }
            // Lasts one frame before walking resumes.
            case ENEMY_STATE_WON:
                {
                    if (enableDebugLog)
                    {
                        Debug.Log("ENEMY_STATE_WON");
                    }
                    isAttacking = false;
                    ENEMY_STATE = ENEMY_STATE_WALK;
                    break;
                }
        }
    }
    /// <summary>
    /// Sends EnableMove only when the cached enableMove changes, and never after a grenade hit.
    /// </summary>
    void EnableMove()
    {
        if (enemyHit)
        {
            return;
        }
        if (!enableMove)
        {
            enableMove = true;

            MoveControllerTxf.SendMessage("EnableMove");
        }
    }
    void DisableMove()
    {
        if (enemyHit)
        {
            return;
        }
        if (enableMove)
        {
            enableMove = false;
            MoveControllerTxf.SendMessage("DisableMove");
        }
    }

    //JoinMeForAttack
    bool JoinAttack = false;
    float additionAttackDelay;
    float followPlayerTime = 0;
    float walkTime = 0;
    /// <summary>
    /// Requests a chase; the walk state acts on it on its next frame while the player is alive,
    /// then clears it.
    /// </summary>
    public void JoinMeForAttack()
    {
        JoinAttack = true;
    }

    /// <summary>
    /// Copies the target's position once; states call it every frame so the mine bot follows a
    /// moving player, and the transform must be non-null when a mine bot is assigned.
    /// </summary>
    void SetTargetObject(Transform targetTxfParam)
    {
        if (!enemyHit)
        {
            if (mineBotAIScript != null)
            {
                mineBotAIScript.target.position = targetTxfParam.position;
            }
        }
    }
    bool waitInWalkState = false;
    float MAX_WALK_STATE_WAIT_TIME = 2.0f;
    GenericEnemyAimControllerScript genericEnemyAimControllerScript;
    bool enableGunAimRotate = false;
    /// <summary>
    /// Cached flags so move messages are sent only on a change.
    /// </summary>
    bool canMove = false;
    bool enableMove = false;
    /// <summary>
    /// Set true in the attack state and kept through attack-ready, until the hit, walk, death or
    /// won states clear it.
    /// </summary>
    public bool Attacking()
    {
        return isAttacking;
    }

    void StopNavigation()
    {
    }

    /// <summary>
    /// Colliding with an object tagged ObstacleTag starts the short avoidance timer and records the
    /// object.
    /// </summary>
    private void OnCollisionEnter(Collision other)
    {
        if (other.transform.tag == ObstacleTag)
        {
            Avoiding = true;
            CharacterToAvoid = other.transform;
        }
    }
}
