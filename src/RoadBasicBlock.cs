/*
 * One segment of the generated road: endPoint marks where the next segment joins, and
 * nextRoadBlockGO links to that segment, forming a chain. Blocks not tagged start_road begin
 * hidden, and freeing one moves it back to the origin of parentTxf. A start_road block stays in
 * place and only has its flags reset.
 */
using UnityEngine;

public class RoadBasicBlock : MonoBehaviour
{
    public Transform startRoadPositionMarkerTxf;
    public Transform endPoint;
    public Transform parentTxf;
    public GameObject blockPrefab;
    public Vector3 myJoinPos;
    public Quaternion myJoinRot;
    public string endPointDir = "up";
    public string myDir = "up";
    public GameObject nextRoadBlockGO;
    public bool used = false;
    public Transform coinArrTxf;
    public Transform sceneGatePosTxf;
    public Transform randomScenarioTxf;
    public bool isSceneGateAdded = false;
    public Transform blockerPosTxf;

    void Start()
    {
        // Only the start road shows its mesh and coins from the first frame; other blocks stay
        // hidden until DisplayRoadBlock.
        if (transform.tag != "start_road")// set the start road tag in this name
        {
            coinArrTxf.gameObject.SetActive(false);
            blockPrefab.GetComponent<MeshRenderer>().enabled = false;
        }
    }

    public void DisplayRoadBlock()
    {
        blockPrefab.GetComponent<MeshRenderer>().enabled = true;
    }

    public Vector3 GetHeartPos()
    {
        return endPoint.position;
    }

    public void EnableStartRoadCoins()
    {
        coinArrTxf.gameObject.SetActive(true);
    }

    public void FreeRoadBlock()
    {
        if (transform.tag != "start_road")// set the start road tag in this name
        {
            nextRoadBlockGO = null;
            transform.parent = parentTxf;
            transform.localPosition = new Vector3(0, 0, 0);
            transform.localEulerAngles = new Vector3(0, 0, 0);
            nextRoadBlockGO = null;
            blockPrefab.GetComponent<MeshRenderer>().enabled = false;
        }
        // These flags reset for every block, the start road included, so it can be reused after a
        // game reset.
        used = false;
        isSceneGateAdded = false;
    }

}
