/*
 * Places pooled scenery objects along road blocks, releases them again, and forwards scene show
 * and hide requests. A road block's randomScenarioTxf holds sides, each side holds rows, and each
 * row holds position transforms. Allocation walks these positions and, with a probability set by
 * sceneId, moves a random child of resourcePoolTxf under a position and sends it AllocResource.
 * Freeing first gathers every object under those positions, then sends each one FreeResource. Each
 * public entry point checks its inputs and starts a coroutine that waits a frame between most
 * steps, spreading the work over many frames.
 */
using UnityEngine;
using System.Collections;

public class DalroraSceneResourceMgrScript : MonoBehaviour {

    		/// <summary>
    		/// Chooses the placement probability in AllocateRoadScenarioResource and whether
    		/// IncreaseDistance shifts objects sideways.
    		/// </summary>
    		public int sceneId;
		
		public Transform skyboxMgrTxf;		
    		/// <summary>
    		/// Unplaced resources are its direct children; placing one reparents it away, so
    		/// childCount falls as resources are placed.
    		/// </summary>
    		public Transform resourcePoolTxf;
    
    		public Material myTerrainMaterial;
    		public Material[] skyBoxMaterial;
    
    		private string TAG;
    		public bool debug=false;
    
    		/// <summary>
    		/// Sideways distance for scenes where IncreaseDistance holds; the realloc path
    		/// overwrites it with a random value that later calls keep.
    		/// </summary>
    		public float offSetDistance=60f;
    
	// Use this for initialization
	void Start () {
        	TAG = transform.name;
        	// An inspector setting of true wins; otherwise the shared SCENE_MGR flag decides.
        	if(debug==false)
            		debug = DalroraDebugTraceMgrScript.SCENE_MGR;
    	}

    public void ShowScene()
	{
        	if(debug)
            		Debug.Log(transform.name + "ShowScene()");
        
         	if(skyBoxMaterial.Length>0)
        	{
            		// The integer Random.Range excludes its upper bound, so any material can be
            		// chosen; only its name is sent.
            		Material skyMaterial = skyBoxMaterial[Random.Range(0, skyBoxMaterial.Length)];
            		skyboxMgrTxf.SendMessage("ShowSkyBox", skyMaterial.name);
        	}
        
        	// DontRequireReceiver lets scenes without a terrain handler skip this silently.
        	transform.SendMessage("TerrainShowScene", SendMessageOptions.DontRequireReceiver);
    	}
    
    public void HideScene()
	{
        	if(debug)
            		Debug.Log(transform.name + "HideScene()");
        
        	transform.SendMessage("TerrainHideScene", SendMessageOptions.DontRequireReceiver);
    	}
    
    	private bool AllocateRoadScenarioResource()
	{
        	bool ret = false;
        
        	// Random.Range(0, 10) gives 0 to 9. Scenes 1 and 2 therefore place an object only on
        	// 9, a 1 in 10 chance, and other scenes on 6 to 9, a 4 in 10 chance.
        	switch (sceneId)
        	{
            		case 1:
                		ret = (Random.Range(0, 10) > 8)? true: false;
                		break;
            		case 2:
                		ret = (Random.Range(0, 10) > 8)? true: false;
                		break;
            		default:
                		ret = (Random.Range(0, 10) > 5)? true: false;
                		break;
        	}
        
        	return ret;
	}
    
	private bool IncreaseDistance()
	{
		bool ret=false;
	
		// Only scenes 2 and 5 shift placed objects sideways.
		if(sceneId==2)
			ret=true;
	
		if(sceneId==5)
			ret=true;

		return ret;
	}

    	private IEnumerator MySceneMgrRoadBlockAllocResource(Transform roadBlockTxf)
	{
        	
		int MAX_RES_COUNT=Random.Range(3,6);
        	int count=0;
		// Requires a RoadBasicBlock on the road block; the public wrapper has already rejected a
		// null randomScenarioTxf.
		Transform randomeScenarioResTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
        
        	// Enumerating a Transform visits its direct children, giving sides, then rows, then
        	// positions.
        	foreach (Transform sideTxf in randomeScenarioResTxf)
        	{
			foreach (Transform row in sideTxf)
			{
		   		count=0;
		    
		   		foreach (Transform rbPosTxf in row)
		   		{
		       			// Every position costs at least one frame, even when nothing is placed.
		       			yield return new WaitForEndOfFrame();
		       
		       			if(debug)
		           			Debug.Log(TAG + " Allocating resource for roadposition:" + rbPosTxf.name + "Road Block:" + randomeScenarioResTxf.parent.transform.name);
		   
		       			Transform resourceBlockTxf=null;
		       
		   
		   
		       			if(AllocateRoadScenarioResource()==true)
					{
						 yield return new WaitForEndOfFrame();
		           
						// The position is activated so that an object placed under it can be
						// active in the hierarchy.
						rbPosTxf.gameObject.SetActive(true);
		               		
						yield return new WaitForEndOfFrame();
						
						if (resourcePoolTxf.childCount > 0)
						{
							// The upper bound is exclusive, so every pooled child can be picked.
							int resIndex = Random.Range(0, resourcePoolTxf.childCount);
							resourceBlockTxf = resourcePoolTxf.GetChild(resIndex);
						}
						
						// With an empty pool the position stays active but receives nothing.
						if(resourcePoolTxf.childCount == 0 && debug==true)
							Debug.Log(TAG + " The resource count in resourcePool is Zero.. Checkout");
		           
						if(debug==true)
							Debug.Log(TAG + " Allocated resource block Txf:" + resourceBlockTxf + ",  from resourcepool : count:" + resourcePoolTxf.childCount);
		           
						if (resourceBlockTxf != null)
						{
							if(debug)
				   				Debug.Log(TAG + "Resource Block Name:" + resourceBlockTxf.name);
				
							yield return new WaitForEndOfFrame();
		                
						 	resourceBlockTxf.gameObject.SetActive(true);
							
							yield return new WaitForEndOfFrame();
							
							// Reparenting removes the object from the pool, so a later pick cannot
							// return it while it stays placed.
							resourceBlockTxf.parent = rbPosTxf;
							// AllocResource needs a receiver on the placed object, which is told
							// its position.
							resourceBlockTxf.SendMessage("AllocResource", rbPosTxf);
							
							// Example: with offSetDistance 60, a position tagged left puts the
							// object at local x -60, and any other tag at 60; local y and z are
							// kept.
							if (IncreaseDistance()==true)
							{			
								if (rbPosTxf.tag == "left")
									resourceBlockTxf.localPosition=new Vector3(-1f * offSetDistance, resourceBlockTxf.localPosition.y,resourceBlockTxf.localPosition.z);
								else    
									resourceBlockTxf.localPosition=new Vector3(1f * offSetDistance, resourceBlockTxf.localPosition.y,resourceBlockTxf.localPosition.z);
			   				}
						}
					}
		       
		   		}//Foreach position iteration
			}//-For each row iteration
        	}//Foreach side iteration
        
        	yield return null;
    	}
    
    	/// <summary>
    	/// Returns early when the block has no randomScenarioTxf. Otherwise placement runs over the
    	/// following frames, so this returns before any object is placed.
    	/// </summary>
    	public void SceneMgrRoadBlockAllocResource(Transform roadBlockTxf)
	{
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockAllocResource(): roadBlockTxf is:" + roadBlockTxf);

        
		Transform randomeScenarioResTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
        
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockAllocResource() resourcesPositionsTxf:" + randomeScenarioResTxf);
        
        	if(null==randomeScenarioResTxf)
        	{
            		return;
        	}
        
       		StartCoroutine(MySceneMgrRoadBlockAllocResource(roadBlockTxf));
    	}
    
	/// <summary>
	/// Same walk as the first allocation, but each placement in an offset scene draws a new
	/// distance, and the run ends with a 0.1 second wait.
	/// </summary>
	private IEnumerator MySceneMgrRoadBlockReallocResource(Transform roadBlockTxf)
	{
	
		 if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockReallocResource(): roadBlockTxf is:" + roadBlockTxf);

        
		 Transform randomeScenarioResTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
        
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockReallocResource() resourcesPositionsTxf:" + randomeScenarioResTxf);
        
		Transform resourceBlockTxf=null;

		
        	foreach (Transform sideTxf in randomeScenarioResTxf)
        	{
            		foreach (Transform row in sideTxf)
            		{   
		   		foreach (Transform rbPosTxf in row)
		   		{
		       
						if(debug)
							Debug.Log(TAG + " SceneMgrRoadBlockReallocResource: Allocating resource for roadposition:" + rbPosTxf.name + "Road Block:" + randomeScenarioResTxf.parent.transform.name);
						// Cleared for each position so that an empty pool cannot make a position
						// reuse the previous position's object.
						resourceBlockTxf=null;
    		   
						yield return new WaitForEndOfFrame();
						 if(AllocateRoadScenarioResource()==true)
						{
		           		
							 rbPosTxf.gameObject.SetActive(true);
							
							yield return new WaitForEndOfFrame();
						
							if (resourcePoolTxf.childCount > 0)
							{
								int resIndex = Random.Range(0, resourcePoolTxf.childCount);
								resourceBlockTxf = resourcePoolTxf.GetChild(resIndex);
							}
						
		           		
								if(debug==true)
									Debug.Log(TAG + " SceneMgrRoadBlockReallocResource:  Allocated resource block Txf:" + resourceBlockTxf + ",  from resourcepool : count:" + resourcePoolTxf.childCount);		       
		       
		       
								if (resourceBlockTxf != null)
								{
									if(debug)
										Debug.Log(TAG + " SceneMgrRoadBlockReallocResource: Resource Block Name:" + resourceBlockTxf.name);
				
									yield return new WaitForEndOfFrame();
									resourceBlockTxf.gameObject.SetActive(true);
			                
									yield return new WaitForEndOfFrame();
							
									resourceBlockTxf.parent = rbPosTxf;
									resourceBlockTxf.SendMessage("AllocResource", rbPosTxf);
									
									if (IncreaseDistance()==true)
									{
			   							if(debug==true)
			   								Debug.Log(transform.name + " IncreaseDistance is True and Tag:" + rbPosTxf.tag);

			   							// The integer overload gives 25 to 119. The value is
			   							// stored in the field, so first allocations made
			   							// afterwards use it too.
			   							offSetDistance=UnityEngine.Random.Range(25,120);
			   
										if (rbPosTxf.tag == "left")
											resourceBlockTxf.localPosition=new Vector3(-1f * offSetDistance, resourceBlockTxf.localPosition.y,resourceBlockTxf.localPosition.z);
			   							else
											resourceBlockTxf.localPosition=new Vector3(1f * offSetDistance, resourceBlockTxf.localPosition.y,resourceBlockTxf.localPosition.z);
			   							
									}
								}
						}
					}//-For each position iteration
            		}//-For each row iteration
			}//-Foreach side Iteration
        
        	yield return new WaitForSeconds(0.1f);
    	}
    
	
    
    	/// <summary>
    	/// Gives up when the pool is missing or the block has no randomScenarioTxf, logging only in
    	/// debug mode.
    	/// </summary>
    	public void SceneMgrRoadBlockReallocResource(Transform roadBlockTxf)
	{
        	if(resourcePoolTxf==null)
        	{
            		if(debug)
                		Debug.Log(TAG + " SceneMgrRoadBlockReallocResource: resourcePoolTxf is Null:");
            		return;
        	}
        
        	Transform roadResourcePositionsTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
        
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockReallocResource() resourcesPositionsTxf:" + roadResourcePositionsTxf);
        
        	if(null==roadResourcePositionsTxf)
        	{
            		return;
        	}
        
        	StartCoroutine(MySceneMgrRoadBlockReallocResource(roadBlockTxf));
    	}
    
    
    
    	private IEnumerator MySceneMgrRoadBlockFreeResource(Transform roadBlockTxf)
	{
        	if(debug)
           	 Debug.Log(TAG + " MySceneMgrRoadBlockFreeResource() and roadBlockTxf:" + roadBlockTxf);
        
        	Transform roadRsrcPosTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
        
        	// Objects are gathered before any is freed, so FreeResource handlers that move them
        	// cannot disturb the walk over positions.
        	System.Collections.Generic.Queue<Transform> myQueue = new System.Collections.Generic.Queue<Transform>();
        
        	foreach (Transform sideTxf in roadRsrcPosTxf)
        	{
            		foreach (Transform row in sideTxf)
            		{
		    		foreach (Transform rbPosTxf in row)
		    		{
		        		// Each object under a position also triggers one InitPosition on that
		        		// position, so a position holding two objects gets two, and an empty
		        		// position gets none.
		        		for (int i = 0; i < rbPosTxf.childCount; i++)
		        		{
		            			myQueue.Enqueue(rbPosTxf.GetChild(i));
		            			yield return new WaitForEndOfFrame();
		            			rbPosTxf.SendMessage("InitPosition", SendMessageOptions.DontRequireReceiver);
		        		}
			    	}
		    		yield return new WaitForEndOfFrame();
			}
			}
		yield return new WaitForEndOfFrame();

        
        	Transform myRoadBlockResourceTxf = null;
        
		while(myQueue.Count>0)
		{
		    	
		    	myRoadBlockResourceTxf=myQueue.Dequeue();
		    
		    	if(debug)
				Debug.Log(transform.name + " FreeResource() for :" +  myRoadBlockResourceTxf.name);
		    
		    	// move object to invisible layer first 
		    	if(myRoadBlockResourceTxf.gameObject.activeInHierarchy == false)
		    	{
				MakeResourceInvisible(myRoadBlockResourceTxf);
				myRoadBlockResourceTxf.gameObject.SetActive(true);
		        	yield return new WaitForEndOfFrame();
		    	}
		    	// Sent without DontRequireReceiver, so every gathered object needs a FreeResource
		    	// handler.
		    	myRoadBlockResourceTxf.SendMessage("FreeResource");
		   
		    	yield return new WaitForEndOfFrame();
		}
		yield return null;
    	}
    

	/// <summary>
	/// Applies the "invisible" layer to the object and every descendant, inactive ones included, as
	/// the block is still inactive here.
	/// </summary>
	private void MakeResourceInvisible(Transform txf)
	{
		// The project must define a layer named invisible; NameToLayer returns -1 otherwise.
		txf.gameObject.layer = LayerMask.NameToLayer("invisible");
		Transform[] allChildren = txf.gameObject.GetComponentsInChildren<Transform>(true);
		foreach (Transform child in allChildren)
		{
			child.gameObject.layer = txf.gameObject.layer;
		}	
	}
    
    	/// <summary>
    	/// Checks the pool and the block's randomScenarioTxf before starting the coroutine; freeing
    	/// then completes over later frames.
    	/// </summary>
    	public void SceneMgrRoadBlockFreeResource(Transform roadBlockTxf)
	{
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockFreeResource() and roadBlockTxf:" + roadBlockTxf);
        
        	if(resourcePoolTxf==null)
        	{
            		if(debug)
                		Debug.Log(TAG + " resourcePoolTxf is Null:");
            
            		return;
        	}
        
		        	
		Transform roadResourcePositionsTxf =  roadBlockTxf.GetComponent<RoadBasicBlock>().randomScenarioTxf;
                
        	if(debug)
            		Debug.Log(TAG + " SceneMgrRoadBlockFreeResource() for roadblockTxf:" + roadBlockTxf.name + " resourcePositinTxf is:" + roadResourcePositionsTxf);
        
        	if(null==roadResourcePositionsTxf)
        	{
            		return;
        	}
        
       		StartCoroutine(MySceneMgrRoadBlockFreeResource(roadBlockTxf));

    	}
    
    
};
