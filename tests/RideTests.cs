/*
 * Builds the riding game in RideScene and drives it through the root's Trigger methods and Host
 * time. The player root is the hub, wired to its controllers, a road of two chained start blocks
 * with a pool of tagged blocks, two scenery scenes, a warp gate and music. Play runs the start-up
 * frames and the welcome and play calls, and each RideScene test calls it before any ride step.
 * Enter fires a block's entry trigger against the collision detector; this is how the tests make
 * the road take its next block from the pool. Reset is checked to put position, score, distance,
 * road and scenery back.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Tests {

// The riding scene's objects, wired as the inspector would
class RideScene {
	public BrapsThirdPersonRaceControllerRootScript root;
	public BrapsThirdPersonMainControllerScript main;
	public DalroraMotorCycleEngineScript engine;
	public BrapsTPSRotateControllerScript rotator;
	public BrapsGameStatusScript status;
	public DalroraScoreMgrScript score;
	public DalroraLevelMgrScript level;
	public BrapsPlayerCollisionDetectorScript detector;
	public RoadGenerator road;
	public FreeRoadBlockManagerScript pool;
	public RoadBasicBlock[] startRoads = new RoadBasicBlock[2];
	public DalroraScenarioMgrScript scenario;
	public DalroraSceneResourceMgrScript[] scenes = new DalroraSceneResourceMgrScript[2];
	public DalroraScenarioGateChildScript warpGate;
	public BrapsGameSoundSceneScript sound;
	public Camera camera;

	/// <summary>
	/// Parent and tag are set only when given, so Go(name) makes an untagged root object.
	/// </summary>
	internal static GameObject Go(string name, Transform parent = null, string tag = null) {
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component {
		return Go(name, parent).AddComponent<T>();
	}

	// A road block: mesh, coins, end point 100 ahead, gate anchor 50 ahead, entry trigger two levels down
	public int scenerySlots;

	/// <summary>
	/// The tag is both the object's name and its tag, and the endless-road test reads a block's
	/// turn from that tag. parentTxf is the pool whether the block starts there or on the road. The
	/// entry collider lives at entries/entry, the path Enter looks up. scenerySlots must be set
	/// before the call, because each block takes its slot count from it.
	/// </summary>
	RoadBasicBlock Block(string tag, Transform parent, Transform poolTxf) {
		var b = Go(tag, parent, tag).AddComponent<RoadBasicBlock>();
		b.parentTxf = poolTxf;
		b.blockPrefab = Go("mesh", b.transform);
		b.blockPrefab.AddComponent<MeshRenderer>();
		b.coinArrTxf = Go("coins", b.transform).transform;
		Go("coin", b.coinArrTxf, "coin");
		b.endPoint = Go("end", b.transform).transform;
		b.endPoint.localPosition = new Vector3(0, 0, 100);
		b.sceneGatePosTxf = Go("gate_pos", b.transform).transform;
		b.sceneGatePosTxf.localPosition = new Vector3(0, 0, 50);
		Go("entry", Go("entries", b.transform).transform, "entry").AddComponent<MeshCollider>();
		// Roadside scenery slots: side, row, slot
		b.randomScenarioTxf = Go("scenery", b.transform).transform;
		var row = Go("row", Go("left", b.randomScenarioTxf).transform).transform;
		// Every slot is tagged "left" and sits under scenery/left/row; with zero slots the row is
		// empty.
		for (int i = 0; i < scenerySlots; i++)
			Go("slot" + i, row, "left");
		return b;
	}

	public static RideScene Build(params string[] poolTags) {
		return Build(0, poolTags);
	}

	/// <summary>
	/// scenerySlots is stored before any Block call, so every block, the start roads included, gets
	/// the same number of slots. poolTags makes one pool block per entry, and a tag may repeat.
	/// </summary>
	public static RideScene Build(int scenerySlots, params string[] poolTags) {
		var s = new RideScene();
		s.scenerySlots = scenerySlots;
		var handles = Add<BrapsTransformHandleMgrScript>("transform_mgr");
		handles.TransformArr = new Transform[14];

		s.root = Go("player_root", null, "Player").AddComponent<BrapsThirdPersonRaceControllerRootScript>();
		var rootTxf = s.root.transform;
		rootTxf.gameObject.AddComponent<Rigidbody>();
		var cc = rootTxf.gameObject.AddComponent<CharacterController>();
		rootTxf.gameObject.AddComponent<MeshCollider>();
		s.root.dalroraPlayerTerrainSensorTxf = Go("terrain_sensor", rootTxf).transform;
		s.root.dalroraPlayerTerrainSensorTxf.localPosition = new Vector3(0, 10, 0);
		s.root.artifactMgrTxf = Go("artifact_mgr").transform;

		// Rider and bike
		var models = Add<DalroraPlayerModelsMgrScript>("player_models_mgr", rootTxf);
		// The bike is tagged with the id DalroraGameSettingScript reports as current. It is kept
		// inactive while its model and wheel collider are added.
		var bikeGo = Go("bike", models.transform, DalroraGameSettingScript.GetCurrentBikeId());
		bikeGo.SetActive(false);
		var bike = bikeGo.AddComponent<DalroraBikeAnimatorScript>();
		bike.bikeModelTxf = Go("bike_model", bikeGo.transform).transform;
		Go("wheel", bike.bikeModelTxf).AddComponent<MeshCollider>();
		bikeGo.SetActive(true);
		models.bikeModelsArr = new Transform[] { bikeGo.transform };
		models.currentBikeTxf = bikeGo.transform;
		models.BikeMountPointTxf = Go("bike_mount", rootTxf).transform;
		models.playerMountPointTxf = Go("player_mount", bikeGo.transform).transform;
		models.playerParentTxf = Go("player_parent", rootTxf).transform;
		var rider = Go("rider");
		rider.SetActive(false);
		rider.AddComponent<Animator>();
		rider.AddComponent<DalroraRagDollMgrScript>();
		rider.AddComponent<DalroraPlayerAnimatorScript>();
		models.playerPrefabArr = new Transform[] { rider.transform };

		s.score = Add<DalroraScoreMgrScript>("score_mgr");
		s.score.scoreUIlabel = Add<UILabel>("score_label");
		s.level = Add<DalroraLevelMgrScript>("level_mgr");
		s.level.distanceUIlabel = Add<UILabel>("distance_label");
		s.status = Add<BrapsGameStatusScript>("game_status");

		s.engine = Add<DalroraMotorCycleEngineScript>("engine", rootTxf);
		s.engine.debug = false;
		s.engine.playerRootTxf = rootTxf;
		s.engine.playerCC = cc;
		s.engine.transformHandleMgrTxf = handles.transform;

		s.main = Add<BrapsThirdPersonMainControllerScript>("main_controller", rootTxf);
		s.main.playerRootTxf = rootTxf;
		s.main.scoreManagerTxf = s.score.transform;
		s.main.motorCycleEngineTxf = s.engine.transform;

		s.rotator = Add<BrapsTPSRotateControllerScript>("rotate_controller", rootTxf);
		s.rotator.playerTxf = rootTxf;
		var keyboard = Add<BrapsThirdPersonRaceKeyboardScript>("keyboard", rootTxf);
		keyboard.playerRotateControllerTxf = s.rotator.transform;
		s.main.InputControllerTxf = keyboard.transform;

		s.detector = Add<BrapsPlayerCollisionDetectorScript>("collision_detector", rootTxf);
		s.detector.gameObject.AddComponent<MeshCollider>();
		s.detector.gameObject.AddComponent<AudioSource>();
		s.detector.tranformMgrTxf = handles.transform;
		s.detector.dalroraLevelMgrTxf = s.level.transform;
		s.detector.mainPlayerControllerTxf = s.main.transform;

		// Road: two start roads in a chain, the pool and the start road hider
		s.pool = Add<FreeRoadBlockManagerScript>("free_road_blocks");
		s.road = Add<RoadGenerator>("road_generator");
		for (int i = 0; i < 2; i++) {
			s.startRoads[i] = s.Block("start_road", s.road.transform, s.pool.transform);
			// The start roads sit at z 0 and 100, and each block's end point is 100 ahead, so
			// start road 0 ends where start road 1 begins.
			s.startRoads[i].transform.position = new Vector3(0, 0, 100 * i);
		}
		s.startRoads[0].nextRoadBlockGO = s.startRoads[1].gameObject;
		foreach (string tag in poolTags)
			s.Block(tag, s.pool.transform, s.pool.transform);
		// Start road 0 is start, current and last used; start road 1 is head, the block whose end
		// point the next added block is placed on.
		s.road.startRoadBlockTxf = s.road.lastUsedRoadBlockTxf = s.road.currentRoadBlockTxf = s.startRoads[0].transform;
		s.road.headRoadBlockTxf = s.startRoads[1].transform;
		s.road.freeRoadBlockManagerTxf = s.pool.transform;
		s.road.transformHandleMgrTxf = handles.transform;
		var entryMgr = Add<DalroraHideEntryAndStartupRoadsScript>("entry_mgr");
		// The endless-road test expects start road 0 to be hidden after ten blocks and both start
		// roads to be shown after reset.
		entryMgr.entryTxfs = new Transform[] { s.startRoads[0].transform, s.startRoads[1].transform };
		s.road.entryManagerTxf = entryMgr.transform;

		// Scenery: a terrain scene and a sea scene, sky box, warp gate, music
		s.camera = Add<Camera>("main_camera");
		var skybox = Add<BrapsSkyboxDynamicLoaderScript>("skybox_mgr");
		skybox.mySkyboxesMaterial = new Material[10];
		skybox.gameObject.AddComponent<DalroraSkyBokMgrScript>();
		string[] layers = { "terrain_01", "sea" };
		for (int i = 0; i < 2; i++) {
			s.scenes[i] = Add<DalroraSceneResourceMgrScript>(layers[i]);
			s.scenes[i].gameObject.layer = LayerMask.NameToLayer(layers[i]);
			// sceneId is 0 for the terrain and 4 for the sea, and each scene's layer is the one
			// named after it.
			s.scenes[i].sceneId = 4 * i;
			s.scenes[i].skyboxMgrTxf = skybox.transform;
			s.scenes[i].skyBoxMaterial = new Material[0];
		}
		var water = new Material(Shader.Find("Mobile/Skybox"));
		water.name = "Water";
		// Only the sea scene has a sky material, named Water; the terrain scene's list is empty.
		s.scenes[1].skyBoxMaterial = new Material[] { water };
		s.sound = Add<BrapsGameSoundSceneScript>("game_sound");
		s.sound.gameObject.AddComponent<AudioSource>();
		s.sound.sceneMusicArr = new AudioClip[5];
		for (int i = 0; i < 5; i++)
			s.sound.sceneMusicArr[i] = new AudioClip();
		s.warpGate = Add<DalroraScenarioGateChildScript>("warp_gate");
		s.warpGate.myParentTxf = Go("warp_gate_parent").transform;
		s.warpGate.entryTxf = Go("gate_entry", s.warpGate.transform).transform;
		s.warpGate.exitTxf = Go("gate_exit", s.warpGate.transform).transform;
		var gateSensor = Add<DalroraScenarioMgrWarpGateScript>("warp_sensor", s.warpGate.transform);
		gateSensor.gameObject.AddComponent<MeshCollider>();
		gateSensor.warpGateTxf = s.warpGate.transform;
		s.scenario = Add<DalroraScenarioMgrScript>("scenario_mgr");
		s.scenario.levelMgrTxf = s.level.transform;
		s.scenario.roadGeneratorTxf = s.road.transform;
		s.scenario.scenarioTxfArr = new Transform[] { s.scenes[0].transform };
		// Index 1 of the level-one array is the sea, the index the warp test expects after passing
		// the gate.
		s.scenario.level1_ScenarioTxfArr = new Transform[] { s.scenes[0].transform, s.scenes[1].transform };
		s.scenario.skyBoxMgrTxf = skybox.transform;
		s.scenario.mainCamera = s.camera;
		s.scenario.warpGateTxf = s.warpGate.transform;
		s.scenario.gameSoundMgrTxf = s.sound.transform;
		gateSensor.scenarioMgrTxf = s.scenario.transform;

		// Three handle slots are filled here, once their objects exist, and the other eleven stay
		// null.
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT] = rootTxf;
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SCENARIO_MGR] = s.scenario.transform;
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_DALRORA_PLAYER_MODELS_MGR] = models.transform;
		s.root.roadGeneratorTxf = s.road.transform;
		s.root.mainControllerTxf = s.main.transform;
		s.root.collisonDetectorTxf = s.detector.transform;
		s.root.animationControllerTxf = models.transform;
		s.root.dalroraPlayerModelMgrTxf = models.transform;
		s.root.levelMgrTxf = s.level.transform;
		s.root.motorEngineTxf = s.engine.transform;
		// Eleven clients are listed; the models manager is not among them unless a test appends
		// it.
		s.root.notificationClients = new Transform[] { s.main.transform, s.engine.transform, s.rotator.transform,
			keyboard.transform, s.detector.transform, s.status.transform, s.score.transform, s.level.transform,
			s.road.transform, entryMgr.transform, s.scenario.transform };
		return s;
	}

	// The play button: the scene starts, then the hub is told to play
	public void Play() {
		// Two frames let the scene start before the hub is welcomed and told to play, and the
		// frame after lets play begin.
		Host.Frames(2);
		root.WelcomeToGame();
		root.TriggerGamePlay();
		Host.Frame();
	}

	// The player's sensor enters the block's entry trigger
	public void Enter(Transform block) {
		// The detector's collider is the one that enters, and the block's trigger is found at
		// entries/entry, the path Block builds.
		Host.Trigger("OnTriggerEnter", detector.collider, block.Find("entries/entry").collider);
	}
}

public class RideTests {

	[Fact]
	public void PlayRideEndResetAndRideAgain() {
		Host.Reset();
		var s = RideScene.Build("straight_01", "straight_01", "straight_01", "straight_01");
		// The rider and bike hear the run's events too
		var models = s.root.dalroraPlayerModelMgrTxf;
		// Enumerable.Append returns a new sequence, so the array has to be rebuilt and assigned
		// back.
		s.root.notificationClients = s.root.notificationClients.Append(models).ToArray();
		s.Play();
		Assert.True(s.status.isGamePlaying && s.engine.isPlaying && s.rotator.isPlaying);
		Host.RunFor(1.5f);
		// A z above 100 after 1.5 s means the rider has passed the end of start road 0.
		Assert.True(s.root.transform.position.z > 100);
		Assert.True(s.score.scoreVal > 0);

		s.Enter(s.startRoads[1].transform);
		Host.RunFor(0.6f);
		s.Enter(s.road.headRoadBlockTxf);
		// Entering start road 1 and then the new head gives a distance of 30. The empty-pool test
		// shows that the first entry alone gives 10.
		Assert.Equal(30f, s.level.distance);
		Assert.Equal("30", s.level.distanceUIlabel.text);
		Assert.Equal(s.score.scoreVal.ToString(), s.score.scoreUIlabel.text);

		s.root.TriggerGameOver();
		Host.Frames(2);
		Assert.False(s.status.isGamePlaying);
		var wheel = models.GetComponent<DalroraPlayerModelsMgrScript>().currentBikeTxf.Find("bike_model/wheel").collider;
		// Game over switches the wheel collider on, and playing after the reset switches it off
		// again.
		Assert.True(wheel.enabled);
		float z = s.root.transform.position.z;
		int score = s.score.scoreVal;
		Host.RunFor(1.5f);
		Assert.Equal(z, s.root.transform.position.z);
		// With the game over, another 1.5 s moves neither the rider nor the score.
		Assert.Equal(score, s.score.scoreVal);

		s.root.TriggerGameReset();
		Host.Frames(3);
		Assert.True(s.root.transform.position.z < 0.01f);
		Assert.Equal(0, s.score.scoreVal);
		Assert.Equal(0f, s.level.distance);

		s.root.TriggerGamePlay();
		Host.RunFor(1.5f);
		Assert.True(s.status.isGamePlaying);
		Assert.True(s.root.transform.position.z > 100);
		Assert.False(wheel.enabled);
		// Any line containing Exception fails the test, wherever in the run it was logged.
		Assert.DoesNotContain(Host.log, l => l.Contains("Exception"));
	}

	[Fact]
	public void PlayAgainAfterGameOverRestartsFromTheStart() {
		Host.Reset();
		var s = RideScene.Build();
		s.Play();
		Host.RunFor(1.5f);
		s.root.TriggerGameOver();
		Host.Frames(2);
		s.root.TriggerGamePlayAfterReset();
		// 0.2 s after TriggerGamePlayAfterReset the rider is back at the start and not yet
		// playing. Play resumes on its own within the next 1.5 s.
		Host.RunFor(0.2f);
		Assert.True(s.root.transform.position.z < 0.01f);
		Assert.Equal(0, s.score.scoreVal);
		Assert.False(s.status.isGamePlaying);
		Host.RunFor(1.5f);
		Assert.True(s.status.isGamePlaying);
		Assert.Equal(BrapsThirdPersonRaceControllerRootScript.PLAYER_ROOT_STATE_PLAYING, s.root.PLAYER_ROOT_STATE);
		Assert.True(s.root.transform.position.z > 50);
	}

	[Fact]
	public void ArrowKeysAndTiltSteer() {
		Host.Reset();
		var s = RideScene.Build();
		s.Play();
		// Left turns are counted as positive degrees: a yaw of 350 gives (360 - 350) % 360 = 10,
		// and a yaw of 0 gives 0.
		System.Func<float> leftTurn = () => (360 - s.root.transform.eulerAngles.y) % 360;
		Host.SetKey("left", true);
		Host.RunFor(0.3f);
		float firstHalf = leftTurn();
		Host.RunFor(0.3f);
		Host.SetKey("left", false);
		float held = leftTurn();
		// A steady turn doubles in twice the time: held must be within 20 percent of twice
		// firstHalf, and firstHalf must exceed 5 degrees.
		Assert.True(firstHalf > 5 && Mathf.Abs(held - 2 * firstHalf) < 0.2f * firstHalf, "a held left key turns left steadily: " + firstHalf + ", " + held);
		Host.RunFor(0.15f);
		float y = s.root.transform.eulerAngles.y;
		Host.RunFor(0.3f);
		// After 0.15 s to settle, the yaw does not change over the next 0.3 s, so releasing the
		// key stops the turn.
		Assert.Equal(y, s.root.transform.eulerAngles.y);

		s.root.transform.eulerAngles = Vector3.zero;
		Host.SetAcceleration(new Vector3(0.5f, 0, 0));
		Host.RunFor(0.5f);
		y = s.root.transform.eulerAngles.y;
		// A yaw between 5 and 180 is a right turn; a left turn would read near 360.
		Assert.True(y > 5 && y < 180, "tilting right turns right: " + y);
	}

	[Fact]
	public void EndlessRoadAddsTurnsFreesAndHidesStartRoads() {
		Host.Reset();
		// There are six pool blocks for ten entries, so blocks have to return to the pool before
		// they can be used again.
		var s = RideScene.Build("right_45", "left_45", "right_45", "straight_00", "right_45", "straight_02");
		s.Play();
		float angle = 0;
		Transform first = null;
		for (int i = 0; i < 10; i++) {
			Transform head = s.road.headRoadBlockTxf;
			s.Enter(head);
			Host.RunFor(0.6f);
			Transform added = s.road.headRoadBlockTxf;
			if (i == 0) first = added;
			// angle sums the tags of the blocks added so far: +45 for right_45, -45 for left_45
			// and 0 for anything else.
			angle += added.tag == "right_45" ? 45 : added.tag == "left_45" ? -45 : 0;
			Assert.NotSame(head, added);
			// Each added block hangs under the road and starts exactly where the old head's end
			// point is.
			Assert.Same(s.road.transform, added.parent);
			Assert.True(Vector3.Distance(head.GetComponent<RoadBasicBlock>().endPoint.position, added.position) < 0.01f);
			// The two mods keep the difference in [0, 360). For example, a yaw of 315 with an
			// angle of -45 gives (360 % 360 + 360) % 360 = 0. Values just under 360 come from
			// float error and also pass.
			float turn = ((added.eulerAngles.y - angle) % 360 + 360) % 360;
			Assert.True(turn < 0.01f || turn > 359.99f, "block turned by its tag");
			if (i == 3)
				Assert.Same(s.pool.transform, first.parent);
		}
		Assert.False(s.startRoads[0].gameObject.activeSelf);

		s.root.TriggerGameOver();
		Host.Frames(2);
		s.root.TriggerGameReset();
		Host.Frames(3);
		Assert.True(s.startRoads[0].gameObject.activeSelf && s.startRoads[1].gameObject.activeSelf);
		// After reset, all six pool blocks are back in the pool and start road 1 is head again.
		Assert.Equal(6, s.pool.transform.childCount);
		Assert.Same(s.startRoads[1].transform, s.road.headRoadBlockTxf);
	}

	[Fact]
	public void WarpGateChangesSceneryLayersSkyAndMusic() {
		Host.Reset();
		var s = RideScene.Build("straight_00", "straight_00", "straight_00", "straight_00");
		// Both change times are set to 1. The loop then waits in steps of 1.05 s, at most 30 of
		// them, until SCENARIO_STATE leaves 0.
		s.scenario.MIN_SCENARIO_CHANGE_TIME = s.scenario.MAX_SCENARIO_CHANGE_TIME = 1;
		s.Play();
		for (int i = 0; i < 30 && s.scenario.SCENARIO_STATE == 0; i++)
			Host.RunFor(1.05f);
		s.Enter(s.road.headRoadBlockTxf);
		Host.RunFor(0.6f);
		var gatePos = s.road.headRoadBlockTxf.GetComponent<RoadBasicBlock>().sceneGatePosTxf.position;
		// The gate must sit on the anchor 50 ahead on the block added after the state change, and
		// it must be in the Default layer.
		Assert.True(Vector3.Distance(gatePos, s.warpGate.transform.position) < 0.01f, "gate on the block's anchor");
		Assert.Equal(LayerMask.NameToLayer("Default"), s.warpGate.gameObject.layer);

		// The root's collider entering the gate sensor counts as passing the gate.
		Host.Trigger("OnTriggerEnter", s.warpGate.transform.Find("warp_sensor").collider, s.root.collider);
		Host.Frames(5);
		Assert.Equal(1, s.scenario.currentSceneIndexInCurrentLevelSceneArray);
		Assert.Equal("sea", s.scenario.currentScenarioLayer);
		// Layer n is bit 1 << n of the culling mask, so a set sea bit and a clear terrain_01 bit
		// mean the sea is drawn and the terrain is not.
		Assert.NotEqual(0, s.camera.cullingMask & (1 << LayerMask.NameToLayer("sea")));
		Assert.Equal(0, s.camera.cullingMask & (1 << LayerMask.NameToLayer("terrain_01")));
		Assert.Equal("Skybox/Water/Water_Front", RenderSettings.skybox.GetTexture("_FrontTex").name);
		// Clip 4 plays after the gate, and the sea's sceneId is also 4.
		Assert.Same(s.sound.sceneMusicArr[4], s.sound.audio.clip);
		Assert.True(s.sound.audio.isPlaying);

		s.root.TriggerGameOver();
		Host.Frames(2);
		s.root.TriggerGameReset();
		Host.Frames(5);
		// Reset brings back the terrain layer and its culling bit.
		Assert.Equal("terrain_01", s.scenario.currentScenarioLayer);
		Assert.NotEqual(0, s.camera.cullingMask & (1 << LayerMask.NameToLayer("terrain_01")));
		Assert.Equal(0, s.camera.cullingMask & (1 << LayerMask.NameToLayer("sea")));
	}

	[Fact]
	public void ABlockEnteredAgainOrAnEmptyPoolAddsNothing() {
		Host.Reset();
		var s = RideScene.Build("straight_01");
		s.Play();
		s.Enter(s.startRoads[1].transform);
		Host.RunFor(0.8f);
		Transform head = s.road.headRoadBlockTxf;
		// Entering start road 1 a second time adds no block and leaves the distance at 10.
		s.Enter(s.startRoads[1].transform);
		Host.RunFor(0.8f);
		Assert.Same(head, s.road.headRoadBlockTxf);
		Assert.Equal(10f, s.level.distance);

		s.Enter(head);
		Host.RunFor(0.8f);
		Assert.Same(head, s.road.headRoadBlockTxf);
		// With the single pool block already in use, entering the head adds nothing and leaves
		// changingTrack false, while the distance still reaches 30.
		Assert.False(s.road.changingTrack);
		Assert.Equal(30f, s.level.distance);
	}

	[Fact]
	public void SceneryIsPlacedOnNewBlocksAndGoesBackToItsPool() {
		Host.Reset();
		// Each block gets twenty slots, and the scenery pool holds three trees, each pointing back
		// at that pool.
		var s = RideScene.Build(20, "straight_00", "straight_00", "straight_00", "straight_00");
		var scenery = new GameObject("scenery_pool").transform;
		s.scenes[0].resourcePoolTxf = scenery;
		for (int i = 0; i < 3; i++) {
			var tree = new GameObject("tree" + i).AddComponent<DalroraResourceBlockScript>();
			tree.transform.parent = scenery;
			tree.ResourcePoolTxf = scenery;
		}
		s.Play();
		s.Enter(s.startRoads[1].transform);
		Host.RunFor(2);
		Transform first = s.road.headRoadBlockTxf;
		var placed = first.GetComponentsInChildren<DalroraResourceBlockScript>();
		Assert.NotEmpty(placed);
		// Placed items sit 0.5 below their slot's origin.
		Assert.Equal(new Vector3(0, -0.5f, 0), placed[0].transform.localPosition);

		for (int i = 0; i < 3; i++) {
			s.Enter(s.road.headRoadBlockTxf);
			// The last wait is 3 s rather than 0.8 s, giving the first block time to be freed
			// together with its scenery.
			Host.RunFor(i < 2 ? 0.8f : 3);
		}
		Assert.Same(s.pool.transform, first.parent);
		Assert.Empty(first.GetComponentsInChildren<DalroraResourceBlockScript>());
		// A SendMessage with no receiver logs "has no receiver", and no such line may appear for
		// InitPosition.
		Assert.DoesNotContain(Host.log, line => line.Contains("has no receiver") && line.Contains("InitPosition"));
	}

	[Fact]
	public void SeaSplashesUnderARider() {
		Host.Reset();
		var effects = new GameObject("effect_mgr").AddComponent<BrapsGameEffectMgrScript>();
		effects.WaterSplashPrefab = new GameObject("splash").transform;
		effects.WaterSplashPrefab.tag = "water_splash";
		var sea = new GameObject("sea").AddComponent<BrapsScenarioSeaSplashScript>();
		sea.gameObject.AddComponent<MeshCollider>();
		sea.dalroraEffectMgrTxf = effects.transform;
		var rider = new GameObject("rider");
		rider.tag = "player_00";
		rider.transform.position = new Vector3(5, 0, 7);
		Host.Trigger("OnTriggerEnter", sea.collider, rider.AddComponent<MeshCollider>());
		var splashes = GameObject.FindGameObjectsWithTag("water_splash");
		// The prefab object carries the water_splash tag itself, so one spawned splash makes two
		// objects. The second is the spawned one, at the rider's x and z with y -4.
		Assert.Equal(2, splashes.Length);
		Assert.Equal(new Vector3(5, -4, 7), splashes[1].transform.position);
	}

	[Fact]
	public void TerrainTilesFollowThePlayer() {
		Host.Reset();
		var root = new GameObject("player_root").AddComponent<BrapsThirdPersonRaceControllerRootScript>();
		root.dalroraPlayerTerrainSensorTxf = new GameObject("terrain_sensor").transform;
		root.dalroraPlayerTerrainSensorTxf.parent = root.transform;
		root.dalroraPlayerTerrainSensorTxf.localPosition = new Vector3(0, 10, 0);
		var terrain = new GameObject("terrain").AddComponent<DalroraInfiniteTerrainScript>();
		int layer = LayerMask.NameToLayer("terrain_01");
		terrain.gameObject.layer = layer;
		terrain.isDefaultScene = true;
		terrain.playerTxf = root.transform;
		var rows = new Transform[3][];
		for (int i = 0; i < 3; i++) {
			rows[i] = new Transform[3];
			for (int j = 0; j < 3; j++) {
				var tile = new GameObject("tile" + i + j);
				tile.layer = layer;
				tile.AddComponent<DalroraCurrentSceneBlockInfoScript>();
				tile.AddComponent<MeshCollider>().size = new Vector3(200, 1, 200);
				rows[i][j] = tile.transform;
			}
		}
		terrain.FirstRowTxfs = rows[0];
		terrain.SecondRowTxfs = rows[1];
		terrain.ThirdRowTxfs = rows[2];
		// Ten frames let the terrain set up before the player moves.
		Host.Frames(10);
		// The tiles' pivots are their corners, so the player stands inside the centre tile
		root.transform.position = new Vector3(-50, 0, -50);
		Host.RunFor(1.2f);
		// Tiles are 200 wide. With the player in the centre tile (pivot -100, -100), row 2 column
		// 0 is one tile back and one tile left, at (-300, -300).
		Assert.Equal(new Vector3(-300, 0, -300), rows[2][0].position);

		root.transform.position = new Vector3(-50, 0, 150);
		Host.Frames(15);
		// z 150 lies in the tile spanning 100 to 300, so row 2 jumps 600, three tiles, from behind
		// to in front, while its x stays -300.
		Assert.Equal(new Vector3(-300, 0, 300), rows[2][0].position);
		// Row 0 column 1 spans x -100 to 100 and z 100 to 300, so it is now the tile under the
		// player.
		Assert.Equal(new Vector3(-100, 0, 100), rows[0][1].position);
	}
}
}
