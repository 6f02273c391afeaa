using UnityEngine;

/// <summary>
/// One road position marker (tagged road_position_mark) under a road block's marker group: the
/// road's lean at this point and the next marker of the same block (null at the block's end).
/// </summary>
public class DalroraRoadMarkerInfoScript : MonoBehaviour 
{
	// Lean of the road in degrees divided by 100; the auto-ride multiplies it by 100.
	public float tilt = 0.0f;
	public Transform next;

	// The road block holding this marker: markers sit two levels below it.
	public Transform GetMyRoadBlockTxf()
	{
		return transform.parent.parent;
	}
}
