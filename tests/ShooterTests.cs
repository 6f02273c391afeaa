/*
 * Builds a shooter scene by hand, setting each component's transform fields the way the inspector
 * would, then drives it with SendMessage, Host.Frame, Host.RunFor and Host.Click. Checks are made
 * on labels, popups, PlayerPrefs, Time.timeScale and the host log. ShooterScene's constructor
 * resets the host before making anything, so Enemy, Button and Hits must be called after it on the
 * scene it built. Most tests end with NoErrors, which scans the host log for exceptions and
 * messages that found no receiver.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The shooter's scene as the inspector wires it: game controller, popups, dashboard, ammunition,
// sound, the player with its gun and health, HUD, exploder and the enemies' waypoints.
class ShooterScene
{
	public GameControllerCScript gc;
	public AmmunitionControllerScript ammo;
	/// <summary>
	/// Indexed by the WindowManagerGame POPUP_ID constants. All seven start inactive, so activeSelf
	/// shows which popup a step opened.
	/// </summary>
	public GameObject[] popups = new GameObject[7];
	/// <summary>
	/// bullets is the dashboard's count label. hud is the only HUD text label, so every hit writes
	/// to it.
	/// </summary>
	public UILabel bullets, hud;
	public GameObject player, fireEffect, scorePoint;
	public ShootControllerScript shoot;
	public GenericPlayerHealthControllerScript health;
	public AudioSource sound;

	/// <summary>
	/// The default pos is the origin. Position is set through transform.position after parenting,
	/// so pos is always a world position.
	/// </summary>
	public static GameObject Go(string name, string tag = "Untagged", Transform parent = null, Vector3 pos = default(Vector3))
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		go.transform.parent = parent;
		go.transform.position = pos;
		return go;
	}

	public ShooterScene(string level = "level-1")
	{
		// The host is reset before any object is made, so the reset cannot undo anything built
		// below.
		Host.Reset();
		GameObject game = Go("game", "game_controller");
		gc = game.AddComponent<GameControllerCScript>();
		gc.gameLevel = level;
		WindowManagerGame windows = Go("windows").AddComponent<WindowManagerGame>();
		windows.popupWindowArr = new Transform[7];
		// popups[i] and windows.popupWindowArr[i] are the same object, so a popup id indexes both
		// arrays.
		for (int i = 0; i < 7; i++) { popups[i] = Go("popup" + i); popups[i].SetActive(false); windows.popupWindowArr[i] = popups[i].transform; }
		GameDashBoardControllerScript dash = Go("dashboard").AddComponent<GameDashBoardControllerScript>();
		dash.bulletCountLabel = bullets = Go("bullets").AddComponent<UILabel>();

		GameObject ammoGo = Go("ammunition");
		ammoGo.AddComponent<SessionAssetsScript>();
		ammo = ammoGo.AddComponent<AmmunitionControllerScript>();
		ammo.gameControllerTxf = game.transform;
		ammo.dashBoardControllerTxf = dash.transform;
		ammo.windowMgrGameTxf = windows.transform;

		// The AudioSource records played clips in oneShots. Tests find them by the clip names set
		// below, "gun" and "boom".
		GameObject soundGo = Go("sound", "sound_controller");
		sound = soundGo.AddComponent<AudioSource>();
		GenericPlayerAudioController audio = soundGo.AddComponent<GenericPlayerAudioController>();
		audio.ammunitionControllerTxf = ammoGo.transform;
		audio.MachineGunShootingSound = new AudioClip { name = "gun" };
		audio.GrenedeExplosion = new AudioClip { name = "boom" };

		health = Go("health").AddComponent<GenericPlayerHealthControllerScript>();
		health.GameControllerTxf = game.transform;
		health.DashBoardControllerTxf = dash.transform;

		player = Go("player", "player_main");
		player.AddComponent<CharacterController>();
		// The player's own transform is the only enemy shoot point, so enemies aim at the player's
		// origin.
		player.AddComponent<GenericPlayerEnemyShootPointScript>().enemyShootPointArr = new[] { player.transform };
		fireEffect = Go("fire", "Untagged", player.transform);
		GenericShooterPlayerScript playerScript = player.AddComponent<GenericShooterPlayerScript>();
		playerScript.enemyShootPointTxf = player.transform;
		playerScript.fireEffectTxf = fireEffect.transform;
		playerScript.healthControllerTxf = health.transform;
		playerScript.soundControllerTxf = soundGo.transform;
		shoot = player.AddComponent<ShootControllerScript>();
		// One child at the player's origin serves as both the fire point and the grenade origin.
		shoot.FirePointTxf = shoot.GrenedeOrginPositionTxf = Go("firePoint", "Untagged", player.transform).transform;
		shoot.ammunitionControllerTxf = ammoGo.transform;
		// One object at y = -100 is shared by all four hit-effect prefab fields.
		shoot.bulletHitAffectsPrefab = shoot.GrenedeHitAffectsPrefab = shoot.HPBulletHitAffectsPrefab = shoot.MissileHitAffectsPrefab = Go("hit", "Untagged", null, new Vector3(0, -100, 0)).transform;
		// Copies of this object are named "grenade(Clone)", and the grenade test looks one up by
		// that name.
		shoot.GrenedePreFab = Go("grenade", "Untagged", null, new Vector3(0, -200, 0));
		shoot.GrenedePreFab.AddComponent<Collider>();
		shoot.GrenedePreFab.AddComponent<Rigidbody>();
		shoot.GrenedePreFab.AddComponent<GrenedeScript>().GrenedeExplosion = Go("explosion", "Untagged", null, new Vector3(0, -300, 0)).transform;
		// The vision child sits one unit above the player and has a collider.
		GameObject vision = Go("vision", "player_vision", player.transform, new Vector3(0, 1, 0));
		vision.AddComponent<Collider>();

		gc.playerTxf = player.transform;
		gc.playerVisionTxf = vision.transform;
		gc.windowMgrGameTxf = windows.transform;
		gc.scoreBoardTxf = Go("scoreBoard").AddComponent<ScoreBoardScript>().transform;
		ScorePointControllerScript points = Go("scorePoints").AddComponent<ScorePointControllerScript>();
		// There is one score point and one HUD label. After a hit on the enemy at (0,0,20), the
		// score point is expected at exactly that position.
		points.scorePointTxfArr = new[] { (scorePoint = Go("scorePoint")).transform };
		HUDTextControllerScript texts = Go("hudTexts").AddComponent<HUDTextControllerScript>();
		texts.hudTextTxfArr = new[] { (hud = Go("hudText").AddComponent<UILabel>()).transform };
		gc.scorePointControllerTxf = points.transform;
		gc.hudTextControllerTxf = texts.transform;
		Go("exploder", "exploder_mgr").AddComponent<ExploderMgrScript>();
		Go("assets", "asset_mgr").AddComponent<AssetManagerScript>();
		GenericEnemyWayPointScript wayPoints = Go("wayPoints").AddComponent<GenericEnemyWayPointScript>();
		// Index 0 selects the only layer in wpLayerArr.
		wayPoints.DEFAULT_LAYER_INDEX = 0;
		wayPoints.wpLayerArr = new[] { Go("layer").transform };
		gc.wayPointControllerTxf = wayPoints.transform;
	}

	// An enemy as its prefab holds it: the AI and its helpers on a child, the walker on the root.
	public GenericEnemyControllerAiScript Enemy(string name, Vector3 pos, Vector3 lookAt, params Vector3[] wayPoints)
	{
		// The root is tagged "Enemy" and placed at pos. In the tests, pos (0,0,20) looks at
		// (0,0,40), so the enemy faces +z, away from the player at the origin.
		GameObject root = Go(name, "Enemy", null, pos);
		root.transform.LookAt(lookAt);
		root.AddComponent<AudioSource>();
		root.AddComponent<wolfSoundBehaviourScript>();
		MineBotAI bot = root.AddComponent<MineBotAI>();
		// The bot's target is a separate object at the enemy's starting position.
		bot.target = Go(name + "-target", "Untagged", null, pos).transform;
		// This "body" collider is what the grenade test passes to OnTriggerEnter.
		Go("body", "enemy_normal", root.transform, pos).AddComponent<Collider>();
		GameObject model = Go("model", "Untagged", root.transform, pos);
		model.AddComponent<Animation>();
		GenericEnemy3DModelScript model3D = model.AddComponent<GenericEnemy3DModelScript>();
		model3D.enemy3DModelTxf = model.transform;
		// The gun point is the root's local (0,1,0.6) in world space. For an enemy at (0,0,20)
		// facing +z, that is (0,1,20.6).
		model3D.shootingPointTxf = Go("gun", "Untagged", model.transform, root.transform.TransformPoint(new Vector3(0, 1, 0.6f))).transform;
		GameObject ai = Go("ai", "Untagged", root.transform, pos);
		GenericEnemyAnimatorScript animator = ai.AddComponent<GenericEnemyAnimatorScript>();
		animator.Enemy3DModel = model.transform;
		// Every public AnimationClip field on the animator gets a clip named after the field, so
		// none of them is null.
		foreach (FieldInfo f in typeof(GenericEnemyAnimatorScript).GetFields())
			if (f.FieldType == typeof(AnimationClip)) f.SetValue(animator, new AnimationClip { name = f.Name });
		ai.AddComponent<GenericEnemyAimControllerScript>().genericEnemy3DModelScript = model3D;
		GenericEnemyVisionScript vision = ai.AddComponent<GenericEnemyVisionScript>();
		vision.controllerAiTransform = ai.transform;
		// The eye sits at the root's local (0,0.4,0.8). For the tests' enemy that is world
		// (0,0.4,20.8).
		vision.enemyVisionPointTxf = Go("eye", "Untagged", root.transform, root.transform.TransformPoint(new Vector3(0, 0.4f, 0.8f))).transform;
		GenericEnemyControllerAiScript controller = ai.AddComponent<GenericEnemyControllerAiScript>();
		// Animator and aim are on the ai child, movement and sound on the root, and shooting on
		// the model.
		controller.AnimatorTransform = controller.AimControllerTxf = ai.transform;
		controller.MoveControllerTxf = controller.soundControllerTxf = root.transform;
		controller.shootingControlTxf = model.transform;
		controller.mineBotAIScript = bot;
		controller.isEnemyShooting = false;
		controller.EnemyName = name;
		WayPointLayerControllerScript layer = Go(name + "-layer").AddComponent<WayPointLayerControllerScript>();
		// Each waypoint argument becomes a new top-level object in the enemy's own layer. The
		// tests pass a single waypoint at the enemy's position.
		layer.wayPointArr = wayPoints.Select(p => Go("wayPoint", "Untagged", null, p).transform).ToArray();
		controller.currentWaypointLayerTxf = layer.transform;
		// The hit script sits on the root but reports to the ai child, where the controller lives.
		root.AddComponent<GenericEnemyHitScript>().controllerAiTransform = ai.transform;
		return controller;
	}

	// A popup's button, tagged ok or cancel.
	public T Button<T>(string tag) where T : MonoBehaviour
	{
		// The object is both named and tagged with tag.
		T button = Go(tag, tag).AddComponent<T>();
		// A listed field is set only when T declares it as a public field. Names starting with
		// "window" get the window manager, names starting with "ammunition" get the ammunition
		// controller, and the rest get the game controller.
		foreach (string name in new[] { "windowMgrGameTxf", "ammunitionManagerTxf", "ammunitionControllerTxf", "gameControlerTxf", "loadLevelMgrTxf" })
		{
			FieldInfo f = typeof(T).GetField(name);
			if (f != null) f.SetValue(button, name.StartsWith("window") ? gc.windowMgrGameTxf : name.StartsWith("ammunition") ? ammo.transform : gc.transform);
		}
		return button;
	}

	public void Hits(int count)
	{
		// The message is sent to the player once per hit. The tests show nine hits leaving 10 of
		// 100 health and a tenth killing the player.
		for (int i = 0; i < count; i++) player.SendMessage("PlayerHit");
	}

	public static void NoErrors()
	{
		// Fails if any log line mentions an exception, a missing receiver or a failed call.
		Assert.DoesNotContain(Host.log, l => l.Contains("Exception") || l.Contains("no receiver") || l.Contains("Failed to call"));
	}
}

public class ShooterTests
{
	[Fact]
	public void FireShootsChosenAmmunitionHitsEnemyAndSpendsIt()
	{
		ShooterScene s = new ShooterScene();
		GenericEnemyControllerAiScript enemy = s.Enemy("wolf", new Vector3(0, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 20));
		enemy.HealthLevel = 100;
		// 0.6 s lets the dashboard show the starting count of 1000.
		Host.RunFor(0.6f);
		Assert.Equal("1000", s.bullets.text);

		s.shoot.SendMessage("FireBrust");
		Host.Frame();
		// One burst takes the enemy from 100 to 75 health and spends five rounds, leaving 995.
		Assert.Equal(75, enemy.HealthLevel);
		Assert.Equal("995", s.bullets.text);
		// The fire effect turns toward the enemy straight ahead on +z.
		Assert.True(Vector3.Dot(s.fireEffect.transform.forward, Vector3.forward) > 0.999f);
		Assert.Contains(s.sound.oneShots, c => c.name == "gun");
		// The HUD follows the hit.
		Host.Frame();
		// The HUD shows the 25 damage one frame later, and the score point moves to the enemy.
		Assert.Equal("+25", s.hud.text);
		Assert.True(s.scorePoint.activeSelf);
		Assert.Equal(new Vector3(0, 0, 20), s.scorePoint.transform.position);
		ShooterScene.NoErrors();
	}

	[Fact]
	public void MissShowsFireEffectAtWorldPointAhead()
	{
		ShooterScene s = new ShooterScene();
		// With no enemy in front, the player is moved to (100,0,0). The fire effect must still
		// face +z.
		s.player.transform.position = new Vector3(100, 0, 0);
		Host.Frame();
		s.shoot.SendMessage("FireBrust");
		Host.Frame();
		Assert.True(Vector3.Dot(s.fireEffect.transform.forward, Vector3.forward) > 0.999f);
	}

	[Fact]
	public void CrosshairAimsPastTheLayersItLeavesOut()
	{
		ShooterScene s = new ShooterScene();
		GameObject reticleGo = ShooterScene.Go("reticle", "Untagged", null, new Vector3(0, 50, 0));
		reticleGo.AddComponent<MeshRenderer>();
		ArrowReticleScript reticle = reticleGo.AddComponent<ArrowReticleScript>();
		reticle.crossHairArr = new Texture2D[3];
		reticle.ammunitionControllerScript = s.ammo;
		// The collider at z = 5 is on layer 8, which the crosshair ray leaves out. The rock at z =
		// 20 is what it should stop at.
		ShooterScene.Go("leaves", "Untagged", null, new Vector3(0, 50, 5)).AddComponent<Collider>().gameObject.layer = 8;
		ShooterScene.Go("rock", "Untagged", null, new Vector3(0, 50, 20)).AddComponent<Collider>();
		Host.Frame();
		// hitDistance is private and read by reflection. 19.5 must match to three decimals.
		Assert.Equal(19.5f, (float)typeof(ArrowReticleScript).GetField("hitDistance", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(reticle), 3);
	}

	[Fact]
	public void GrenadeIsThrownAndExplodesOnEnemy()
	{
		ShooterScene s = new ShooterScene();
		GenericEnemyControllerAiScript enemy = s.Enemy("wolf", new Vector3(0, 0, 20), new Vector3(0, 0, 40), new Vector3(0, 0, 20));
		s.ammo.currentAmmunitionID = AmmunitionControllerScript.GRENEDE_ID;
		Host.Frame();
		s.shoot.SendMessage("FireBrust");
		Host.Frame();
		// One grenade throw leaves the label at "49".
		Assert.Equal("49", s.bullets.text);
		GrenedeScript grenade = GameObject.Find("grenade(Clone)").GetComponent<GrenedeScript>();
		Assert.True(grenade.rigidbody.velocity.z > 0);
		Host.Frame();
		// The grenade's trigger is fired by hand against the enemy's body collider.
		Host.Trigger("OnTriggerEnter", grenade.collider, enemy.transform.root.Find("body").collider);
		Host.Frame();
		Assert.Contains(s.sound.oneShots, c => c.name == "boom");
		Assert.Contains("[Exploder] Explode:wolf", Host.log);
		Assert.Equal("+10", s.hud.text);
		// Unity's bool conversion is false for a destroyed object, so this checks the grenade was
		// removed after exploding.
		Assert.False(grenade);
		ShooterScene.NoErrors();
	}

	[Fact]
	public void OutOfAmmunitionRefillsForStarsOrShowsNotEnoughStars()
	{
		ShooterScene s = new ShooterScene("level-2");
		// With 600 stars, one refill can be paid but not a second.
		PlayerPrefs.SetInt("STS_stars", 600);
		s.ammo.currentAmmunitionID = AmmunitionControllerScript.MISSILE_ID;
		NoAmmunitionGameScript ok = s.Button<NoAmmunitionGameScript>("ok");
		// The button refills ammunition index 3.
		ok.ammunitionIndex = 3;
		Host.Frame();
		s.shoot.SendMessage("FireBrust");
		Host.Frame();
		Assert.Equal("0", s.bullets.text);
		Assert.True(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_MISSLES].activeSelf);
		// Firing with no missiles shows "0", opens the not-enough-missiles popup and pauses time.
		Assert.Equal(0f, Time.timeScale);

		Host.Click(ok.gameObject);
		Assert.False(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_MISSLES].activeSelf);
		// The refill costs 500 stars (600 to 100), closes the popup, resumes time and gives one
		// missile.
		Assert.Equal(100, PlayerPrefs.GetInt("STS_stars"));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal("1", s.bullets.text);

		s.shoot.SendMessage("FireBrust");
		Host.Frame();
		Host.Click(ok.gameObject);
		// The next shot spends that missile. Clicking ok again with only 100 stars opens
		// not-enough-stars and leaves the stars unchanged.
		Assert.True(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_STARS].activeSelf);
		Assert.Equal(100, PlayerPrefs.GetInt("STS_stars"));
		ShooterScene.NoErrors();
	}

	[Fact]
	public void NoHealthOffersSaveMeAndAHeartRevives()
	{
		ShooterScene s = new ShooterScene();
		PlayerPrefs.SetInt("STS_hearts", 1);
		SaveMeButtonScript ok = s.Button<SaveMeButtonScript>("ok");
		Host.Frame();
		// Nine hits leave 10 health and the player alive. The tenth kills the player and opens the
		// save-me popup.
		s.Hits(9);
		Assert.Equal(10, s.health.total_health);
		Assert.True(s.gc.IsPlayerAlive());
		s.Hits(1);
		Assert.False(s.gc.IsPlayerAlive());
		Assert.True(s.popups[WindowManagerGame.POPUP_ID_SAVE_ME].activeSelf);

		// Clicking ok spends the one heart, restores full health and time, and closes both save-me
		// and not-enough-life.
		Host.Click(ok.gameObject);
		Assert.Equal(0, PlayerPrefs.GetInt("STS_hearts"));
		Assert.True(s.gc.IsPlayerAlive());
		Assert.Equal(100, s.health.total_health);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(s.popups[WindowManagerGame.POPUP_ID_SAVE_ME].activeSelf);
		Assert.False(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_LIFE].activeSelf);
		ShooterScene.NoErrors();
	}

	[Fact]
	public void NoHeartOffersLifeForStarsAndCancelEndsGame()
	{
		ShooterScene s = new ShooterScene();
		// Exactly the price of one life in stars. No hearts are set.
		PlayerPrefs.SetInt("STS_stars", StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS);
		SaveMeButtonScript saveMe = s.Button<SaveMeButtonScript>("ok");
		// buyLife shares the "ok" tag with saveMe. The click target decides which script runs.
		NoLifeGameScript buyLife = s.Button<NoLifeGameScript>("ok");
		NoLifeGameScript cancel = s.Button<NoLifeGameScript>("cancel");
		Host.Frame();
		s.Hits(10);
		// Without a heart, save-me leaves the player dead and opens not-enough-life.
		Host.Click(saveMe.gameObject);
		Assert.False(s.gc.IsPlayerAlive());
		Assert.True(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_LIFE].activeSelf);

		// Buying a life spends every star and revives the player.
		Host.Click(buyLife.gameObject);
		Assert.Equal(0, PlayerPrefs.GetInt("STS_stars"));
		Assert.True(s.gc.IsPlayerAlive());
		Assert.False(s.popups[WindowManagerGame.POPUP_ID_NOT_ENOUGH_LIFE].activeSelf);

		// Cancel ends the game and asks the host for the game-over level.
		Host.Click(cancel.gameObject);
		Assert.True(s.gc.GameOver());
		Assert.Equal(s.gc.GAME_OVER_LEVEL, Host.levelRequested);
		ShooterScene.NoErrors();
	}
}
