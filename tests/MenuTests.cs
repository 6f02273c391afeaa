/*
 * Drives the window manager through button codes, back, game end, reset and toasts. It also checks
 * pause, the volume settings, the one-time help and the blinking guide. MakeWindowManager builds
 * 32 windows whose WINDOW_ID is their index in the static windows array, runs a frame and calls
 * CameraMovedToGate; after that the play menu is showing. Host.Reset(true), used after a first
 * pass, is expected to keep saved values, and the settings and help tests rely on what the first
 * pass stored.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Rewritten by each MakeWindowManager call. Press and the asserts index it by WINDOW_MGR
	/// window id.
	/// </summary>
	internal static GameObject[] windows;

	// The window manager with its 32 windows, as the scene holds them, after Start.
	internal static iWindowManagerScript MakeWindowManager()
	{
		var mgrGO = new GameObject("window_mgr");
		var wm = mgrGO.AddComponent<iWindowManagerScript>();
		var handles = new GameObject("txf_mgr").AddComponent<BrapsTransformHandleMgrScript>();
		handles.TransformArr = new Transform[14];
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT] = new GameObject("player_root").transform;
		wm.transformMgrTxf = handles.transform;
		windows = new GameObject[32];
		for (int i = 0; i < windows.Length; i++)
		{
			windows[i] = new GameObject("window" + i);
			var ws = windows[i].AddComponent<WindowScript>();
			ws.WINDOW_ID = i;
			ws.windowMgrGO = mgrGO;
		}
		// The toast window is made an overlay and given a label, so ShowToast can write its text
		// while the current window stays visible.
		windows[WINDOW_MGR.WINDOW_ID_TOAST].GetComponent<WindowScript>().WINDOW_TYPE = WINDOW_MGR.WINDOW_TYPE_OVERLAY;
		windows[WINDOW_MGR.WINDOW_ID_TOAST].AddComponent<DalroraToastScript>().msgLabel = windows[WINDOW_MGR.WINDOW_ID_TOAST].AddComponent<UILabel>();
		wm.WindowArray = windows;
		Host.Frame();
		// CameraMovedToGate comes after one frame of start-up, and the tests expect the play menu
		// to be active after it.
		wm.CameraMovedToGate();
		return wm;
	}

	static void Press(int windowId, int buttonCode)
	{
		// The code is sent from the window's own WindowScript, so the window id passed in is the
		// one the press comes from.
		windows[windowId].GetComponent<WindowScript>().SendCommandToWindowMgr(buttonCode);
	}

	[Fact]
	public void ButtonCodesOpenWindowsAndBackGoesBack()
	{
		Host.Reset();
		var wm = MakeWindowManager();
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);

		Press(WINDOW_MGR.WINDOW_ID_PLAY_MENU, WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_SHOP);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_SHOP].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);

		Press(WINDOW_MGR.WINDOW_ID_SHOP, WINDOW_MGR.BUTTON_TYPE_SETTINGS);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_SETTING].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SHOP].activeSelf);

		// ShowLast steps back one window, from settings to the shop, not to the play menu.
		wm.ShowLast();
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_SHOP].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SETTING].activeSelf);

		wm.EndGame();
		Host.RunFor(0.6f);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_SAVE_ME].activeSelf);

		// From the save-me window, code 4242 is expected to lead back to the play menu.
		Press(WINDOW_MGR.WINDOW_ID_SAVE_ME, 4242);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SAVE_ME].activeSelf);

		Press(WINDOW_MGR.WINDOW_ID_PLAY_MENU, WINDOW_MGR.BUTTON_TYPE_SAVEME_GEM);
		// The component is added to the play menu just before ResetGame. Afterwards the play menu
		// shows and the not-enough-gems window does not.
		windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].AddComponent<GameSystemEnableDisableScript>();
		wm.ResetGame();
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SAVE_ME_NOT_ENOUGH_GEMS].activeSelf);
	}

	[Fact]
	public void ToastShowsOverTheWindowThenHides()
	{
		Host.Reset();
		var wm = MakeWindowManager();
		wm.ShowToast("Post Completed");
		var toast = windows[WINDOW_MGR.WINDOW_ID_TOAST];
		Assert.True(toast.activeSelf);
		Assert.Equal("Post Completed", toast.GetComponent<UILabel>().text);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);
		// Timeline: the first toast at 0 s, the second at 2 s, still showing at 4.5 s and hidden
		// by 5.5 s.
		Host.RunFor(2f);
		wm.ShowToast("Facebook Posting...");
		Host.RunFor(2.5f);
		Assert.True(toast.activeSelf);
		Host.RunFor(1f);
		Assert.False(toast.activeSelf);
	}

	[Fact]
	public void MainMenuHomeOpensThePlayMenuNotTheSocialWindow()
	{
		Host.Reset();
		MakeWindowManager();
		Press(WINDOW_MGR.WINDOW_ID_PLAY_MENU, WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_MENU);
		Press(WINDOW_MGR.WINDOW_ID_MAIN_MENU, WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_HOME);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SOCIAL_IN_PROGRESS].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_MAIN_MENU].activeSelf);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestoresIt()
	{
		Host.Reset();
		var ctrl = new GameObject("pause_ctrl");
		ctrl.SetActive(false);
		var pr = ctrl.AddComponent<BrapsGamePauseResumeScript>();
		// Each button is tagged with its own name and points at the controller. The controller
		// stays inactive until both buttons are wired and clientsArr is set to an empty array.
		GameObject pause = PauseButton("button_game_pause", ctrl), resume = PauseButton("button_game_resume", ctrl);
		pr.pauseButtonTxf = pause.transform;
		pr.resumeButtonTxf = resume.transform;
		pr.clientsArr = new Transform[0];
		ctrl.SetActive(true);
		Host.Frame();
		pr.PlayGame();

		Host.Click(pause);
		// Pausing sets timeScale to 0 and the stored pause status to 1; resuming brings timeScale
		// back to 1.
		Assert.Equal(0f, Time.timeScale);
		Assert.False(pause.activeSelf);
		Assert.True(resume.activeSelf);
		Assert.Equal(1, DalroraGameSettingScript.GetGamePausedStatus());

		Host.Click(resume);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(pause.activeSelf);
		Assert.False(resume.activeSelf);
	}

	static GameObject PauseButton(string tag, GameObject ctrl)
	{
		var go = new GameObject(tag);
		go.tag = tag;
		go.AddComponent<BrapsPauseResumeButtonScript>().gamePauseAndResumeControllerTxf = ctrl.transform;
		return go;
	}

	static BrapsGameMusicSettingScript MakeSettings()
	{
		var go = new GameObject("settings");
		go.SetActive(false);
		var s = go.AddComponent<BrapsGameMusicSettingScript>();
		s.gameMusicTxf = new GameObject("music").AddComponent<AudioSource>().transform;
		s.bikeSoundTxf = new GameObject("engine").AddComponent<AudioSource>().transform;
		s.bikeStartupSoundTxf = new GameObject("engine_start").AddComponent<AudioSource>().transform;
		s.gameVolumeSlider = new GameObject("music_slider").AddComponent<UISlider>();
		s.bikeVolumeSlider = new GameObject("engine_slider").AddComponent<UISlider>();
		go.SetActive(true);
		return s;
	}

	[Fact]
	public void VolumeSlidersAreSavedAndReadBackAtNextStart()
	{
		Host.Reset();
		var s = MakeSettings();
		s.gameVolumeSlider.value = 0.3f;
		s.NotifyVolumeChange();
		s.bikeVolumeSlider.value = 0.6f;
		s.NotifyBikeSoundVolumeChange();
		// The bike slider's value reaches the startup sound here and the engine sound after the
		// restart, so one slider sets both bike sources.
		Assert.Equal(0.3f, s.gameMusicTxf.GetComponent<AudioSource>().volume);
		Assert.Equal(0.6f, s.bikeStartupSoundTxf.GetComponent<AudioSource>().volume);

		// A new settings object made after this reset must take its volumes and slider positions
		// from what the first object saved.
		Host.Reset(true);
		s = MakeSettings();
		Assert.Equal(0.3f, s.gameMusicTxf.GetComponent<AudioSource>().volume);
		Assert.Equal(0.6f, s.bikeSoundTxf.GetComponent<AudioSource>().volume);
		Assert.Equal(0.3f, s.gameVolumeSlider.value);
		Assert.Equal(0.6f, s.bikeVolumeSlider.value);
	}

	[Fact]
	public void HelpShowsOnceAndGuideBlinksUntilStopped()
	{
		Host.Reset();
		var help = new GameObject("help");
		help.AddComponent<DalroraPlayHelpScript>();
		// Still showing after 9 s and gone by 10.5 s.
		Host.RunFor(9f);
		Assert.True(help.activeSelf);
		Host.RunFor(1.5f);
		Assert.False(help.activeSelf);

		Host.Reset(true);
		help = new GameObject("help");
		help.AddComponent<DalroraPlayHelpScript>();
		// After the reset, the new help object is already inactive right after AddComponent, with
		// no frame run.
		Assert.False(help.activeSelf);

		var guide = new GameObject("guide");
		var blink = new GameObject("blink").AddComponent<GUIBlinkScript>();
		blink.windowTxfArr = new Transform[] { guide.transform, null };
		Host.RunFor(1.1f);
		Assert.False(guide.activeSelf);
		Host.RunFor(1.1f);
		// The guide is off at 1.1 s and on at 2.2 s, and it stays off 2.5 s after StopBlink.
		Assert.True(guide.activeSelf);
		blink.StopBlink();
		Host.RunFor(2.5f);
		Assert.False(guide.activeSelf);
	}
}
