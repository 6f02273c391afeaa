using UnityEngine;

/// <summary>
/// Holds the level being played (0 based; callers add 1 for the level number) and the distance
/// ridden in the run, which grows with each road block the player enters.
/// </summary>
public class DalroraLevelMgrScript : MonoBehaviour {

	public int currentLevel = 0;
	public float distance = 0;
	public UILabel distanceUIlabel;
	public Transform roadBlockersMgrTxf;
	public Transform scenarioMgrTxf;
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

	// The artifact generator is placed on the road ahead as the scenario manager places a heart
	public void GenerateArtifact(Transform artifactGeneratorTxf) {
		scenarioMgrTxf.GetComponent<DalroraScenarioMgrScript>().GenerateLife(artifactGeneratorTxf);
	}

	// A new road block gets a blocker of this level on its blocker position
	public void AllocateRoadBlockers(Transform roadblockTxf) {
		Transform blockerPosTxf = roadblockTxf.GetComponent<RoadBasicBlock>().blockerPosTxf;
		if(blockerPosTxf != null)
			roadBlockersMgrTxf.GetComponent<BrapsRoadBlockersMgrScript>().AssignRoadblocker(blockerPosTxf);
	}

	// A passed road block gives its blockers back to their pools
	public void FreeRoadBlockers(Transform roadblockTxf) {
		Transform blockerPosTxf = roadblockTxf.GetComponent<RoadBasicBlock>().blockerPosTxf;
		if(blockerPosTxf == null)
			return;
		Transform[] blockerTxfs = new Transform[blockerPosTxf.childCount];
		for(int i=0;i<blockerTxfs.Length;i++)
			blockerTxfs[i] = blockerPosTxf.GetChild(i);
		foreach(Transform blockerTxf in blockerTxfs)
			blockerTxf.SendMessage("FreeResource");
	}

	void UpdateDistanceLabel() {
		distanceUIlabel.text = ((int)distance).ToString();
	}
}
