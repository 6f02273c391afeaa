/*
 * Drives a built ride scene through simulated time, frames and trigger contacts, and checks the
 * run events that follow: blocker placement and crashes, a double contact, falling off the track,
 * revive, pickups, power-up timers, the chaser and the level finale. The helpers wire components
 * into the scene and append their transforms to the root's notificationClients array, so the hub
 * sends them the run's events. Each test first calls Host.Reset and builds a scene, then wires
 * what it needs and calls Play. It then advances with Enter, RunFor or Trigger and asserts on
 * positions, layers, flags, PlayerPrefs and active windows.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Tests.RideScene;

namespace Tests {

public class RunEventTests {

	// The hub tells this object too of the run's events
	static T Client<T>(RideScene s, string name, Transform parent = null) where T : Component {
		var c = Go(name, parent).AddComponent<T>();
		// Concat and ToArray build a new array and assign it back, so earlier clients stay and the
		// new one is notified after them.
		s.root.notificationClients = s.root.notificationClients.Concat(new[] { c.transform }).ToArray();
		return c;
	}

	// A pooled rock blocker: its side and centre colliders are what the front sensor meets
	static Transform Rock(Transform pool) {
		var rock = Go("rock", pool, "rock");
		// The blocker records the pool it belongs to; the first test checks that a passed blocker
		// is parented back under that pool.
		rock.AddComponent<DalroraResourceBlockScript>().ResourcePoolTxf = pool;
		// The centre collider is the one the tests feed to the front sensor as the contact.
		Go("center", rock.transform, "rock_02_center").AddComponent<MeshCollider>();
		return rock.transform;
	}

	// The front sensor on the bike, on the player's collision layer 8
	static Collider FrontSensor(RideScene s) {
		// The sensor is parented to the player root and registered as a client, so run events such
		// as reset reach it.
		var sensor = Client<BrapsTPSBikeCollisionSensorScript>(s, "front_sensor", s.root.transform);
		sensor.playerTxf = s.root.transform;
		sensor.playerMainControllerTxf = s.main.transform;
		// Layer 8 is the one the shield and revive tests pair with rock layer 12 in
		// Physics.GetIgnoreLayerCollision.
		sensor.gameObject.layer = 8;
		return sensor.gameObject.AddComponent<MeshCollider>();
	}

	// Two road markers on a block, the first one its start marker
	static Transform[] Markers(Transform block) {
		var group = Go("markers", block).transform;
		group.localPosition = Vector3.zero;
		var m = new Transform[2];
		// The loop counts down so m[1] already exists when marker 0 links to it as next; marker 1
		// keeps a null next.
		for (int i = 1; i >= 0; i--) {
			var info = Go("marker" + i, group, "road_position_mark").AddComponent<DalroraRoadMarkerInfoScript>();
			info.gameObject.AddComponent<MeshCollider>();
			// Local z is 25 + 50 * i, so marker 0 sits 25 and marker 1 sits 75 along a block whose
			// marker group is at the block origin.
			info.transform.localPosition = new Vector3(0, 0, 25 + 50 * i);
			info.next = i == 0 ? m[1] : null;
			m[i] = info.transform;
		}
		// The block's start marker is marker 0, the first in the chain.
		block.GetComponent<RoadBasicBlock>().startRoadPositionMarkerTxf = m[0];
		return m;
	}

	[Fact]
	public void BlockersArePlacedAndAFrontHitCrashesIntoTheSaveMeOffer() {
		Host.Reset();
		var s = RideScene.Build("straight_01", "straight_01", "straight_01", "straight_01", "straight_01");
		// Each pooled block gets a blocker_pos anchor, the parent the asserts expect a placed
		// blocker to have.
		foreach (Transform block in s.pool.transform)
			block.GetComponent<RoadBasicBlock>().blockerPosTxf = Go("blocker_pos", block).transform;
		var blockers = Go("road_blockers_mgr").AddComponent<BrapsRoadBlockersMgrScript>();
		var levelPool = Go("level_2_pool").transform;
		blockers.gameLevel_2_BlockerPoolArr = new[] { levelPool };
		blockers.rockPoolsTxf = Go("rock_pool").transform;
		Transform first = Rock(levelPool), second = Rock(blockers.rockPoolsTxf);
		s.level.roadBlockersMgrTxf = blockers.transform;
		s.level.currentLevel = 1;
		// Level 2's scenario array is given level 1's scenarios.
		s.scenario.level2_ScenarioTxfArr = s.scenario.level1_ScenarioTxfArr;
		var rider = s.root.dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().playerPrefabArr[0];
		rider.gameObject.AddComponent<BrapsPlayerInfoScript>();
		// A kinematic rigidbody with a collider under the rider; after the crash the test expects
		// it to be non-kinematic.
		var bone = Go("bone", rider).AddComponent<Rigidbody>();
		bone.isKinematic = true;
		bone.gameObject.AddComponent<MeshCollider>();
		var fall = Client<DalroraPlayerFallManager>(s, "fall_body");
		fall.gameObject.AddComponent<Rigidbody>();
		// The bike_mount child is the model the fall manager takes; after the crash it must be
		// parented under the fall body.
		fall.player3dModelTxf = s.root.transform.Find("bike_mount");
		fall.playerModelsRepositoryMgrTxf = s.root.dalroraPlayerModelMgrTxf;
		fall.isPlayer = true;
		var windows = MenuTests.MakeWindowManager();
		// The window manager is a client too, so the crash can open the save-me window.
		s.root.notificationClients = s.root.notificationClients.Concat(new[] { windows.transform }).ToArray();
		var sensor = FrontSensor(s);
		s.Play();

		// The level's last blocker goes on the first new block; then the pool is empty and a rock is taken
		s.Enter(s.road.headRoadBlockTxf);
		Host.RunFor(0.8f);
		Transform block1 = s.road.headRoadBlockTxf;
		Assert.Same(block1.Find("blocker_pos"), first.parent);
		s.Enter(block1);
		Host.RunFor(0.8f);
		// The level pool held one blocker, so the second new block gets the rock from the rock
		// pool.
		Assert.Same(s.road.headRoadBlockTxf.Find("blocker_pos"), second.parent);

		// Passed blocks give their blockers back to the pools
		for (int i = 0; i < 2; i++) {
			s.Enter(s.road.headRoadBlockTxf);
			Host.RunFor(0.8f);
		}
		// Two more blocks move the road on past the first one, and its blocker is back under the
		// level pool.
		Assert.Same(levelPool, first.parent);

		// The front sensor meets the placed rock's centre collider.
		Host.Trigger("OnTriggerEnter", sensor, second.Find("center").collider);
		Host.RunFor(1.9f);
		Assert.False(s.status.isGamePlaying);
		float z = s.root.transform.position.z;
		Host.RunFor(0.6f);
		// The bike's z stays the same over the next 0.6 s, so it has stopped after the crash.
		Assert.Equal(z, s.root.transform.position.z);
		Assert.False(fall.rigidbody.isKinematic);
		Assert.Same(fall.transform, fall.player3dModelTxf.parent);
		Transform riderNow = s.root.dalroraPlayerModelMgrTxf.GetComponent<DalroraPlayerModelsMgrScript>().currentPlayerTxf;
		Assert.False(riderNow.Find("bone").rigidbody.isKinematic);
		Assert.False(riderNow.GetComponent<Animator>().enabled);
		Assert.True(windows.WindowArray[WINDOW_MGR.WINDOW_ID_SAVE_ME].activeSelf);
	}

	[Fact]
	public void ASecondContactDuringACrashDoesNotEndTheNextRun() {
		Host.Reset();
		var s = RideScene.Build("straight_01", "straight_01", "straight_01", "straight_01");
		var sensor = FrontSensor(s);
		var rock = Rock(Go("rocks").transform).Find("center").collider;
		s.Play();
		Host.RunFor(0.5f);
		// Two contacts one frame apart, so the second lands while the first crash is under way.
		Host.Trigger("OnTriggerEnter", sensor, rock);
		Host.Frame();
		Host.Trigger("OnTriggerEnter", sensor, rock);
		Host.RunFor(2f);
		Assert.False(s.status.isGamePlaying);
		// After a reset and a few frames a new run starts; it must still be playing 2 s later, so
		// nothing from the second contact carries over.
		s.root.TriggerGameReset();
		Host.Frames(3);
		s.root.TriggerGamePlay();
		Host.RunFor(2f);
		Assert.True(s.status.isGamePlaying);
	}

	[Fact]
	public void FallingOffTheTrackEndsTheRun() {
		Host.Reset();
		var s = RideScene.Build();
		var offTrack = Client<BrapsThirdPersonOffTrackDectectorScript>(s, "off_track");
		offTrack.DALRORAPlayerRootTxf = s.root.transform;
		s.Play();
		Host.RunFor(0.5f);
		Assert.True(s.status.isGamePlaying);
		// Dropping the root by one unit is enough for the detector to end the run within half a
		// second.
		s.root.transform.position += new Vector3(0, -1, 0);
		Host.RunFor(0.5f);
		Assert.False(s.status.isGamePlaying);
	}

	[Fact]
	public void ReviveRidesShieldedFromTheLastMarkerThenHandsBackControl() {
		Host.Reset();
		var s = RideScene.Build("straight_00", "straight_00", "straight_00", "straight_00");
		s.engine.avgMotoCycleSpeed = 20;
		s.engine.minMotoCycleSpeed = 10;
		// Both start roads and every pooled block carry a two-marker chain, so the auto-ride
		// sensor has markers wherever the bike is.
		Transform[] start0 = Markers(s.startRoads[0].transform), start1 = Markers(s.startRoads[1].transform);
		foreach (Transform block in s.pool.transform)
			Markers(block);
		var ride = Client<DalroraAutoRideRoadMarkerSensorsScript>(s, "auto_ride", s.root.transform);
		ride.gameObject.AddComponent<AudioSource>();
		var rideSensor = ride.gameObject.AddComponent<MeshCollider>();
		ride.motoEngineTxf = s.engine.transform;
		ride.tranformMgrTxf = s.detector.tranformMgrTxf;
		ride.player3DModelTxf = Go("model", s.root.transform).transform;
		ride.cameraTxf = s.camera.transform;
		s.camera.gameObject.AddComponent<DalroraSmoothCameraFollowScript>().playerTxf = s.root.transform;
		// The object is kept inactive while the component is added and its shield is set, so the
		// shield is assigned before the component's Awake runs on activation.
		var autoDriveGo = Go("auto_drive", null);
		autoDriveGo.SetActive(false);
		var autoDrive = autoDriveGo.AddComponent<BrapsTPSAutoDriveControllerScript>();
		autoDrive.shieldTxf = Go("revive_shield", s.root.transform).transform;
		autoDriveGo.SetActive(true);
		s.root.notificationClients = s.root.notificationClients.Concat(new[] { autoDrive.transform }).ToArray();
		var sensor = FrontSensor(s);
		s.Play();
		s.Enter(s.startRoads[1].transform);
		Host.RunFor(0.6f);
		s.Enter(s.road.headRoadBlockTxf);
		Host.RunFor(0.6f);
		// Three markers are touched in road order; the revive check below expects the bike on
		// start0[1], the second marker of the first start road.
		foreach (Transform marker in new[] { start0[0], start0[1], start1[0] })
			Host.Trigger("OnTriggerEnter", rideSensor, marker.collider);
		s.root.TriggerGameOver();
		Host.RunFor(0.5f);
		Assert.False(s.status.isGamePlaying);

		s.root.TriggerRevivePlayer();
		Host.RunFor(0.3f);
		Vector3 pos = s.root.transform.position;
		// Only x and z are compared; the height after revive is not checked.
		Assert.True(Mathf.Abs(pos.x - start0[1].position.x) < 0.01f && Mathf.Abs(pos.z - start0[1].position.z) < 0.01f, "back on the last marker");
		// While revived, player layer 8 ignores rock layer 12 and the shield object is shown.
		Assert.True(Physics.GetIgnoreLayerCollision(8, 12) && autoDrive.shieldTxf.gameObject.activeSelf);
		Host.RunFor(1f);
		// More than 5 units past the marker with no input shows the bike is riding itself.
		Assert.True(s.root.transform.position.z > start0[1].position.z + 5, "rides itself");
		Host.Trigger("OnTriggerEnter", sensor, Rock(Go("rocks").transform).Find("center").collider);
		Host.RunFor(3.5f);
		Assert.True(s.status.isGamePlaying, "a hit while shielded does not end the run");
		// After 3.5 s more the root is back in its playing state, auto play is off, the shield is
		// hidden and layers 8 and 12 collide again.
		Assert.Equal(BrapsThirdPersonRaceControllerRootScript.PLAYER_ROOT_STATE_PLAYING, s.root.PLAYER_ROOT_STATE);
		Assert.False(ride.autoPlay || autoDrive.shieldTxf.gameObject.activeSelf);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 12));
		float y = s.root.transform.eulerAngles.y;
		Host.SetAcceleration(new Vector3(0.5f, 0, 0));
		Host.RunFor(0.5f);
		// Adding 360 before the modulo keeps a wrap-around positive: from 359 to 1 degree gives (1
		// - 359 + 360) % 360 = 2.
		float turn = (s.root.transform.eulerAngles.y - y + 360) % 360;
		Assert.True(turn > 0.5f && turn < 180, "the player steers again: " + turn);
	}

	// The player's pickup trigger, the magnet and shield timers with their HUD labels, the power-up
	// display on the bike, and the artifact manager that tells the timers of straight roads
	static DalroraCoinCollecterScript PowerUps(RideScene s) {
		var display = Go("artifact_display", s.root.transform).AddComponent<BrapsPlayerArtifactDisplayMgrScript>();
		display.playerRootTxf = s.root.transform;
		display.magnetTxf = Go("magnet_fx", display.transform).transform;
		display.shieldTxf = Go("shield_fx", display.transform).transform;
		var collector = Client<DalroraCoinCollecterScript>(s, "coin_collector", s.root.transform);
		collector.gameObject.AddComponent<AudioSource>();
		collector.gameObject.AddComponent<MeshCollider>();
		collector.shieldPickupSoundTxf = Go("shield_sound", collector.transform).transform;
		var magnet = Client<BrapsMagnetTimerScript>(s, "magnet_timer");
		// The timers are tagged, matching the tags the pickups carry.
		magnet.tag = "magnet";
		magnet.magnetSensorTxf = collector.transform;
		magnet.timerLabel = Go("magnet_label").AddComponent<UILabel>();
		magnet.playerArtifactDisplayMgrTxf = display.transform;
		var shield = Client<BrapsShieldTimerScript>(s, "shield_timer");
		shield.tag = "shield";
		shield.timerLabel = Go("shield_label").AddComponent<UILabel>();
		shield.playerArtifactDisplayMgrTxf = display.transform;
		collector.magnetArtifactTimerTxf = magnet.transform;
		collector.shieldArtifactTimerTxf = shield.transform;
		var artifacts = Client<BrapsArtifactManagerScript>(s, "artifact_mgr");
		// The artifact manager holds both timers and is set on the root.
		artifacts.artifactArr = new[] { magnet.transform, shield.transform };
		s.root.artifactMgrTxf = artifacts.transform;
		return collector;
	}

	static Collider Pickup(string tag, Transform parent = null) {
		// The pickup object is named and tagged with the same string and given a collider to be
		// touched.
		return Go(tag, parent, tag).AddComponent<MeshCollider>();
	}

	[Fact]
	public void CoinsMagnetAndHeartsArePickedUp() {
		Host.Reset();
		var s = RideScene.Build("straight_01", "straight_01", "straight_01");
		var collector = PowerUps(s);
		var generator = Client<BrapsArtifactGenratorScript>(s, "artifact_generator");
		generator.levelMgrTxf = s.level.transform;
		generator.artifactsTxf = Go("artifacts", generator.transform).transform;
		generator.gateTxf = Go("exit", generator.transform, "artifact_mgr_exit").transform;
		generator.timeLimit = 1;
		var heart = Pickup("heart", generator.artifactsTxf);
		heart.gameObject.AddComponent<DalroraResourceBlockScript>().ResourcePoolTxf = generator.artifactsTxf;
		s.level.scenarioMgrTxf = s.scenario.transform;
		s.scenario.generatedheartsTxf = Go("generated_hearts").transform;
		s.Play();

		var coin = Pickup("coin");
		Host.Trigger("OnTriggerEnter", collector.collider, coin);
		// One coin touched gives a stored count of 1, and the coin is moved to the invisible
		// layer.
		Assert.Equal(1, PlayerPrefs.GetInt(DalroraAssetsStatusMgrScript.PickupCoinsID));
		Assert.Equal(LayerMask.NameToLayer("invisible"), coin.gameObject.layer);
		Host.Trigger("OnTriggerEnter", collector.collider, Pickup("magnet"));
		// Picking up the magnet widens the collector's scale to 13.
		Assert.Equal(13f, collector.transform.localScale.x);

		// The generator shows its heart; the next new block carries it 4 above the block's end
		Host.RunFor(1.1f);
		s.Enter(s.road.headRoadBlockTxf);
		Host.RunFor(0.8f);
		Vector3 end = s.road.headRoadBlockTxf.GetComponent<RoadBasicBlock>().endPoint.position;
		// The generator sits 4 units above the new block's end point, parented under the
		// scenario's generated hearts.
		Assert.True(Vector3.Distance(end + new Vector3(0, 4, 0), generator.transform.position) < 0.01f);
		Assert.Same(s.scenario.generatedheartsTxf, generator.transform.parent);
		Assert.Equal(LayerMask.NameToLayer("coin"), heart.gameObject.layer);
		// The heart is collected through the detector's collider rather than the coin collector.
		Host.Trigger("OnTriggerEnter", s.detector.collider, heart);
		Assert.Equal(1, PlayerPrefs.GetInt(DalroraAssetsStatusMgrScript.PickupHeartsID));
	}

	[Fact]
	public void MagnetAndShieldTimeOutAndTheShieldKeepsHitsOffUntilThen() {
		Host.Reset();
		// Factor 1 makes the magnet last 5 s + a quarter = 6.25 s? No: the test expects it still
		// on at 7.2 s and off by 7.7 s, matching the 7.5 s in the comment below.
		PlayerPrefs.SetInt("magnet_time_factor", 1);
		var s = RideScene.Build("straight_00", "straight_00", "straight_00");
		var collector = PowerUps(s);
		var magnet = collector.magnetArtifactTimerTxf.GetComponent<BrapsMagnetTimerScript>();
		var shield = collector.shieldArtifactTimerTxf.GetComponent<BrapsShieldTimerScript>();
		var display = magnet.playerArtifactDisplayMgrTxf.GetComponent<BrapsPlayerArtifactDisplayMgrScript>();
		var sensor = FrontSensor(s);
		var rock = Rock(Go("rocks").transform).Find("center");
		// The rock goes on layer 12, the layer the shield makes player layer 8 ignore.
		rock.gameObject.layer = 12;
		s.Play();

		// Magnet: 5 s, a quarter more for each factor step from 0: 7.5 s at factor 1
		Host.Trigger("OnTriggerEnter", collector.collider, Pickup("magnet"));
		Assert.True(display.magnetTxf.gameObject.activeSelf && magnet.timerLabel.gameObject.activeSelf);
		Host.RunFor(7.2f);
		// At 7.2 s, under 7.5, the collector is still widened.
		Assert.Equal(13f, collector.transform.localScale.x);
		Assert.Equal("7/8", magnet.timerLabel.text);
		Host.RunFor(0.5f);
		Assert.False(display.magnetTxf.gameObject.activeSelf || magnet.timerLabel.gameObject.activeSelf);
		// By 7.7 s the magnet effect and label are hidden and the collector scale is back to 1.
		Assert.Equal(1f, collector.transform.localScale.x);

		// Shield: 10 s, ending on a straight road
		s.Enter(s.startRoads[1].transform);
		Host.RunFor(0.6f);
		s.Enter(s.road.headRoadBlockTxf);
		// The shield is picked up right after a block is entered, and that block is a straight
		// road.
		Host.Trigger("OnTriggerEnter", collector.collider, Pickup("shield"));
		Assert.True(display.shieldTxf.gameObject.activeSelf && shield.timerLabel.gameObject.activeSelf);
		Host.Trigger("OnTriggerEnter", sensor, rock.collider);
		Host.RunFor(2f);
		// A hit 2 s into the shield leaves the run going.
		Assert.True(s.status.isGamePlaying);
		Host.RunFor(8.5f);
		// 10.5 s after pickup, past the 10 s shield, its effect and label are hidden and layers 8
		// and 12 collide again.
		Assert.False(display.shieldTxf.gameObject.activeSelf || shield.timerLabel.gameObject.activeSelf);
		Assert.False(Physics.GetIgnoreLayerCollision(8, 12));
		Host.Trigger("OnTriggerEnter", sensor, rock.collider);
		Host.RunFor(2f);
		// The same contact without a shield ends the run.
		Assert.False(s.status.isGamePlaying);
	}

	[Fact]
	public void TheChaserFollowsBehindAndEndsTheRunWhenItReachesTheBike() {
		Host.Reset();
		var s = RideScene.Build();
		var model = Go("enemy_model");
		model.AddComponent<Animation>();
		model.AddComponent<AudioSource>();
		model.AddComponent<BrapsEnemyAnimationScript>().enemyModelTxf = model.transform;
		var go = Go("chaser");
		// Kept inactive while its fields are set, so they are in place before the component's
		// Awake runs on activation.
		go.SetActive(false);
		var chaser = go.AddComponent<BrapsEnemyChaserScript>();
		chaser.playerTxf = s.root.transform;
		chaser.enmeyModelTxf = model.transform;
		go.SetActive(true);
		s.root.notificationClients = s.root.notificationClients.Concat(new[] { go.transform }).ToArray();
		var reach = Go("reach", model.transform).AddComponent<BrapsEnemyPlayerSensorScript>();
		reach.enemyMgrTxf = go.transform;
		reach.gameObject.AddComponent<MeshCollider>();
		s.Play();
		Host.RunFor(1f);
		Assert.True(model.activeSelf);
		Assert.True(model.animation.IsPlaying("FlyCycle"));
		float behind = s.root.transform.position.z - model.transform.position.z;
		// One second in, the model must be active, flying and between 7 and 47.01 units behind the
		// bike on z.
		Assert.True(behind >= 7 && behind <= 47.01f, "behind the bike: " + behind);

		// The reach sensor touching the player root's collider starts the attack and ends the run.
		Host.Trigger("OnTriggerEnter", reach.collider, s.root.collider);
		Host.RunFor(0.5f);
		Assert.True(model.animation.IsPlaying("Attack"));
		Assert.False(s.status.isGamePlaying);
	}

	[Fact]
	public void LastStepsPlaceTheExitGateAndSwordFinaleAndFinishingCompletesTheLevel() {
		Host.Reset();
		var s = RideScene.Build("straight_01", "straight_01", "straight_01");
		var end = Client<BrapsGameEndScript>(s, "game_end_area");
		end.playerTxf = s.root.transform;
		end.cameraTxf = s.camera;
		s.camera.gameObject.AddComponent<DalroraSmoothCameraFollowScript>();
		end.playerPositionTxf = Go("end_player_pos", end.transform).transform;
		end.playerPositionTxf.position = new Vector3(500, 0, 500);
		end.cameraPositionTxf = Go("end_camera_pos", end.transform).transform;
		end.cameraPositionTxf.position = new Vector3(500, 5, 490);
		end.swordTxf = Go("sword", end.transform).transform;
		end.swordTxf.gameObject.AddComponent<SwordRotateScript>();
		end.skyBoxMgrTxf = s.scenario.skyBoxMgrTxf;
		var finish = Pickup("game_end", end.transform);
		var gate = Go("exit_gate");
		gate.AddComponent<BrapsGameExitGateScript>();
		gate.SetActive(false);
		s.scenario.gameExitGateTxf = gate.transform;
		var windows = MenuTests.MakeWindowManager();
		s.root.notificationClients = s.root.notificationClients.Concat(new[] { windows.transform }).ToArray();
		s.Play();

		// Last steps and exit gate are both triggered before the next block, which then carries
		// the gate.
		s.root.TriggerGameLastSteps();
		s.root.TriggerGameExitGate();
		s.Enter(s.road.headRoadBlockTxf);
		Host.RunFor(0.8f);
		int shown = LayerMask.NameToLayer("Default"), hidden = LayerMask.NameToLayer("invisible");
		// On that block the end area is on the Default layer while the sword stays invisible, and
		// the skybox is switched.
		Assert.Equal(shown, end.gameObject.layer);
		Assert.Equal(hidden, end.swordTxf.gameObject.layer);
		Assert.Equal("Skybox/Snow/Snow_Front", RenderSettings.skybox.GetTexture("_FrontTex").name);
		Assert.True(gate.activeSelf);
		var anchor = s.road.headRoadBlockTxf.GetComponent<RoadBasicBlock>().sceneGatePosTxf;
		// The gate is shown at the new block's gate anchor.
		Assert.True(Vector3.Distance(anchor.position, gate.transform.position) < 0.01f, "exit gate on the new block");

		s.root.TriggerGameExit();
		Host.Frame();
		// One frame after the exit the player is within 1 unit of the end spot, its y expected
		// near 0.4, and the camera is exactly on its end position.
		Assert.True(Vector3.Distance(new Vector3(500, 0.4f, 500), s.root.transform.position) < 1, "player on the end spot");
		Assert.Equal(end.cameraPositionTxf.position, s.camera.transform.position);
		// Touching the finish collider marks level 1 complete, opens the level-completed window
		// and shows the sword.
		Host.Trigger("OnTriggerEnter", s.detector.collider, finish);
		Host.RunFor(0.5f);
		Assert.Equal(1, PlayerPrefs.GetInt("level_complete_1"));
		Assert.True(windows.WindowArray[WINDOW_MGR.WINDOW_ID_GAME_LEVEL_COMPLETED].activeSelf);
		Assert.Equal(shown, end.swordTxf.gameObject.layer);
	}
}
}
