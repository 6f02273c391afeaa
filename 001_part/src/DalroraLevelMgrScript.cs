using UnityEngine;

/// <summary>
/// Holds the level being played (0 based; callers add 1 for the level number) and the distance
/// ridden in the run, which grows with each road block the player enters.
/// </summary>
public class DalroraLevelMgrScript : MonoBehaviour {

	public int currentLevel = 0;
	public float distance = 0;
	public UILabel distanceUIlabel;
	public bool debug = false;

	static DalroraLevelMgrScript levelMgr;

	void Awake () {
		levelMgr = this;
	}

	// Use this for initialization
	void Start () {
		if(!debug)
			debug = DalroraDebugTraceMgrScript.LEVEL_MGR;
	}

	public static int GetGameLevel() {
		return levelMgr.currentLevel;
	}

	public void UpdateDistance(float distanceInc) {
		distance += distanceInc;
		if(debug)
			Debug.Log(name + " UpdateDistance():" + distance);
		UpdateDistanceLabel();
	}

	public void ResetGame() {
		distance = 0;
		UpdateDistanceLabel();
	}

	void UpdateDistanceLabel() {
		if(distanceUIlabel != null)
			distanceUIlabel.text = ((int)distance).ToString();
	}
}
