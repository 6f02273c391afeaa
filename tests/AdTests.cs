/*
 * Plays the ad manager, the save-me video manager and the two ad event notifiers through runs and
 * video requests. It judges the result from Host.log lines that contain " shown". Each test calls
 * Host.Reset and then MakeScene, which rebuilds the static fields the test reads; the pro test
 * creates its IAP manager before MakeScene. PlayFourRuns steps through four runs and calls back
 * after each one, so the count can be checked run by run. The video tests set the networks up
 * through ChartboostAndroid.init and AdColony.Configure before asking for a video.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class AdTests
{
	/// <summary>
	/// These are shared by every test of the class and overwritten by each MakeScene call, so a
	/// test must build its scene before reading them.
	/// </summary>
	static BrapsChartBoostMgrScript adMgr;
	static BrapsSaveMeFreeMgrScript saveMe;
	static BrapsThirdPersonRaceControllerRootScript root;
	/// <summary>
	/// Index i holds the window whose WINDOW_ID is i, so a WINDOW_MGR window id indexes straight
	/// into this array.
	/// </summary>
	static GameObject[] windows;

	// The ad manager (tag ad_mgr), the save-me's video manager, the ad event notifier, the player root
	// and the window manager, as the scene holds them, once the ads are set up and the game welcomed.
	static void MakeScene()
	{
		// Both static video events are cleared first, so nothing an earlier test's scene attached
		// to them is left on them.
		AdColony.OnVideoFinished = null;
		ChartboostAndroid.didCompleteRewardedVideoEvent = null;
		var adGO = new GameObject("ad_mgr");
		adGO.tag = "ad_mgr";
		adMgr = adGO.AddComponent<BrapsChartBoostMgrScript>();

		root = new GameObject("player_root").AddComponent<BrapsThirdPersonRaceControllerRootScript>();
		root.gameObject.AddComponent<Rigidbody>();
		root.notificationClients = new Transform[] { adGO.transform };

		var handles = new GameObject("transform_mgr").AddComponent<BrapsTransformHandleMgrScript>();
		handles.TransformArr = new Transform[14];
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT] = root.transform;
		var wm = new GameObject("window_mgr").AddComponent<iWindowManagerScript>();
		wm.transformMgrTxf = handles.transform;
		windows = new GameObject[7];
		for (int i = 0; i < windows.Length; i++)
		{
			windows[i] = new GameObject("window" + i);
			windows[i].AddComponent<WindowScript>().WINDOW_ID = i;
		}
		wm.WindowArray = windows;

		var saveMeGO = new GameObject("saveme_reward_video_mgr");
		saveMeGO.tag = "saveme_reward_video_mgr";
		saveMe = saveMeGO.AddComponent<BrapsSaveMeFreeMgrScript>();
		saveMe.playerTxf = root.transform;
		saveMe.WindowManagerTxf = wm.transform;

		var notifierGO = new GameObject("ad_event_notifier");
		var notifier = notifierGO.AddComponent<BrapsAdsSaveMeEventNotifierScript>();
		notifier.saveMeFreeMgrTxf = saveMeGO.transform;
		notifier.adsMgrTxf = adGO.transform;
		notifierGO.AddComponent<BrapsAdColonyEventNotifierScript>().adnetworkMgrTxf = notifierGO.transform;

		Host.Frames(12);
		root.SendMessage("WelcomeToGame");
	}

	static string[] AdsShown()
	{
		// The leading space in " shown" is part of the match. Lines keep their log order, so index
		// 7 is the eighth ad logged.
		return Host.log.Where(l => l.Contains(" shown")).ToArray();
	}

	// Four runs, each ending (the player root's EndGame) and then opening the score menu.
	static void PlayFourRuns(System.Action<int> afterRun)
	{
		var scoreMenu = new GameObject("score_menu");
		scoreMenu.SetActive(false);
		scoreMenu.AddComponent<BrapsScoreMenuOnEnableScript>().chartboostMgrTxf = adMgr.transform;
		for (int run = 1; run <= 4; run++)
		{
			adMgr.SendMessage("PlayGame");
			adMgr.SendMessage("EndGame");
			// The 1.1 s after EndGame and the 2.6 s with the menu open give each step time to log
			// its ad before afterRun reads the log.
			Host.RunFor(1.1f);
			scoreMenu.SetActive(true);
			Host.RunFor(2.6f);
			scoreMenu.SetActive(false);
			afterRun(run);
		}
	}

	[Fact]
	public void RunEndAndScoreMenuShowFullScreenAdsAndEveryFourthAVideo()
	{
		Host.Reset();
		MakeScene();
		// Two ads per run, so the log holds 2, 4, 6 and then 8 lines after runs one to four.
		PlayFourRuns(run => Assert.Equal(2 * run, AdsShown().Length));
		string[] ads = AdsShown();
		Assert.All(ads.Take(7), l => Assert.DoesNotContain("video", l));
		// ads[7] is the last line, logged in run four after the score menu opened, and it is the
		// only video.
		Assert.Contains("rewarded video", ads[7]);
	}

	[Fact]
	public void WithProPaidNoAdIsShown()
	{
		Host.Reset();
		var storeKit = new GameObject("storekit_mgr").AddComponent<BrapsIapManagerScript>();
		MakeScene();
		BillingService.MarkPaid(AssetManagerRunScript.PRODUCT_ID_PRO);
		// The pro id is marked paid before the purchase message, and from then on no run may log
		// any ad.
		storeKit.SendMessage("BuyStoreItem", AssetManagerRunScript.PRODUCT_ID_PRO);
		PlayFourRuns(run => Assert.Empty(AdsShown()));

		// the play menu's No-Ads button, hidden at start, stays hidden after the shop and back
		Transform playMenu = windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].transform;
		var noAds = new GameObject("no_ads").AddComponent<BrapsNoAdsEnableDisableScript>();
		noAds.adDisplayButton = new GameObject("no_ads_button").AddComponent<UIButton>();
		// Both become children of the play menu. activeSelf on the button reads only its own flag,
		// so hiding or showing the play menu does not change what the checks below see.
		noAds.transform.parent = noAds.adDisplayButton.transform.parent = playMenu;
		iWindowManagerScript wm = saveMe.WindowManagerTxf.GetComponent<iWindowManagerScript>();
		wm.Show(WINDOW_MGR.BUTTON_TYPE_GENERIC_HOME);
		Host.Frame();
		Assert.False(noAds.adDisplayButton.gameObject.activeSelf);
		wm.Show(WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_SHOP);
		Assert.False(playMenu.gameObject.activeSelf);
		wm.Show(WINDOW_MGR.BUTTON_TYPE_GENERIC_HOME);
		Assert.True(playMenu.gameObject.activeSelf);
		Assert.False(noAds.adDisplayButton.gameObject.activeSelf);
	}

	[Fact]
	public void FreeSaveMeVideoRevivesThePlayerAndAnotherVideoIsCached()
	{
		Host.Reset();
		MakeScene();
		iWindowManagerScript wm = saveMe.WindowManagerTxf.GetComponent<iWindowManagerScript>();
		wm.Show(WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_GAME_OVER);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_SAVE_ME].activeSelf);

		// the save-me window's free button
		adMgr.SendMessage("ShowRewardedVideo");
		Assert.Contains("Chartboost: rewarded video shown at None", Host.log);
		Assert.True(adMgr.isShielded);
		// After 0.6 s the play menu is back, the save-me window is gone, and a video is cached
		// again at the same location.
		Host.RunFor(0.6f);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_PLAY_MENU].activeSelf);
		Assert.False(windows[WINDOW_MGR.WINDOW_ID_SAVE_ME].activeSelf);
		Assert.True(ChartboostAndroid.hasCachedRewardedVideo("None"));
	}

	[Fact]
	public void WithoutChartboostVideoTheAdColonyVideoRevives()
	{
		Host.Reset();
		MakeScene();
		// After this init call, the same request is expected to reach AdColony instead, and the
		// player is still shielded.
		ChartboostAndroid.init("app", "signature", true);
		adMgr.SendMessage("ShowRewardedVideo");
		Assert.Contains("AdColony: video shown in zone YOUR_ADCOLONY_VIDEO_ZONE_ID", Host.log);
		Assert.True(adMgr.isShielded);
	}

	[Fact]
	public void WithNoVideoTheSaveMeSaysSoAndNobodyIsRevived()
	{
		Host.Reset();
		MakeScene();
		ChartboostAndroid.init("app", "signature", true);
		AdColony.Configure("2.0.7", "app", new string[0]);
		adMgr.SendMessage("ShowRewardedVideo");
		Assert.Contains("Etcetera: toast Ad Video Not Ready. Use Gems", Host.log);

		// a later video, such as the score menu's, revives nobody
		AdColony.Configure("2.0.7", "app", new[] { "YOUR_ADCOLONY_VIDEO_ZONE_ID" });
		AdColony.ShowVideoAd("YOUR_ADCOLONY_VIDEO_ZONE_ID");
		Host.RunFor(0.6f);
		Assert.False(adMgr.isShielded);
	}
}
