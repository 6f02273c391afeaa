/*
 * Places a pooled scenery piece inside its current parent, giving flying pieces a random offset
 * and yaw chosen by their tag, and returns the piece to its pool with its recorded layer restored.
 * The layer is read in Start, so SetDefaultLayer, ShowMe and FreeResource depend on Start having
 * run first.
 */
using UnityEngine;

public class DalroraResourceBlockScript : MonoBehaviour {
    
    private Vector3 initialPos = new Vector3(0.0f,0.0f,0.0f);
    private Vector3 initialLocalPos = new Vector3(0.0f,0.0f,0.0f);
    private Quaternion initialRot = Quaternion.identity;
    /// <summary>
    /// Resting local offset given to every piece before any tag-based placement.
    /// </summary>
    private Vector3 InitLocalPos = new Vector3(0,-0.5f,0);
    private bool debug = false;

    public bool IsFlyingResource = false;
    public Transform ResourcePoolTxf;
    
	void OnEnable()
    {
	}
	// Use this for initialization
	void Start () 
    {
        debug = DalroraDebugTraceMgrScript.SCENE_MGR;
        initialLayer = gameObject.layer;
	}
	
    public void AllocResource(Transform posPointTxf)
    {
        int roll = 0; 

        if(debug)
            Debug.Log("DalroraResourceBlockScript: AllocResource for :"+ posPointTxf.parent.transform.name);

        if(posPointTxf == null)
           return;
        
        transform.localPosition = InitLocalPos;
        // Only flying pieces are moved further; each Rotate adds to the rotation the piece already
        // has.
        if(IsFlyingResource)
        {
            if(tag == "cloud")
            {
                transform.localPosition = new Vector3(Random.Range(-20f,20f),Random.Range(-20f,40f),Random.Range(-2f,2f));
                transform.Rotate(0,Random.Range(0f,360f),0);
            }
            else if (tag == "bird")
            {
                transform.localPosition = new Vector3(Random.Range(-6f,6f),Random.Range(2f,10f),0);
                transform.Rotate(0,Random.Range(0f,360f),0);
            }
            else if(tag == "asteriod" )
            {
                // The integer overload excludes the upper bound, so roll is 0 to 9.
                roll = Random.Range(0,10);
                // roll>5 is true for 6..9, so about 40% of pieces go above and 60% below.
                if(roll>5)
                    transform.localPosition = new Vector3(0,Random.Range(12f,45f),0);
                else
                    transform.localPosition = new Vector3(0,Random.Range(-5f,-45f),0);

                // Heights above 20 or below -18 keep their y and get an integer x from -100 to 99;
                // heights in between are replaced by a spot like the jet's, with y an integer from
                // 12 to 64.
                if(transform.localPosition.y > 20 || transform.localPosition.y < -18)
                    transform.localPosition = new Vector3(Random.Range(-100,100),transform.localPosition.y,Random.Range(-1f,1f));
                else
                    transform.localPosition = new Vector3(Random.Range(-120f,125f),Random.Range(12,65),0);
                transform.Rotate(0,Random.Range(0f,360f),0);
            }
            else if(tag == "jet")
            {
                transform.localPosition = new Vector3(Random.Range(-120f,125f),Random.Range(12,65),0);
                transform.Rotate(0,Random.Range(0f,360f),0);
            }
            else if(tag == "flying_island" )
            {   
                roll = Random.Range(0,10);
                if(roll>5)
                    transform.localPosition = new Vector3(0,Random.Range(16f,45f),0);
                else
                    transform.localPosition = new Vector3(0,Random.Range(-10f,-45f),0);

                transform.Rotate(0,Random.Range(0f,360f),0);
            }
            else
            {
                // Other flying tags only get a height from -4 to 40, with no change to yaw.
                transform.localPosition = new Vector3(0,Random.Range(-4f,40f),0);
            }
        }
      
    }

   

    private int  initialLayer;
    public void SetDefaultLayer()
    {
        Transform myTxf = transform;
        
        myTxf.gameObject.layer = initialLayer;
        // GetComponentsInChildren includes this transform and every active descendant, so the
        // whole hierarchy ends up on the one recorded layer.
        foreach (Transform childTxf in myTxf.gameObject.GetComponentsInChildren<Transform>())
        {
            childTxf.gameObject.layer = myTxf.gameObject.layer;
      
        }
    }    
    // A road blocker taken from its pool is shown with its own layers
    public void ShowMe()
    {
        SetDefaultLayer();
    }

    public void FreeResource()
    {
        if(debug)
            Debug.Log(name+ "FreeResource();"+transform.name);
        // Reparenting keeps the world position, so the local position is zeroed afterwards to
        // place the piece at the pool's origin.
        transform.parent = ResourcePoolTxf;
        transform.localPosition = initialPos;
        SetDefaultLayer();
    }
   
}
