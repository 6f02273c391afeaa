/*
 * Places obstacles on road positions according to the current game level. Each level maps to an
 * array of pool transforms, and a random pool is picked from it. One of that pool's children is
 * then moved under the given position, so a pool's children are its free obstacles and taking one
 * shrinks the pool. Center and side requests use separate arrays and separate coroutines, which
 * differ only in where their waits fall. An empty pool falls back to rockPoolsTxf, and if that is
 * empty too, nothing is placed.
 */
using UnityEngine;
using System.Collections;

public class BrapsRoadBlockersMgrScript : MonoBehaviour 
{
	public Transform roadBlockersPoolTxf;
	public Transform rockPoolsTxf;
    public Transform barrelPoolsTxf;
	public Transform[] gameLevel_1_BlockerPoolArr;
    public Transform[] gameLevel_2_BlockerPoolArr;
    public Transform[] gameLevel_3_BlockerPoolArr;
    public Transform[] gameLevel_4_BlockerPoolArr;
    public Transform[] gameLevel_5_BlockerPoolArr;

    public Transform[] centerBlockersPool_L2_TxfArr;
    public Transform[] centerBlockersPool_L3_TxfArr;
    public Transform[] centerBlockersPool_L4_TxfArr;
    public Transform[] centerBlockersPool_L5_TxfArr;


	public bool debug=true;
	public float Y_OFFSET=1000f;
    private string TAG="none";
	
	void Start () 
	{
		// Tags every debug log line with this object's name.
		TAG = name;
	}

    public void AssignCenterRoadblocker(Transform roadblockerPosTxf)
    {
        // The level index is shifted by one for the switch. GetGameLevel returning 0 hits case 1
        // and places no center blocker, 1 uses the L2 array, and so on up to 4, which uses L5. Any
        // other value falls to default and places nothing.
        int gameLevel = DalroraLevelMgrScript.GetGameLevel();
        if (debug)
        {
            Debug.Log(TAG+ " AssignCenterRoadblocker () : blockerTxf:" + roadblockerPosTxf.name+" blocker Pos Tag:"+roadblockerPosTxf.tag+" ---  Game Level ID:" + gameLevel);
        }

        Transform centerRoadblocker_PoolTxf = null;
        
        switch (gameLevel + 1)
        {
            case 1:
                {

                    break;
                }
            case 2:
                {
                    // Random.Range with ints excludes the upper bound, so the index runs from 0 to
                    // Length-1; the array for the active level must hold at least one pool.
                    centerRoadblocker_PoolTxf = centerBlockersPool_L2_TxfArr[Random.Range(0, centerBlockersPool_L2_TxfArr.Length)];
                    break;
                }
            case 3:
                {
                    centerRoadblocker_PoolTxf = centerBlockersPool_L3_TxfArr[Random.Range(0, centerBlockersPool_L3_TxfArr.Length)];
                    break;
                }
            case 4:
                {
                    centerRoadblocker_PoolTxf = centerBlockersPool_L4_TxfArr[Random.Range(0, centerBlockersPool_L4_TxfArr.Length)];
                    break;
                }
            case 5:
                {
                    centerRoadblocker_PoolTxf = centerBlockersPool_L5_TxfArr[Random.Range(0, centerBlockersPool_L5_TxfArr.Length)];
                    break;
                }
            default:
                {
                    centerRoadblocker_PoolTxf = null;
                }
                break;
        }
        if (centerRoadblocker_PoolTxf != null)
        {
            AllocateResourceFromPoolCenter(roadblockerPosTxf, centerRoadblocker_PoolTxf);
        }

    }

	public void AssignRoadblocker(Transform roadblockerPosTxf)
	{
		int gameLevel= DalroraLevelMgrScript.GetGameLevel();
		if(debug)
        {
			Debug.Log(TAG+ " AssignRoadblocker () : blockerTxf:" + roadblockerPosTxf.name+" blocker Pos Tag:"+roadblockerPosTxf.tag+" ---  Game Level ID:" + gameLevel);
        }

        // Uses the same level mapping as the center variant, but the chosen pool is written into
        // the roadBlockersPoolTxf field, replacing whatever it held; level index 0 sets it to
        // null.
        switch (gameLevel+1) 
        {
            case 1:
                {
                    roadBlockersPoolTxf = null;
                    break;
                }
            case 2:
                {
                    roadBlockersPoolTxf = gameLevel_2_BlockerPoolArr[Random.Range(0, gameLevel_2_BlockerPoolArr.Length)];
                    break;
                }
            case 3:
                {
                    roadBlockersPoolTxf = gameLevel_3_BlockerPoolArr[Random.Range(0, gameLevel_3_BlockerPoolArr.Length)];
                    break;
                }
            case 4:
                {
                    roadBlockersPoolTxf = gameLevel_4_BlockerPoolArr[Random.Range(0, gameLevel_4_BlockerPoolArr.Length)];
                    break;
                }
            case 5:
                {
                    roadBlockersPoolTxf = gameLevel_5_BlockerPoolArr[Random.Range(0, gameLevel_5_BlockerPoolArr.Length)];
                    break;
                }
            default:
                {
                    roadBlockersPoolTxf = null;
                }
                break;
        }
        if(roadBlockersPoolTxf!=null)
		{
            AllocateResourceFromPool(roadblockerPosTxf, roadBlockersPoolTxf);
		}
		
	}

	
    public void AllocateResourceFromPoolCenter(Transform posTxf,Transform poolTxf)
    {
        StartCoroutine(MyAllocateResourceFromPoolCenter(posTxf,poolTxf));
    }

    IEnumerator MyAllocateResourceFromPoolCenter(Transform posTxf, Transform poolTxf)
    {
        // The center variant waits before reading the pool, so it counts the children as they
        // stand 0.1 s after the request.
        yield return new WaitForSeconds(0.1f);
        int childrenCount = poolTxf.childCount;
        
        if (childrenCount == 0)
        {
            poolTxf = rockPoolsTxf;
        }

        if (poolTxf.childCount > 0)
        {
            int childIndex = Random.Range(0, poolTxf.childCount);

            yield return new WaitForEndOfFrame();
                
            Transform blockerTxf = poolTxf.GetChild(childIndex);
            
            yield return new WaitForEndOfFrame();
            

            // Reparenting takes the blocker out of the pool, so later requests see one fewer
            // child; x and z are zeroed to centre it on the position while its own height is kept.
            blockerTxf.parent = posTxf;
            blockerTxf.localPosition = new Vector3(0, blockerTxf.localPosition.y, 0);
             blockerTxf.localEulerAngles = new Vector3(0, 0, 0);
            yield return new WaitForEndOfFrame();

            // This is sent without DontRequireReceiver, so each pooled blocker needs a ShowMe
            // receiver or Unity logs an error.
            blockerTxf.SendMessage("ShowMe");

            yield return new WaitForEndOfFrame();
        }

        yield return null;
    }

    public void AllocateResourceFromPool(Transform posTxf,Transform poolTxf)
    {
        StartCoroutine(MyAllocateResourceFromPool(posTxf,poolTxf));
    }

    /// <summary>
    /// Same as the center variant, but shows the blocker before moving it.
    /// </summary>
    IEnumerator MyAllocateResourceFromPool(Transform posTxf,Transform poolTxf)
    {
        // Here the pool and the child are chosen at once, and the 0.1 s wait comes only after the
        // pick.
        int childrenCount = poolTxf.childCount;

        if (childrenCount == 0)
        {
            poolTxf = rockPoolsTxf;
        }

        if (poolTxf.childCount > 0)
        {
            int childIndex = Random.Range(0, poolTxf.childCount);

			Transform blockerTxf = poolTxf.GetChild(childIndex);
            yield return new WaitForSeconds(0.1f);
            blockerTxf.SendMessage("ShowMe");

			// Placement matches the center variant: the blocker leaves the pool, is centred on x
			// and z, keeps its height and has its rotation cleared.
			blockerTxf.parent = posTxf;
			blockerTxf.localPosition = new Vector3(0,blockerTxf.localPosition.y,0);
			blockerTxf.localEulerAngles = new Vector3(0,0,0);
        }
    }
}
