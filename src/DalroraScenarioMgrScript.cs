/*
 * Switches the running game between scenario scenes of the current level. While playing and idle,
 * Update sums play time until a random limit passes, then draws a new scene index and, if it
 * differs from the current one, arms the warp gate, which RepositionScenarioGate places on the
 * next suitable road block. When ChangeGameScenario runs, the old scene is hidden, the new one
 * shown, camera culling and Player collisions switch to its layers, and Update returns to idle.
 * Road blocks handed to ScenarioMgrRoadBlockAllocateResource also receive scene resources, the
 * exit gate, a queued heart or road blockers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DalroraScenarioMgrScript : MonoBehaviour {
	
	/// <summary>
	/// Scene ids compared with each scene's DalroraSceneResourceMgrScript.sceneId; in this class
	/// only SCENARIO_ID_TERRAIN is read, both to keep terrain scenes in
	/// HideAllScenarioExceptDefault and as the row index of the default culling layers.
	/// </summary>
	public const int SCENARIO_ID_TERRAIN = 0;
	public const int SCENARIO_ID_SEA = 1;
	public const int SCENARIO_ID_SPACE = 2;
	public const int SCENARIO_ID_TERRAIN2 = 3;
	public const int SCENARIO_ID_TERRAIN3 = 4;
	public const int SCENARIO_ID_FLYING_ISLANDS = 5;
	public const int SCENARIO_ID_DESERT = 6;
	
	/// <summary>
	/// States for Update: IDLE counts play time towards the next change, IN_PROG waits for the
	/// change to finish or for a reset.
	/// </summary>
	private const int SCENARIO_STATE_IDLE = 0;
	private const int SCENARIO_STATE_IN_PROG = 1;
	
	/// <summary>
	/// Read only by ShowDefaultScenario, which shows its entry 0; the scene indices below index the
	/// per-level arrays instead.
	/// </summary>
	public Transform[] scenarioTxfArr;
	/// <summary>
	/// Chosen by DalroraLevelMgrScript.currentLevel: level 0 uses level1_ScenarioTxfArr, up to
	/// level 4 using level5_ScenarioTxfArr; any other level matches no switch case, so lookups give
	/// null or 0 and ShowNewGameScene sends nothing.
	/// </summary>
	public Transform[] level1_ScenarioTxfArr;
	public Transform[] level2_ScenarioTxfArr;
	public Transform[] level3_ScenarioTxfArr;
	public Transform[] level4_ScenarioTxfArr;
	public Transform[] level5_ScenarioTxfArr;
	public Transform skyBoxMgrTxf;
	public Transform levelMgrTxf;
	public Transform horizonGapMgrTxf;
	public Transform roadGeneratorTxf;
	public Transform heartPrefab;
	public Transform generatedheartsTxf;
	public Transform gameExitGateTxf;
	public Transform gameSoundMgrTxf;
	public Camera mainCamera;
	
	/// <summary>
	/// Seconds of play summed in Update while idle; reset to 0 whenever a change is attempted or
	/// finishes.
	/// </summary>
	float gamePlayTime = 0;
	
	public Transform warpGateTxf;
	
	bool playing = false;
	public bool debug = false;
	
	
	/// <summary>
	/// Set by MyChangeGameScenario once the new scene is current; the IN_PROG branch of Update
	/// consumes it to return to idle.
	/// </summary>
	bool notifyScenarioChanged = false;
	/// <summary>
	/// True from a successful TriggerScenarioChange until MyChangeGameScenario ends; it blocks
	/// further triggers and lets ChangeGameScenario proceed.
	/// </summary>
	bool triggerSceneGateChange = false;
	/// <summary>
	/// Set by Update after a trigger and cleared by RepositionScenarioGate on success, so the warp
	/// gate lands on one road block per change.
	/// </summary>
	bool repositionScenarioGate = false;
	
    /// <summary>
    /// They differ only while a change is pending; a cancelled draw or ResetGame leaves them equal,
    /// which ShowNewGameScene treats as nothing to swap.
    /// </summary>
    public int currentSceneIndexInCurrentLevelSceneArray=0;
    public int newSceneIndexInCurrentLevelSceneArray=0;	
	
	/// <summary>
	/// Each row pairs a scene layer name with its resource layer name; MyEnableCameraCullingMask
	/// finds a row by matching the first column.
	/// </summary>
	public string[,] TERRAIN_CAMERA_CULLING_LAYERS ={ { "terrain_01", "terrain_resources"}, 
													  { "terrain_02", "terrain_resources"}, 
													  { "terrain_03", "terrain_resources"}, 
													  { "space", "space"},
													  { "sea", "sea"},
		                                              { "flying_island", "flying_island"},
													  {"desert_01", "desert_01"}	 
													};
	 
	/// <summary>
	/// Both names are updated only at the end of MyEnableCameraCullingMask, two frame ends after it
	/// starts.
	/// </summary>
	public string oldScenarioLayer="NONE";
	public string currentScenarioLayer="NONE";
	
    public bool generateLife=false;
	
	List<Transform> onHoldResourceRoadBlockTxfList = new List<Transform>();
	
   	public int SCENARIO_STATE=SCENARIO_STATE_IDLE;
    
    /// <summary>
    /// Bounds in seconds for the random idle time before a change is tried, 20 to 30 with these
    /// defaults.
    /// </summary>
    public float MIN_SCENARIO_CHANGE_TIME = 20.0f;
	public float MAX_SCENARIO_CHANGE_TIME =	30.0f;
	
	/// <summary>
	/// Current draw from that range, set in Start and again after each attempt in Update.
	/// </summary>
	float MAX_LIMIT = 20.0f;
	
	string TAG="";
	
	Transform myHeartTxf;
	
	
	/// <summary>
	/// Set by ResetGame and consumed only in the IN_PROG branch of Update.
	/// </summary>
	bool resetGame = false;
	/// <summary>
	/// Stays true until RepositionGameExitGate finds a block with a gate anchor; then
	/// isGameExitGatePositioned stops all further road block allocation.
	/// </summary>
	bool placeExitGameGate = false;
	bool isGameExitGatePositioned = false;
	/// <summary>
	/// Cleared at the start of the first MyChangeGameScenario run, so another trigger entry before
	/// triggerSceneGateChange is cleared a frame later switches nothing.
	/// </summary>
	bool waitforPlayerEnterToSceneGate=false;
	
	bool init;
	
	/// <summary>
	/// Queues a heart; the next road block allocation that places no gate moves it into the scene
	/// and clears the flag.
	/// </summary>
	public void GenerateLife(Transform heartTxf)
	{
		if(debug)
			Debug.Log(name+"GenerateLife()");
		
		generateLife = true;
		myHeartTxf = heartTxf;
	}
	
	// Use this for initialization
	void Start () {
		TAG = tag;
		
		// The global trace flag is used only when debug was not already set on this instance.
		if (!debug)
			debug = DalroraDebugTraceMgrScript.SCENE_MGR;
		
		
		MAX_LIMIT = GetScenarioChangeLimit();
		
		// The first change limit is drawn above, then the row 0 terrain layers are shown.
		EnableCameraCullingMask(TERRAIN_CAMERA_CULLING_LAYERS[SCENARIO_ID_TERRAIN,0]);
		
	}
	
	public void EnableCameraCullingMask(string layer)
	{
		StartCoroutine(MyEnableCameraCullingMask(layer));
	}
	
	/// <summary>
	/// Hides every layer in the table and makes Player ignore every resource layer, then shows the
	/// matching row's scene layer, waits a frame end, shows its resource layer and restores Player
	/// collisions with it. A name with no match in the first column leaves layer_index at 0, so row
	/// 0 is shown.
	/// </summary>
	IEnumerator MyEnableCameraCullingMask(string layer)
	{
		if(debug)
			Debug.Log(name+" EnableCameraCullingMask():"+layer);
		
			int layer_index = 0;
			for(int i=0;i<TERRAIN_CAMERA_CULLING_LAYERS.GetLength(0);i++)
			{
			 Hide(TERRAIN_CAMERA_CULLING_LAYERS[i,0]);
			 Hide(TERRAIN_CAMERA_CULLING_LAYERS[i,1]);
		
				if(TERRAIN_CAMERA_CULLING_LAYERS[i,0]==layer)
				{
					layer_index = i;
				}
		
		    //Disable collisions
		    CollisionControl("Player",TERRAIN_CAMERA_CULLING_LAYERS[i,1],true);
		 }
		
		 Show(TERRAIN_CAMERA_CULLING_LAYERS[layer_index,0]);
		 
		 // The resource layer becomes visible one frame end after the scene layer.
		 yield return new WaitForEndOfFrame();
		 Show(TERRAIN_CAMERA_CULLING_LAYERS[layer_index,1]);
		 //Enable collisions
		 CollisionControl("Player",TERRAIN_CAMERA_CULLING_LAYERS[layer_index,1],false);
		 
		yield return new WaitForEndOfFrame();
		// oldScenarioLayer keeps the previous current name.
		oldScenarioLayer = currentScenarioLayer;
		currentScenarioLayer = layer;
	}
	
	/// <summary>
	/// Sends HideScene to the scene at the current index and ShowScene to the one at the new index
	/// in the current level's array; equal indices mean no pending change and nothing is sent.
	/// </summary>
	void ShowNewGameScene()
	{
		if(debug)
			Debug.Log(name+" ShowNewGameScene()");
		
		
		int currentLevel = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel;
		
		if(currentSceneIndexInCurrentLevelSceneArray==newSceneIndexInCurrentLevelSceneArray)
			return;
		
		int sceneID = 0;
		
		switch(currentLevel)
		{
				case 0:
				{
					level1_ScenarioTxfArr[currentSceneIndexInCurrentLevelSceneArray].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					level1_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
					sceneID = level1_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].GetComponent<DalroraSceneResourceMgrScript>().sceneId;
				}
				break;
				
				case 1:
				{
					level2_ScenarioTxfArr[currentSceneIndexInCurrentLevelSceneArray].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					level2_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
					sceneID = level2_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].GetComponent<DalroraSceneResourceMgrScript>().sceneId;
				}
				break;	
				
				case 2:
				{
					level3_ScenarioTxfArr[currentSceneIndexInCurrentLevelSceneArray].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					level3_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
					sceneID = level3_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].GetComponent<DalroraSceneResourceMgrScript>().sceneId;
				}
				break;
				
				case 3:
				{
					level4_ScenarioTxfArr[currentSceneIndexInCurrentLevelSceneArray].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					level4_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
					sceneID = level4_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].GetComponent<DalroraSceneResourceMgrScript>().sceneId;
				}
				break;
				
				case 4:
				{
					level5_ScenarioTxfArr[currentSceneIndexInCurrentLevelSceneArray].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					level5_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
					sceneID = level5_ScenarioTxfArr[newSceneIndexInCurrentLevelSceneArray].GetComponent<DalroraSceneResourceMgrScript>().sceneId;
				}
				break;
		}
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes the maximum, so with three scenes the result is 0,
	/// 1 or 2; a draw equal to the current index cancels the change in TriggerScenarioChange.
	/// Levels outside 0 to 4 yield 0.
	/// </summary>
	int GenerateNewScenarioIndex()
	{
	  int currentLevel = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel;
	  int random = 0;
	  switch(currentLevel)
		{
				case 0:
				{
					random = Random.Range(0,level1_ScenarioTxfArr.Length);
				}
				break;
				
				case 1:
				{
					random = Random.Range(0,level2_ScenarioTxfArr.Length);
	 			}
				break;
				
				case 2:
				{
					random = Random.Range(0,level3_ScenarioTxfArr.Length);
				}
				break;
				
				case 3:
				{
					random = Random.Range(0,level4_ScenarioTxfArr.Length);
				}
				break;
				
				case 4:
				{
					random = Random.Range(0,level5_ScenarioTxfArr.Length);
				}
				break;
		}
		
		return random;
	}
	
	
	Transform GetCurrentScenarioTxf()
	{
		return GetScenarioTxf(currentSceneIndexInCurrentLevelSceneArray);
	}
	
	Transform GetNewScenarioTxf()
	{
		return GetScenarioTxf(newSceneIndexInCurrentLevelSceneArray);
	}
	
	/// <summary>
	/// Returns null for a level outside 0 to 4.
	/// </summary>
	Transform[] GetCurrentScenarioArr()
	{
	   int currentLevel = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel;
		
	   Transform[] scenarioTxfArr=null;	
         switch(currentLevel)
         {
				case 0:
				{
					scenarioTxfArr = level1_ScenarioTxfArr;
				}
				break;
				
				case 1:
				{
					scenarioTxfArr = level2_ScenarioTxfArr;
	 			}
				break;
				
				case 2:
				{
					scenarioTxfArr = level3_ScenarioTxfArr;
				}
				break;
				
				case 3:
				{
					scenarioTxfArr = level4_ScenarioTxfArr;
				}
				break;
				
				case 4:
				{
					scenarioTxfArr = level5_ScenarioTxfArr;
				}
				break;
		}
		return scenarioTxfArr;
  }
  
  
    /// <summary>
    /// scenarioIndex must lie within the level's array; a level outside 0 to 4 gives null.
    /// </summary>
    Transform GetScenarioTxf(int scenarioIndex)
	{
		int currentLevel = levelMgrTxf.GetComponent<DalroraLevelMgrScript>().currentLevel;
		
		Transform newScenarioTxf=null;
		switch(currentLevel)
		{
				case 0:
				{
					newScenarioTxf = level1_ScenarioTxfArr[scenarioIndex];
				}
				break;
				
				case 1:
				{
					newScenarioTxf = level2_ScenarioTxfArr[scenarioIndex];
				}
				break;	
				
				case 2:
				{
					newScenarioTxf = level3_ScenarioTxfArr[scenarioIndex];
				}
				break;
				
				case 3:
				{
					newScenarioTxf = level4_ScenarioTxfArr[scenarioIndex];
				}
				break;
				
				case 4:
				{
					newScenarioTxf = level5_ScenarioTxfArr[scenarioIndex];
				}
				break;
		}
		
		return newScenarioTxf;
	}
  
	/// <summary>
	/// Physics.IgnoreLayerCollision is set per layer pair, so it applies to every collider on those
	/// layers.
	/// </summary>
	void CollisionControl(string layer1,string layer2,bool bIgnore)
	{
		if(debug)
			Debug.Log(name+" CollisionControl:"+layer1+" :"+layer2+" Ignore:"+bIgnore);
		
		
		Physics.IgnoreLayerCollision(LayerMask.NameToLayer(layer1),LayerMask.NameToLayer(layer2),bIgnore);
	}
	
	void Show(string layer)
	{
		// Sets the layer's bit; NameToLayer gives -1 for an unknown name, and -1 & 31 is 31, so
		// that case sets bit 31.
		mainCamera.cullingMask |= 1 << (LayerMask.NameToLayer(layer) & 31);
		
		if(debug)
			Debug.Log("Showing Layer:"+layer);
	}
	
	void Hide(string layer)
	{
		// Clears the same bit that Show sets.
		mainCamera.cullingMask &= ~( 1 << (LayerMask.NameToLayer(layer) & 31));
		
		if(debug)
			Debug.Log("Hiding Layer:"+layer);
	}
	
	/// <summary>
	/// Stops the timer logic in Update; pending change flags are left as they are.
	/// </summary>
	public void EndGame()
	{
		 gamePlayTime = 0;
		 playing=false;
	}
	
	public void FinishGame()
	{
		if(debug)
			Debug.Log(TAG+" FinishGame()");
	}
	
	/// <summary>
	/// Returns both indices to 0 and clears every pending change and exit gate flag; resetGame lets
	/// Update leave IN_PROG if a change was underway.
	/// </summary>
	public void ResetGame()
	{
		if(debug)
			Debug.Log(TAG+" ResetGame()");
		 
		// Reset to Start state...
        newSceneIndexInCurrentLevelSceneArray =0;
        currentSceneIndexInCurrentLevelSceneArray =0;
		gamePlayTime = 0;
		
		 playing=false;
		
		 resetGame = true;
		 placeExitGameGate = false;
		 isGameExitGatePositioned = false;
		
		 triggerSceneGateChange=false;
		 waitforPlayerEnterToSceneGate=false;
		
		 notifyScenarioChanged=false;
	     repositionScenarioGate=false;
	  
	    // Hide Other Scenario(s)
		HideAllScenarioExceptDefault(); 
		// Show Default Scene...
		ShowDefaultScenario();
	}
	
	
	
	/// <summary>
	/// The exit gate goes onto the next allocated road block that has a gate anchor.
	/// </summary>
	public void GamePlaceExitGate()
	{
		Debug.Log(name+" GamePlaceExitGate()");
		placeExitGameGate = true;
	}
	 
	/// <summary>
	/// HideScene is sent to the current scene only.
	/// </summary>
	public void GameLastSteps()
	{
		Debug.Log(name+"GameLast Steps.. Disabling terrain repositioning");
		// Disable Repositioning of terrain resources..
		GetCurrentScenarioTxf().SendMessage("HideScene");
	}
	
	/// <summary>
	/// Hides every scene in the current level whose sceneId is not SCENARIO_ID_TERRAIN; terrain
	/// scenes are left as they are.
	/// </summary>
	void HideAllScenarioExceptDefault()
	{
		Debug.Log(name+"HideAllScenarioExceptDefault");
		Transform[] scenarioTxfArr = GetCurrentScenarioArr();
		 for(int i=0;i<scenarioTxfArr.Length;i++)
		 {
					if(scenarioTxfArr[i].GetComponent<DalroraSceneResourceMgrScript>().sceneId!=DalroraScenarioMgrScript.SCENARIO_ID_TERRAIN)
					{
		               scenarioTxfArr[i].SendMessage("HideScene",null,SendMessageOptions.DontRequireReceiver);
					}
		  }
	}
	
	/// <summary>
	/// Uses the scenarioTxfArr field rather than the current level's array, and selects the row 0
	/// culling layers.
	/// </summary>
	void ShowDefaultScenario()
	{
		Debug.Log(name+"ShowDefaultScenario");
		 EnableCameraCullingMask(TERRAIN_CAMERA_CULLING_LAYERS[DalroraScenarioMgrScript.SCENARIO_ID_TERRAIN,0]);
		 scenarioTxfArr[DalroraScenarioMgrScript.SCENARIO_ID_TERRAIN].SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
	}
	
	void ShowCurrentScene()
	{
	   Transform currentScenarioTxf = GetCurrentScenarioTxf();	
	   Debug.Log(name+"ShowCurrentScene(): Scene Name:"+currentScenarioTxf.name);
		
	  //Repositioning Current Scene....
       currentScenarioTxf.SendMessage("ShowScene",null,SendMessageOptions.DontRequireReceiver);
	}
	
	public void RevivePlayer()
	{
	
	}
	
	
	/// <summary>
	/// Restarts the idle timer from 0; state and flags are left as they are.
	/// </summary>
	public void PlayGame()
	{
		
		
		gamePlayTime =0;
		playing=true;
	}
	
	/// <summary>
	/// Returns false when the block has no gate anchor, leaving placeExitGameGate set so the next
	/// block is tried.
	/// </summary>
	public bool RepositionGameExitGate(Transform roadblockTxf)
	{
		if(debug)
			Debug.Log(name+" RepositionGameExitGate()");
	  
		Transform newSceneGatePositionTxf = roadblockTxf.GetComponent<RoadBasicBlock>().sceneGatePosTxf;
		
		   
		  if(newSceneGatePositionTxf==null)
		  {
		    return false;
		  }
		    
		  if(debug)
               Debug.Log(tag+" Adding Scenario Gate...");
		   
		  
		// Preserving World Rotation... 
  		 newSceneGatePositionTxf.parent=null;
		 gameExitGateTxf.position = newSceneGatePositionTxf.position;
		 gameExitGateTxf.rotation = newSceneGatePositionTxf.rotation;
		 newSceneGatePositionTxf.parent=roadblockTxf;
		   gameExitGateTxf.gameObject.SetActive(true);
		 
		  return true;
	}
	
	/// <summary>
	/// Places the warp gate only on a block tagged straight_00 that has a gate anchor, and only
	/// while repositionScenarioGate is set; success clears that flag and marks the block with
	/// isSceneGateAdded.
	/// </summary>
	public bool RepositionScenarioGate(Transform roadblockTxf)
	{
		
		// Cannot place gate on other than straight road...
		if( roadblockTxf.tag!="straight_00")
         return false;
		
		if(repositionScenarioGate==true)
		{
             Transform newSceneGatePositionTxf = roadblockTxf.GetComponent<RoadBasicBlock>().sceneGatePosTxf;
		   
		  if(newSceneGatePositionTxf==null)
		  {
		    return false;
		  }
		    
		  if(debug)
               Debug.Log(tag+" Adding Scenario Gate...");
		   
		  
		// Preserving World Rotation... 
		   warpGateTxf.parent=null;
		   warpGateTxf.position = newSceneGatePositionTxf.position;
		   newSceneGatePositionTxf.parent=null;
		   warpGateTxf.rotation = newSceneGatePositionTxf.rotation;
		   newSceneGatePositionTxf.parent=roadblockTxf;
		   
		   warpGateTxf.SendMessage("Show");
		   repositionScenarioGate=false;
		   roadblockTxf.GetComponent<RoadBasicBlock>().isSceneGateAdded=true;
		  return true;
		}
	   return false;
	}
	
	
	/// <summary>
	/// Ignored once the exit gate is placed, so no later block gets scene resources, hearts or
	/// blockers.
	/// </summary>
	public void ScenarioMgrRoadBlockAllocateResource(Transform roadblockTxf)
	{
		if(debug)
			Debug.Log("Dalrora Scenario Manager: ScenarioMgrRoadBlockAllocateResource():"+roadblockTxf.name);
		
		if(roadblockTxf==null)
			return;
		
		if(isGameExitGatePositioned==true)
			return;
		
		StartCoroutine(MyScenarioMgrRoadBlockAllocateResource(roadblockTxf));
	}
	
	/// <summary>
	/// After a frame end the current scene allocates resources on the block, and while a change is
	/// pending on another layer the new scene reallocates onto it too. Then either the exit gate is
	/// tried, or, if no scenario gate lands here, a queued heart is placed and the level manager
	/// allocates road blockers.
	/// </summary>
	IEnumerator MyScenarioMgrRoadBlockAllocateResource(Transform roadblockTxf)
	{
		if(debug)
			Debug.Log("Dalrora Scenario Manager: MyScenarioMgrRoadBlockAllocateResource():"+roadblockTxf.name);
		
		Transform currentScenarioTxf = GetCurrentScenarioTxf();
		Transform newScenarioTxf = GetNewScenarioTxf();
		
		Transform headRoadBlockTxf = null;
		
		yield return new WaitForEndOfFrame();
		// Re-Position New Resource for current scenario
       
		GetCurrentScenarioTxf().SendMessage("SceneMgrRoadBlockAllocResource",roadblockTxf);
		
		// Equal indices give the same transform and so the same layer, which skips this.
		if(newScenarioTxf.gameObject.layer!=currentScenarioTxf.gameObject.layer)
		{
		  newScenarioTxf.SendMessage("SceneMgrRoadBlockReallocResource",roadblockTxf);
		}
		
		
		// While the exit gate is pending, this block gets neither heart nor blockers, whether or
		// not the gate fits.
		if(placeExitGameGate==true)
		{
			bool isExitGateAdded = RepositionGameExitGate(roadblockTxf);
			
			if(isExitGateAdded==true)
			{
				placeExitGameGate = false;
				isGameExitGatePositioned = true;
			}
		}
		else if(RepositionScenarioGate(roadblockTxf)==false)
		{
		if(generateLife)	
		{ 	
			
			yield return new WaitForEndOfFrame();
			
			// The heart goes on the road generator's head block, which need not be roadblockTxf.
			headRoadBlockTxf = roadGeneratorTxf.GetComponent<RoadGenerator>().headRoadBlockTxf;
			
        	Vector3 pos = headRoadBlockTxf.GetComponent<RoadBasicBlock>().GetHeartPos();
			// Raised 4 units above the block's heart position, e.g. y 1.5 becomes 5.5.
			Vector3 newPos = new Vector3(pos.x,pos.y+4.0f,pos.z);
		 	
			yield return new WaitForEndOfFrame();
			
			myHeartTxf.gameObject.SetActive(true);
			yield return new WaitForEndOfFrame();
			
			// Detached before moving, then reparented under generatedheartsTxf.
			myHeartTxf.parent=null;
			myHeartTxf.position = newPos;
			myHeartTxf.rotation = Quaternion.identity;
			myHeartTxf.parent = generatedheartsTxf;
			
			generateLife = false;
			
		}		
		 yield return new WaitForEndOfFrame();
         levelMgrTxf.SendMessage("AllocateRoadBlockers",roadblockTxf);
		}
		yield return null;
		
	}
	
	
	/// <summary>
	/// Frees through the current scene only, then the level manager frees its blockers.
	/// </summary>
	public void ScenarioMgrRoadBlockFreeResource(Transform roadblockTxf)
	{
		if(debug)
			Debug.Log("Dalrora Scenario Manager: ScenarioMgrRoadBlockFreeResource():"+roadblockTxf.name);
	
	   Transform currentScenarioTxf = GetCurrentScenarioTxf();	
	   currentScenarioTxf.SendMessage("SceneMgrRoadBlockFreeResource",roadblockTxf);
	   levelMgrTxf.SendMessage("FreeRoadBlockers",roadblockTxf);
	}
	
	
	/// <summary>
	/// Random.Range with float arguments includes both ends, e.g. any value from 20 to 30 seconds.
	/// </summary>
	float GetScenarioChangeLimit()
	{
		return Random.Range(MIN_SCENARIO_CHANGE_TIME,MAX_SCENARIO_CHANGE_TIME);
	}
	
	/// <summary>
	/// Refuses while a change is pending; otherwise draws a new index and arms the gate flags only
	/// if it differs from the current one, so a refused draw leaves both indices equal.
	/// </summary>
	public bool TriggerScenarioChange()
	{
	  if(debug)
				Debug.Log(name+" TriggerScenarioChange()");
	  if(triggerSceneGateChange==true)
	  {
		 // Wait till the pending change get resolved..
		 Debug.Log(name+" Not Changing Scenario as Current one yet to be changed");
		 return false;
	  }
	   // Generate New Scene Id...
	   newSceneIndexInCurrentLevelSceneArray = GenerateNewScenarioIndex();
		
	  if(currentSceneIndexInCurrentLevelSceneArray == newSceneIndexInCurrentLevelSceneArray)
	  {
						// dont allow same terrain as the previous....
						if(debug)
							Debug.Log(name+" Current Scene ID is same as new Scene ID. Scenario Change cancelled..");
						
						return false;
	  }
	 
	  triggerSceneGateChange=true;
	  waitforPlayerEnterToSceneGate=true;
	  return true;
	}
	
	// Scenario Change Activation
	public void ChangeGameScenario()
	{
		if(debug)
			Debug.Log("Scenario Manager Script: Changing Game Scenario...");
		
		// A Player entering the warp gate sends this; nothing happens unless a change was
		// triggered.
		if(triggerSceneGateChange==true)
		{
		   StartCoroutine(MyChangeGameScenario());
		}
	}
	
	/// <summary>
	/// The first run swaps scenes, switches culling to the layer named by the new scene object's
	/// layer, makes the new index current and raises notifyScenarioChanged. Every run then clears
	/// triggerSceneGateChange and passes the current scene's sceneId to the sound manager.
	/// </summary>
	IEnumerator MyChangeGameScenario()
	{
		if(debug)
			Debug.Log("Scenario Manager Script: Changing Game Scenario ID:"+newSceneIndexInCurrentLevelSceneArray);
		
		if(waitforPlayerEnterToSceneGate==false)
		{
		  if(debug)
              Debug.Log(name+" Returning without change scenario as wait is not expected..");
		}
		else
		{
		waitforPlayerEnterToSceneGate=false;
		 ShowNewGameScene();
		 yield return new WaitForEndOfFrame();
		// Switch based on New Scene..
		  Transform newScenarioTxf = GetNewScenarioTxf();
		
		 // The new scene GameObject's layer name must appear in the table's first column, or row 0
		 // is shown.
		 EnableCameraCullingMask( LayerMask.LayerToName(newScenarioTxf.gameObject.layer));
		
		// Set after a frame end, so until then road blocks still see the change as pending.
		currentSceneIndexInCurrentLevelSceneArray = newSceneIndexInCurrentLevelSceneArray;
		
		notifyScenarioChanged = true;
		warpGateTxf.SendMessage("InitializeParent");
		}
		
		triggerSceneGateChange=false;
		
		int actualSceneIndex = GetScenarioTxf(currentSceneIndexInCurrentLevelSceneArray).GetComponent<DalroraSceneResourceMgrScript>().sceneId;
		
		gameSoundMgrTxf.GetComponent<BrapsGameSoundSceneScript>().NotifyScenarioChangeGameSound(actualSceneIndex);
		yield return null;
	}
		 
	
	// Update is called once per frame
	void Update () {
		
	  // Nothing runs while not playing, so EndGame and ResetGame freeze the state machine.
	  if(playing==true)
	  {	
		switch(SCENARIO_STATE)
		{
			case SCENARIO_STATE_IDLE:
		
							gamePlayTime += Time.deltaTime;
		
							// The timer is reset before TriggerScenarioChange, so a cancelled draw
							// waits a whole new interval, e.g. 20 to 30 more seconds.
							if(gamePlayTime > MAX_LIMIT && !triggerSceneGateChange)
							{
							   gamePlayTime = 0;
							   // Notification completed...		
		                       notifyScenarioChanged = false;
							   
							   MAX_LIMIT = GetScenarioChangeLimit();
							 
							  if(TriggerScenarioChange()==true)
							  {
							   // Only a successful trigger arms the gate and moves to IN_PROG; a
							   // refused one keeps counting in IDLE.
							   repositionScenarioGate = true;
		 					   SCENARIO_STATE = SCENARIO_STATE_IN_PROG;
							  }
							}
	    break;
		
			case SCENARIO_STATE_IN_PROG:
		    
		    					// Confirm Scenario Changed..		
		                        if(notifyScenarioChanged)
		                        {
		                            // A finished change returns to idle with the timer at 0.
		                            SCENARIO_STATE=SCENARIO_STATE_IDLE;
			                        notifyScenarioChanged = false;
			                        gamePlayTime = 0;
		                        }
		
								// Reset Game
								if(resetGame)
								{
									// A reset during a change also returns to idle.
									resetGame = false;
		                           // Notification completed...		
		                           notifyScenarioChanged = false;
									
									SCENARIO_STATE = SCENARIO_STATE_IDLE;
								}
		
			break;
		}
	  }
	}
}
