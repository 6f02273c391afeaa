/*
 * Keeps a 3x3 set of terrain blocks laid out around the player so the ground seems endless, and
 * shows or hides the whole set by moving blocks between layers. Update runs a small state machine
 * (idle, in progress, displayed, hidden). While displayed, it casts a ray down from the player's
 * terrain sensor, and when the block hit is not the current centre it starts UpdateGrid to rotate
 * the grid's rows and columns and move the recycled edge blocks ahead of the player. Setup runs as
 * chained coroutines and SendMessage calls: InitGrid fills the grid from the three inspector rows,
 * then InitGridPositions lays the blocks out around the player. isUpgradingGrid is the shared busy
 * flag: it is raised before these coroutines start and cleared when they finish, and the raycast
 * is skipped while it is set.
 */
using UnityEngine;
using System.Collections;

public class DalroraInfiniteTerrainScript : MonoBehaviour {

	public bool objPosIsCenter = true;
    /// <summary>
    /// Side length of one square block in world units; every layout offset is a multiple of it, so
    /// with 200 neighbouring block origins sit 200 apart on x or z.
    /// </summary>
    public float width = 200;
    private const int STATE_IDLE=0;
    private const int STATE_IN_PROG=1;
    private const int STATE_DISPLAYED=2;
    private const int STATE_HIDDEN=3;
    public bool isDefaultScene = false;
    public Transform playerTxf;
    private Transform playerTerrainSensorTxf;
    /// <summary>
    /// Inspector rows of three blocks each: row 0 becomes the +z edge and row 2 the -z edge, and
    /// index 0 in each row is the -x side.
    /// </summary>
    public Transform[] FirstRowTxfs;
    public Transform[] SecondRowTxfs;
    public Transform[] ThirdRowTxfs;
    public Transform centerTxf;
    /// <summary>
    /// Bounds the show and hide loops over the grid, which is fixed at 3x3.
    /// </summary>
    public int MAX_ITEMS = 3;
    /// <summary>
    /// Working layout as grid[row,col], with [1,1] the block under the player; UpdateGrid swaps
    /// entries around, so the inspector arrays only give the starting order.
    /// </summary>
    private Transform[,] grid = new Transform[3,3];
    /// <summary>
    /// Requested visibility; Update compares it with the current state to decide whether to show or
    /// hide.
    /// </summary>
    public bool showScene = true;
    private string TAG;
    public bool debug = false;
    private int myState;
    /// <summary>
    /// Layer the blocks are put back on when shown, taken from this object's own layer in Start.
    /// </summary>
    private int myLayerID;
    private int layerMask;
    /// <summary>
    /// Seconds spent in the current state; it is reset when a show starts and when display begins.
    /// </summary>
    private float time;
    /// <summary>
    /// Busy flag, set while a coroutine is showing, hiding, laying out or rearranging the grid; the
    /// displayed state does no raycast until it is cleared.
    /// </summary>
    private bool isUpgradingGrid;
    RaycastHit hit;
    
    void Start () 
    {
		TAG = name;
        // InitGrid runs synchronously inside the coroutine before its first yield, so the grid is
        // already filled when the hide below walks it.
        InitTerrainGrids();
        myLayerID=gameObject.layer;
        // The mask is built from the terrain, sea and water layers, so the sensor ray only reports
        // hits on ground blocks and water.
        if(layerMask==0)
            layerMask =  1 << LayerMask.NameToLayer("terrain_01") |
                         1 << LayerMask.NameToLayer("terrain_02") |
                         1 << LayerMask.NameToLayer("terrain_03")  |
                         1 << LayerMask.NameToLayer("sea") | 1 << LayerMask.NameToLayer("Water");

        // Non-default scenes start hidden; the default scene is shown straight away through
        // SendMessage.
        if(!isDefaultScene)
            TerrainHideScene();
        else
            transform.SendMessage("TerrainShowScene");
    }
	void Update () 
    {
        time+=Time.deltaTime;

        // The sensor transform is fetched from the player's race controller and retried each frame
        // until it is set.
        if(playerTerrainSensorTxf == null)
            playerTerrainSensorTxf = playerTxf.GetComponent<BrapsThirdPersonRaceControllerRootScript>().dalroraPlayerTerrainSensorTxf;

        switch(myState)
        {
            // Idle waits for showScene; once it is true, the show starts (which also
            // re-initialises the grid) and the state moves to in-progress with the timer cleared.
            case STATE_IDLE:
                if(debug)
                    Debug.Log(name+" STATE_IDLE");
                if(showScene)
                {
                    isUpgradingGrid = true;
                    TerrainShowScene();
                    myState=STATE_IN_PROG;
                    time=0.0f;
                }

                break;

            case STATE_IN_PROG:
                if(debug)
                    Debug.Log(name+" STATE_PROG");
                // Display begins only after more than one second in progress and once the layout
                // coroutines have cleared the busy flag.
                if(time>1 && !isUpgradingGrid)
                {
                    myState=STATE_DISPLAYED;
                    time=0.0f;
                }

                break;
            case STATE_DISPLAYED:
                if(debug)
                    Debug.Log(name+"STATE_DISPLAYED");
                // A hide request switches the layers off and passes through the hidden state back
                // to idle, where the set waits for showScene again.
                if(!showScene)
                {
                    if(debug)
                     Debug.Log("TerrainHide()");

                    TerrainHideScene();
                    myState=STATE_HIDDEN;
                }
                else if(!isUpgradingGrid)
                {
                    if(debug)
                        Debug.Log(TAG + "CenterTxf: Name:"+centerTxf.name);

                    Vector3 sensorDown = playerTerrainSensorTxf.TransformDirection(Vector3.down);
                
                    // The ray follows the sensor's own down axis for at most 60 units, so a tilted
                    // sensor probes at that tilt.
                    if (Physics.Raycast(playerTerrainSensorTxf.position, sensorDown, out hit, 60,layerMask))
                    {
                        if(debug)
                            Debug.DrawRay(playerTerrainSensorTxf.position, sensorDown * hit.distance, Color.yellow);
                        if(debug)
                            Debug.Log("Terrain Sensor: Hit the terrain:"+hit.transform.name);
                        if(debug)
                            PrintBlock("Center",centerTxf);

                        // Standing on any block other than the centre means the player crossed a
                        // block edge; the hit block's stored indices tell UpdateGrid which way.
                        if(centerTxf!=hit.transform)
                        {
                            isUpgradingGrid = true;
                            StartCoroutine(UpdateGrid(hit.transform));                            
                        }
                    }
                    else
                    {
                        if(debug)
                            Debug.DrawRay(playerTerrainSensorTxf.position, sensorDown * 25, Color.white);
                        // With no ground below, the state returns to idle, which re-runs the show
                        // and the full layout around the player's current position.
                        isUpgradingGrid = true;
                        myState = STATE_IDLE;
                    }
                }

                break;

            case STATE_HIDDEN:
                if(debug)
                    Debug.Log(name+" STATE_HIDDEN");
                myState=STATE_IDLE;

                break;
            default:

                break;
        }

        
	}
    public void TerrainHideScene()
    {
        if(debug)
			Debug.Log(name+" TerrainHideScene()");
        
        showScene = false;
        StartCoroutine(MyTerrainHideScene());
    }
    IEnumerator MyTerrainHideScene()
    {
        if(debug)
            Debug.Log(TAG+"HideScene");

        // Each block and its direct children go to the invisible layer, one grid row per frame;
        // empty grid slots are skipped.
        for (int i=0;i<MAX_ITEMS;i++)
        {
            for(int j=0;j<MAX_ITEMS;j++)
            {
                if(grid[i,j]!=null)
                {
                    grid[i,j].gameObject.layer = LayerMask.NameToLayer("invisible");

                    foreach(Transform txf in grid[i,j])
                        txf.gameObject.layer = LayerMask.NameToLayer("invisible");
                }
            }
            yield return new WaitForEndOfFrame();
        }
        isUpgradingGrid=false;
        yield return null;
    }

    public void TerrainShowScene()
    {
        isUpgradingGrid = true;
        StartCoroutine(MyTerrainShowScene());
    }
    IEnumerator MyTerrainShowScene()
    {
        if(debug)
            Debug.Log(TAG+"ShowScene");

        // Unlike the hide, this loop expects every grid slot to be set; it restores the layer
        // recorded in Start on each block and its direct children.
        for (int i=0;i<MAX_ITEMS;i++)
        {
            for(int j=0;j<MAX_ITEMS;j++)
            {
                grid[i,j].gameObject.layer = myLayerID;
                              
                foreach(Transform txf in grid[i,j])
                    txf.gameObject.layer = myLayerID;
            }
        }
        // Re-running the grid setup resets the layout to the inspector order around the player;
        // the busy flag stays set until MyInitGridPositions clears it.
        transform.SendMessage("InitTerrainGrids");       
        showScene = true;
        yield return null;
    }

    private void InitTerrainGrids()
    {
        StartCoroutine(MyInitTerrainGrids());
    }
    IEnumerator MyInitTerrainGrids()
    {
        if(debug)
            Debug.Log(TAG+" InitTerrainGrids()");

        InitGrid();
        // The centre reference and the positions are set one frame after the grid is filled.
        yield return new WaitForEndOfFrame();
    
        centerTxf=SecondRowTxfs[1];
        transform.SendMessage("InitGridPositions");
        
        yield return null;
    }
    private void InitGrid()
    {
        if(debug)
            Debug.Log(TAG+"Init Grid");

        grid[0,0] = FirstRowTxfs[0] ; grid[0,1] = FirstRowTxfs[1] ; grid[0,2] = FirstRowTxfs[2];
        grid[1,0] = SecondRowTxfs[0] ; grid[1,1] = SecondRowTxfs[1] ; grid[1,2] = SecondRowTxfs[2];
        grid[2,0] = ThirdRowTxfs[0] ; grid[2,1] = ThirdRowTxfs[1] ; grid[2,2] = ThirdRowTxfs[2];
        
        GridSetBlockIndices();

    }

    private void GridSetBlockIndices()
    {
        if(debug)
            Debug.Log(TAG+" GridSetBlockIndices");
        for (int i=0;i<3;i++)
        {
            for(int j=0;j<3;j++)
            {     
                // Each block records its own row and column so that a raycast hit on it maps back
                // to its grid slot; this has to be redone after every rearrangement.
                grid[i,j].GetComponent<DalroraCurrentSceneBlockInfoScript>().SetIndices(i,j);
                if(debug)
                    Debug.Log(TAG+ " Setting indices i:"+i+" j:"+j+ "Block :"+grid[i,j].name);
                if(debug)
                    Debug.Log(TAG+ " Retrived indices i:"+i+" j:"+j+ "Block :"+grid[i,j].name);       
            }
        }
    }
    private void InitGridPositions()
    {
        StartCoroutine(MyInitGridPositions());
    }
    IEnumerator MyInitGridPositions()
    {
        if(debug)
            Debug.Log(TAG+" InitGridPositions");
        
        centerTxf = grid[1,1];
        // The centre block keeps its own height and is placed half a width back from the player on
        // x and z: with the player at (1000, y, 1000) and width 200, it goes to (900, y, 900).
        centerTxf.position = new Vector3(playerTxf.position.x-(width/2),grid[1,1].position.y,playerTxf.position.z-(width/2));

        // Rows are placed one per frame: row 0 one width toward +z and row 2 one width toward -z,
        // with column i offset by (i-1)*width on x, so with the centre at (900, y, 900) grid[0,0]
        // lands at (700, y, 1100).
        for (int i=0;i<3;i++)
            grid[0,i].position = new Vector3(centerTxf.position.x+((i*width)-(width)),centerTxf.position.y,(centerTxf.position.z+(width)));
        yield return new WaitForEndOfFrame();
        
        for (int i=0;i<3;i++)
            grid[1,i].position = new Vector3(centerTxf.position.x+((i*width)-(width)),centerTxf.position.y,centerTxf.position.z);
        yield return new WaitForEndOfFrame();

        for (int i=0;i<3;i++)
            grid[2,i].position = new Vector3(centerTxf.position.x+((i*width)-(width)),centerTxf.position.y,centerTxf.position.z-(width));
        
        grid[1,1]=centerTxf;
        isUpgradingGrid=false;
        yield return null;
    }

    private void PrintBlock(string des,Transform currentBlockTxf)
    {
        Vector2 indices = currentBlockTxf.GetComponent<DalroraCurrentSceneBlockInfoScript>().GetIndices();
        if(debug)
            Debug.Log(TAG+ " "+ des+ " Name:"+ currentBlockTxf.name +" indices i:"+indices.x+" j:"+indices.y);
    }
    /// <summary>
    /// Rotates the grid so that the hit block's row and column become the middle ones, then
    /// re-stamps the indices and moves only the edge rows or columns that changed, spreading the
    /// work over several frames.
    /// </summary>
    IEnumerator UpdateGrid(Transform currentBlockTxf)
    {
        if(debug)
            Debug.Log(TAG+" Upgrade Grid: "+ currentBlockTxf.name);
        
        // These indices were stamped by GridSetBlockIndices, so they describe the layout before
        // this move.
        Vector2 currentblockGridIndices = currentBlockTxf.GetComponent<DalroraCurrentSceneBlockInfoScript>().GetIndices();
        int i = (int)currentblockGridIndices.x;
        int j = (int)currentblockGridIndices.y;
        if(debug)
            Debug.Log(TAG + "Current Block Indeices: i=" +  i +"j:"+j);

        Transform[] tempRowTxf = new Transform[3];
        bool isRow= false;
        bool isCol=false;
        // When i is 0 (the player moved onto the +z row), the rows cycle as new row1 = old row0,
        // new row0 = old row2 and new row2 = old row1, so the row left behind is recycled ahead; i
        // equal to 2 is the mirror case.
        if(i!=1) //roww change
        {
            if(debug)
                Debug.Log(TAG+"Row is changed .. :"+i);
            isRow = true;
            for(int col=0;col<3;col++)
            {
                tempRowTxf[col] = grid[i,col];
            }
            yield return new WaitForEndOfFrame();
            if(i==0)
            {
                for(int k=0;k<3;k++)
                    grid[0,k] = grid[2,k];
                for(int k=0;k<3;k++)
                    grid[2,k] = grid[1,k];
            }
            yield return new WaitForEndOfFrame();
            if(i==2)
            {
                for(int k=0;k<3;k++)
                    grid[2,k] = grid[0,k];
                for(int k=0;k<3;k++)
                    grid[0,k] = grid[1,k];
            }
            for(int k=0;k<3;k++)
                grid[1,k] = tempRowTxf[k];
        }

        yield return new WaitForEndOfFrame();
        // The row shuffle does not change columns, so j still names the hit block's column; j
        // equal to 0 cycles columns toward -x the same way, and j equal to 2 toward +x.
        if(j!=1) //col change
        {
            if(debug)
                Debug.Log(TAG+ "col is changed .. :"+j);
            isCol = true;
            Transform[] tempColTxf = new Transform[3];
            for(int row = 0; row<3 ; row++)
            {
                tempColTxf[row] = grid[row,j];
            }

            yield return new WaitForEndOfFrame();
            if(j==0)
            {
                for(int k=0;k<3;k++)
                     grid[k,0] = grid[k,2];
                for(int k=0;k<3;k++)
                     grid[k,2] = grid[k,1];
            }
            yield return new WaitForEndOfFrame();
            if(j==2)
            {
                for(int k=0;k<3;k++)
                     grid[k,2] = grid[k,0];

                for(int k=0;k<3;k++)
                     grid[k,0] = grid[k,1];
            }
            
            for(int row=0;row<3;row++)
                 grid[row,1] = tempColTxf[row];
        }

        yield return new WaitForEndOfFrame();
        // Indices are rewritten before the next raycast can run, because the busy flag stays set
        // until the end of this coroutine.
        GridSetBlockIndices();
        yield return new WaitForEndOfFrame();
        centerTxf = grid[1,1];    
        if(debug)
            Debug.Log(TAG+"Center changed to :"+centerTxf.name);
        // Only edge rows or columns move, because the new middle row or column is made of blocks
        // already one width from the new centre; a diagonal step moves rows first, then columns.
        if(isRow)
            GridSetBlockPositionRows();
        yield return new WaitForEndOfFrame();

        if(isCol)
            GridSetBlockPositionCols();
        
        isUpgradingGrid=false;
        yield return null;
    }

    /// <summary>
    /// Columns 0 and 2 go one width to -x and +x of the centre; the z offset (1-i)*width puts row 0
    /// at +z and row 2 at -z, so with width 200 row 0 gets +200 on z.
    /// </summary>
    private void GridSetBlockPositionCols()
    {
        // col 0
         for (int i=0;i<3;i++)
         {
              grid[i,0].position =  new Vector3((centerTxf.position.x)-(width),centerTxf.position.y,(centerTxf.position.z)+(((2-i)*width)-(width)));
         }
         // col 2
         for(int j=0;j<3;j++)
         {
             grid[j,2].position =  new Vector3((centerTxf.position.x)+(width),centerTxf.position.y,(centerTxf.position.z)+(((2-j)*width)-(width)));
         }
    }
    /// <summary>
    /// Rows 0 and 2 go one width to +z and -z of the centre, with x offsets of -width, 0 and +width
    /// across the columns.
    /// </summary>
    private void GridSetBlockPositionRows()
    {
        // row 0
         for (int i=0;i<3;i++)
         {
            grid[0,i].position =  new Vector3((centerTxf.position.x)+((i*width)-(width)),centerTxf.position.y,(centerTxf.position.z)+(width));

         }
         // row 2
         for(int j=0;j<3;j++)
         {
             grid[2,j].position =  new Vector3((centerTxf.position.x)+((j*width)-(width)),centerTxf.position.y,(centerTxf.position.z)-(width));
         }
    }
}
