using UnityEngine;

/// <summary>
/// Pool of the free road blocks: they wait hidden as children of this object (their parentTxf)
/// until the road generator takes one, and come back here when the player has passed them.
/// </summary>
public class FreeRoadBlockManagerScript : MonoBehaviour {

	public bool debug = false;

	// Use this for initialization
	void Start () {
		if(!debug)
			debug = DalroraDebugTraceMgrScript.ROAD_GENERATOR_TRACE;
	}

	/// <summary>
	/// Takes a random free block and shows it with its coins; null when the pool is empty.
	/// </summary>
	public Transform AllocateRoadBlock() {
		if(transform.childCount == 0)
			return null;

		Transform roadBlockTxf = transform.GetChild(Random.Range(0, transform.childCount));
		RoadBasicBlock roadBlock = roadBlockTxf.GetComponent<RoadBasicBlock>();
		roadBlock.DisplayRoadBlock();
		roadBlock.coinArrTxf.gameObject.SetActive(true);
		// Coins picked up on an earlier ride of this block are shown again
		foreach(Transform coinTxf in roadBlock.coinArrTxf)
			coinTxf.gameObject.layer = LayerMask.NameToLayer("coin");

		if(debug)
			Debug.Log(name + " AllocateRoadBlock():" + roadBlockTxf.name + " tag:" + roadBlockTxf.tag);
		return roadBlockTxf;
	}

	public void DeAllocateRoadBlock(Transform roadBlockTxf) {
		if(debug)
			Debug.Log(name + " DeAllocateRoadBlock():" + roadBlockTxf.name);
		roadBlockTxf.GetComponent<RoadBasicBlock>().FreeRoadBlock();
	}
}
