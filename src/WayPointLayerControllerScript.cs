using UnityEngine;

/// <summary>
/// One layer of waypoints; hands out their indices in turn, wrapping to 0.
/// </summary>
public class WayPointLayerControllerScript : MonoBehaviour {

	public Transform[] wayPointArr;
	private int index = 0;

	public int GetWayPointIndex() {
		int currentIndex = index;
		index = (index + 1) % wayPointArr.Length;
		return currentIndex;
	}

	public Transform GetTransform(int wayPointIndex) {
		return wayPointArr[wayPointIndex];
	}
}
