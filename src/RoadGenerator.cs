/*
 * Grows the road ahead of the player one block at a time and retires blocks behind it. Other
 * scripts set request flags or queue track changes through the public and message methods, and
 * Update runs a state machine that consumes them. Each queued change starts a coroutine that takes
 * a free block and attaches it at the head block's endPoint. The coroutine then tells the scenario
 * manager, advances the current and last-used pointers, and returns the block left behind to the
 * free block manager. A reset frees every non-start block and restores the pointers recorded in
 * Start.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RoadGenerator : MonoBehaviour 
{
    private const int ROAD_GEN_STATE_IDLE = 0;
    private const int ROAD_GEN_STATE_RESET = 1;
    private const int ROAD_GEN_STATE_PLAYING = 2;
    private const int ROAD_GEN_STATE_ADDING_ROAD = 3;
	private const int ROAD_GEN_STATE_REVIVE = 4;
	private const int ROAD_GEN_STATE_END = 5;
	
    public Transform entryManagerTxf;
    public bool debug;
    private string TAG = "ROAD GENERATOR:";
    public int road_id = 0;
    public Transform startRoadBlockTxf;
    public Transform headRoadBlockTxf;
    public Transform lastUsedRoadBlockTxf;
    public Transform currentRoadBlockTxf;
    public Transform freeRoadBlockManagerTxf;
    private Transform nextRoadBlockTxf; 
    public float referncePathHeight = 0.5f;
    public float currentBlockAngle = 0;
    public float runningAngle = 0;
    public bool changingTrack = false;
    public Transform transformHandleMgrTxf;
    /// <summary>
    /// Only one state is active per frame, and PLAYING tests its flags in priority order: reset,
    /// end, finish, revive, then queued changes.
    /// </summary>
    private int ROAD_GEN_STATE = ROAD_GEN_STATE_IDLE;
    private Transform scenarioMgrTxf;
    private Vector3 originPos;
    // Initial Block reference pointers. Used during Reinit params.
    private Transform initialStartRoadBlockTxf;
    private Transform initialHeadRoadBlockTxf;
    private Transform initialLastUsedRoadBlockTxf;
    private Transform initialCurrentRoadBlockTxf;

    public void DebugLog(string msg)
    {
        if (debug)
            Debug.Log(name + " " + msg);
    }

	// Use this for initialization
	void Start ()
    {
        originPos = new Vector3(0, 0, 0);
        myQueue = new Queue<int>();
        initialStartRoadBlockTxf = startRoadBlockTxf;
        initialHeadRoadBlockTxf = headRoadBlockTxf;
        initialLastUsedRoadBlockTxf = lastUsedRoadBlockTxf;
        initialCurrentRoadBlockTxf = currentRoadBlockTxf;
        scenarioMgrTxf = transformHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SCENARIO_MGR];
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch(ROAD_GEN_STATE)
		{
            case ROAD_GEN_STATE_IDLE:
                DebugLog("ROAD_GEN_STATE_IDLE");
                // resetGame is cleared here, not in PLAYING, so a reset during play takes two
                // frames: PLAYING drops to IDLE, and IDLE then runs StartResetGame.
                if (resetGame)
                {
                    resetGame = false;
                    StartResetGame();
                    ROAD_GEN_STATE = ROAD_GEN_STATE_RESET;
                }
                else if (playing)
                {
                    // Track changes queued while idle or resetting are discarded on entering play.
                    myQueue.Clear();
                    ROAD_GEN_STATE = ROAD_GEN_STATE_PLAYING;
                }
                break;
            case ROAD_GEN_STATE_RESET:
                DebugLog("ROAD_GEN_STATE_RESET");
                if (playing)
                {
                    myQueue.Clear();
                    ROAD_GEN_STATE = ROAD_GEN_STATE_PLAYING;
                }
                break;
			case ROAD_GEN_STATE_PLAYING:
                DebugLog("ROAD_GEN_STATE_PLAYING");
                if (resetGame)
                    ROAD_GEN_STATE = ROAD_GEN_STATE_IDLE;
                else if (endGame)
                {
                    endGame = false;
                    ROAD_GEN_STATE = ROAD_GEN_STATE_END;
                }
                else if (finishGame)
                {
                    finishGame = false;
                    playing = false;
                    ROAD_GEN_STATE = ROAD_GEN_STATE_IDLE;
                }
                else if (revivePlayer)
                {
                    ROAD_GEN_STATE = ROAD_GEN_STATE_REVIVE;
                    revivePlayer = false;
                }   
                else if (myQueue.Count > 0)
                {
                    // The dequeued value is discarded; only the number of queued requests matters,
                    // and each request adds one block.
                    myQueue.Dequeue();
                    ROAD_GEN_STATE = ROAD_GEN_STATE_ADDING_ROAD;
                    // StartCoroutine runs MyStartChangeTrack up to its first yield before
                    // returning, so changingTrack is already true when ADDING_ROAD is checked on
                    // the next frame.
                    StartChangeTrack();
                }
			break;
		   case ROAD_GEN_STATE_ADDING_ROAD:
                DebugLog("ROAD_GEN_STATE_ADDING_ROAD");
                // Waits here until the coroutine finishes, so queued requests are handled strictly
                // one after another.
                if (!changingTrack)
                    ROAD_GEN_STATE = ROAD_GEN_STATE_PLAYING;
			break;
			case ROAD_GEN_STATE_REVIVE:
                DebugLog("ROAD_GEN_STATE_REVIVE");
                // playing stays true, so on the next frame IDLE clears the queue and re-enters
                // PLAYING; requests queued before the revive are dropped.
                ROAD_GEN_STATE = ROAD_GEN_STATE_IDLE;
			break;
			case ROAD_GEN_STATE_END:
				playing = false;
				ROAD_GEN_STATE = ROAD_GEN_STATE_IDLE;
				DebugLog("ROAD_GEN_STATE_END");
			break;
		}
	}
	/// <summary>
	/// Puts the pointers back to the values captured in Start and restarts block numbering at 0,
	/// which also re-arms the entry hide notice at road_id 10.
	/// </summary>
	void ReInitParams()
    {
        startRoadBlockTxf = initialStartRoadBlockTxf;
        headRoadBlockTxf = initialHeadRoadBlockTxf; ;
        lastUsedRoadBlockTxf = initialLastUsedRoadBlockTxf; ;
        currentRoadBlockTxf  = initialCurrentRoadBlockTxf;
        nextRoadBlockTxf = null;
        runningAngle = 0;
        currentBlockAngle = 0;
        road_id = 0;
    }

    public void PrintParams()
    {
        if (debug)
        {
            Debug.Log(TAG + " startRoadBlockTxf:" + startRoadBlockTxf + " headRoadBlockTxf:" + headRoadBlockTxf + " lastUsedRoadBlockTxf:" + lastUsedRoadBlockTxf + " nextRoadBlockTxf:" + nextRoadBlockTxf);
        }
    }

    bool resetGame=false;
    bool finishGame = false;
    bool endGame= false;
    bool revivePlayer= false;
    bool playing= false;
	bool changeTrack = false;
	
	public void ResetGame()
	{
        DebugLog("ResetGame()");
		resetGame = true;
        // Clearing finishGame stops a finish requested before the reset from ending the next game.
        finishGame = false;
	}
	
    public void FinishGame()
    {
        finishGame = true;
    }

	void EndGame()
	{
        DebugLog("EndGame()");
		endGame = true;
	}
	void RevivePlayer()
	{
        DebugLog("RevivePlayer()");
		revivePlayer = true;
	}

	void PlayGame()
	{
        // Besides starting play, this moves every coin under each child block onto the coin layer;
        // each child must carry a RoadBasicBlock with a coinArrTxf.
        playing = true;
        int myChildCount= transform.childCount;
        Transform myChildTxf = null;
		
        for (int index = 0; index < myChildCount; ++index)
		{
			myChildTxf = transform.GetChild(index);
			
			Transform coinArrTxf = myChildTxf.GetComponent<RoadBasicBlock>().coinArrTxf;
			foreach(Transform child in coinArrTxf)
			{
				child.gameObject.layer = LayerMask.NameToLayer("coin");
			}
			
		    
		}
	}
	
    /// <summary>
    /// Holds pending track-change requests. It is created in Start, so ChangeTrack must not run
    /// before Start.
    /// </summary>
    Queue<int> myQueue;

    public void ChangeTrack()
    {
        myQueue.Enqueue(55);
    }
    
    void StartResetGame()
    {   
        if (debug)
            Debug.Log(TAG + " ResetGame..");
        int myChildCount = transform.childCount;
        Transform myChildTxf = null;
        List<Transform> tempActiveRoadBlocks_List = new List<Transform>();
        for (int index = 0; index < myChildCount; ++index)
        {
            myChildTxf = transform.GetChild(index);
            
            // The start road stays in place and is reactivated with its coins; every other block
            // is collected for freeing.
            if (myChildTxf.tag == "start_road")
            {
                if (debug)
                    Debug.Log("Reset Game: Roadblock -"+ myChildTxf.tag);
                myChildTxf.gameObject.SetActive(true);
                if (debug)
                    Debug.Log("Reset Game: Resetting position and rotation.." + myChildTxf.tag);

                myChildTxf.GetComponent<RoadBasicBlock>().EnableStartRoadCoins();
            }
            else
		    {
                tempActiveRoadBlocks_List.Add(myChildTxf);
		    }
        }

        // Freeing happens in a second pass because FreeRoadBlock reparents non-start blocks to
        // their parentTxf, which can shift this transform's child indices during the first loop.
        for (int index = 0, childCount = tempActiveRoadBlocks_List.Count; index < childCount; ++index)
        {
            myChildTxf = tempActiveRoadBlocks_List[index];
            myChildTxf.GetComponent<RoadBasicBlock>().FreeRoadBlock();
        }
        tempActiveRoadBlocks_List.Clear();
        ReInitParams();
    }
    
    void StartChangeTrack()
    {
        StartCoroutine(MyStartChangeTrack());
    }

    /* Coroutine: MyStartChangeTrack()
    * 
    */
    IEnumerator MyStartChangeTrack()
    {
        bool isNextBlockAdded=false;
        Transform tempRoadblockTxf = null;
        changingTrack = true;

        if (debug)
            Debug.Log("Road Generator -->ChangeTrack");
        if (nextRoadBlockTxf == null && debug)
            Debug.Log("Road Generator -->next block is null");
        
        if (debug)
            PrintParams();
        // Short waits between steps spread allocation, the scenario notice and freeing over
        // several frames; the retirement path takes about 0.5 s in all.
        yield return new WaitForSeconds(0.1f);
        
        //Adding Road Block
        isNextBlockAdded = addNextRoadBlockTxf();
        yield return new WaitForSeconds(0.1f);
        if (isNextBlockAdded)
        {
            if (debug)
                Debug.Log(TAG + "Added Next Block:" + nextRoadBlockTxf);

            // Notify Block Allocation  to Scenario Mgr. Allocates Scene according to MAX_BLOCKS For Scene if possible
            scenarioMgrTxf.SendMessage("ScenarioMgrRoadBlockAllocateResource",nextRoadBlockTxf);

            //Update Head Road Block
            headRoadBlockTxf = nextRoadBlockTxf;
            nextRoadBlockTxf = null;

            //Once the roadblock is added. Reference of last made road block is dropped
            if (currentRoadBlockTxf != lastUsedRoadBlockTxf)
            {
                // The chain keeps a fixed length once the window is full. With lastUsed and
                // current both on A, A linked to B and head B, the first change adds C after B and
                // takes the else branch, moving current to B. The second change adds D after C,
                // frees A, and leaves lastUsed on B and current on C.
                tempRoadblockTxf = lastUsedRoadBlockTxf;
                 
                //Update Last Used Block One Step
                lastUsedRoadBlockTxf = currentRoadBlockTxf;
					
                //Update Current Road Block Reference One Step Ahead
                    currentRoadBlockTxf = currentRoadBlockTxf.GetComponent<RoadBasicBlock>().nextRoadBlockGO.transform;
                
                if (debug)
                    Debug.Log(TAG + " Freeing temporary Road block Name:" + tempRoadblockTxf.name);
                
                if (debug)
                    Debug.Log(TAG + " LastUsedRoadBlock:" + lastUsedRoadBlockTxf.name + " currentRoadBlockTxf:" + currentRoadBlockTxf.name);
                
                yield return new WaitForSeconds(0.1f);
                
				//Notify ScenarioMgr To Free The Resource on which Player Alredy Passed
                scenarioMgrTxf.SendMessage("ScenarioMgrRoadBlockFreeResource",tempRoadblockTxf,SendMessageOptions.DontRequireReceiver);
                
                // The scenario manager is told to free the block's resources 0.2 s before the
                // block itself is returned to the free block manager.
                yield return new WaitForSeconds(0.2f);
                
                //Send The Old Road Block To Gree ManagerScript
                if (tempRoadblockTxf != null)
				    freeRoadBlockManagerTxf.SendMessage("DeAllocateRoadBlock", tempRoadblockTxf);
            }
            else  //First Time,,Only Update Last Used Block
            {
                if (debug)
                    Debug.Log(TAG + "  only updating lastUsedBlockTxf:" + lastUsedRoadBlockTxf);
                
                // The first change only advances current to the block after lastUsed; nothing is
                // freed, so lastUsed and current end up one block apart.
                currentRoadBlockTxf = lastUsedRoadBlockTxf.GetComponent<RoadBasicBlock>().nextRoadBlockGO.transform;
            }
        }
        else
        {
            if (debug)
                Debug.Log(TAG + " Couldn't add next Road Block - Check if No Free Blocks");
        }
        
		if(debug)
            PrintParams();

		// Cleared whether or not a block was added, so a failed allocation still returns the state
		// machine to PLAYING and the request is consumed.
		changingTrack = false;
    }

    bool addNextRoadBlockTxf()
    {
        //Allocate New Road Block
        if(debug)
        	Debug.Log(TAG + " addNextRoadBlockTxf ()");
        nextRoadBlockTxf =freeRoadBlockManagerTxf.GetComponent<FreeRoadBlockManagerScript>().AllocateRoadBlock();

        // A null means the free block manager had nothing to give; the caller then skips every
        // pointer update.
        if (nextRoadBlockTxf == null)
        {
			if(debug)
               Debug.Log(TAG + " AllocateRoadBlock Couldn't allocate road block..");
            return false;
        }
        
        //Rename road block for better visibility
        nextRoadBlockTxf.name = "RoadBlock-" + road_id.ToString();   
		
		//Increment Road Id index
		road_id++;

		//Notify Entry Manager To Hide Entry For Played Track
		if(road_id == 10)
		{
			if(debug)
            	Debug.Log(TAG + " Add Next Roadblock: Road ID:" + road_id + " Notifying EntryHide()" );
			// road_id reaches 10 right after the block named RoadBlock-9 is numbered, so the entry
			// manager is notified once per reset.
			entryManagerTxf.SendMessage("NotifyHideEntry");
		}
        
        if (debug)
            Debug.Log("Allocated Road Block is:" + nextRoadBlockTxf);

        //Joining Transform with the Previous Block
        nextRoadBlockTxf.parent = transform;
        if (debug)
            Debug.Log(TAG+" AllocateRoadBlock -:" + nextRoadBlockTxf.name + " headRoadBlockTxf:" + headRoadBlockTxf.name);
        // The position comes from the head's endPoint in world space, so the new block starts
        // exactly where the head ends.
        nextRoadBlockTxf.position = headRoadBlockTxf.GetComponent<RoadBasicBlock>().endPoint.position;
        // currentBlockAngle is a running total: tags right_45, right_45, left_45 give 45, 90, 45,
        // and untagged blocks keep the last total, so the road holds its heading. Rotate turns the
        // block by that total from its current orientation.
        if (nextRoadBlockTxf.tag == "right_45")
            currentBlockAngle += 45f;
        if (nextRoadBlockTxf.tag == "left_45")
            currentBlockAngle += -45f;
        nextRoadBlockTxf.Rotate(0, currentBlockAngle, 0);
        
        //Update Next Block Reference Of HeadRoadBlockTxf
        headRoadBlockTxf.GetComponent<RoadBasicBlock>().nextRoadBlockGO = nextRoadBlockTxf.gameObject;
        if(debug)
            Debug.Log(TAG + " HeadRoadBlock next pointer is changed to:"+nextRoadBlockTxf.name);
        
        // The head's link is set here, but headRoadBlockTxf itself is moved by the coroutine after
        // the scenario manager has been told about the block.
        return true;
    }
}
