/*
 * Checks two start-up paths. First, the splash and the 3D UI camera pick their 4:3, 16:9 or 3:2
 * setting from the screen size. Second, the intro camera rides the startup mover until a
 * camera_stop_point trigger hands over to the follow camera and the play menu. Objects are built
 * inactive and wired before being enabled, so they start with every field set.
 */
using UnityEngine;
using Xunit;

public class IntroTests
{
	/// <summary>
	/// 1024/768 is 1.33 (4:3), 1280/720 is 1.78 (16:9) and 960/640 is 1.5 (3:2). Each rect has its
	/// own x, so rectX tells which rect the UI camera took; the 3:2 screen still shows the 4:3
	/// splash texture.
	/// </summary>
	[Theory]
	[InlineData(1024, 768, true, false, 0.1f)]
	[InlineData(1280, 720, false, true, 0.2f)]
	[InlineData(960, 640, true, false, 0.3f)]
	public void SplashAndUiCameraFollowTheScreenRatio(int width, int height, bool tex4x3, bool tex16x9, float rectX)
	{
		Host.Reset();
		Host.SetScreen(width, height);
		var cam = new GameObject("main_camera");
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>();

		var splashGO = new GameObject("splash");
		splashGO.SetActive(false);
		var splash = splashGO.AddComponent<BrapsAR_SplashScreenScript>();
		splash.texture_4x3 = Texture("t4x3");
		splash.texture_16x9 = Texture("t16x9");
		var ui = new GameObject("ui3d").AddComponent<DalroraCameraSetting3dUiScript>();
		ui.camera3dUi = new GameObject("ui_camera").AddComponent<Camera>();
		ui.rect_4x3 = new Rect(0.1f, 0, 1, 1);
		ui.rect_16x9 = new Rect(0.2f, 0, 1, 1);
		ui.rect_3x2 = new Rect(0.3f, 0, 1, 1);
		splashGO.SetActive(true);
		Host.RunFor(0.2f);

		Assert.Equal(tex4x3, splash.texture_4x3.gameObject.activeSelf);
		Assert.Equal(tex16x9, splash.texture_16x9.gameObject.activeSelf);
		Assert.Equal(rectX, ui.camera3dUi.rect.x);
	}

	static UITexture Texture(string name)
	{
		var go = new GameObject(name);
		// Textures start inactive, so an active one shows that the splash switched it on.
		go.SetActive(false);
		return go.AddComponent<UITexture>();
	}

	[Fact]
	public void IntroCameraMovesToTheGateThenFollowCameraAndPlayMenuTakeOver()
	{
		Host.Reset();
		var player = new GameObject("player");
		player.transform.position = new Vector3(0, 0, 100);
		var camGO = new GameObject("main_camera");
		var cam = camGO.AddComponent<Camera>();
		var follow = camGO.AddComponent<DalroraSmoothCameraFollowScript>();
		follow.playerTxf = player.transform;
		follow.enabled = false;

		var wmGO = new GameObject("window_mgr");
		var wm = wmGO.AddComponent<iWindowManagerScript>();
		var playMenu = new GameObject("play_menu");
		playMenu.AddComponent<WindowScript>();
		// The play menu sits at index 1, and index 0 is left null.
		wm.WindowArray = new GameObject[] { null, playMenu };

		var mover = new GameObject("startup_move");
		mover.SetActive(false);
		var moverCollider = mover.AddComponent<CharacterController>();
		var startup = mover.AddComponent<DalroraGameStartupScript>();
		startup.mainCamera = cam;
		startup.mainCameraTxf = camGO.transform;
		startup.gameSystemTxf = wmGO.transform;
		startup.initialCloudTxf = new GameObject("clouds").transform;
		var hook = mover.AddComponent<DalroraGameStartupHookCameraScript>();
		hook.mainCamera = cam;
		hook.transformCameraPosition = mover.transform;
		new GameObject("enable_move").AddComponent<BrapsEnableStartupMoveScript>().cameraStartupMoveTxf = mover.transform;

		// At 1.4 s the mover is still off. By 2.4 s it is on, carries the camera and has moved
		// forward, while the play menu is still hidden.
		Host.RunFor(1.4f);
		Assert.False(mover.activeSelf);
		Host.RunFor(1f);
		Assert.Same(mover.transform, camGO.transform.parent);
		Assert.True(mover.transform.position.z > 0);
		Assert.False(playMenu.activeSelf);

		var stop = new GameObject("stop_point");
		stop.tag = "camera_stop_point";
		Host.Trigger("OnTriggerEnter", moverCollider, stop.AddComponent<Collider>());
		Assert.False(mover.activeSelf);
		Assert.Null(camGO.transform.parent);
		Assert.True(follow.enabled);
		Assert.True(playMenu.activeSelf);

		float before = Vector3.Distance(camGO.transform.position, player.transform.position);
		Host.Frames(10);
		// Ten frames of the now enabled follow script bring the camera closer to the player at z
		// 100.
		Assert.True(Vector3.Distance(camGO.transform.position, player.transform.position) < before);
	}
}
