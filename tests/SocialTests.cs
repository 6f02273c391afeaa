/*
 * Builds the Facebook manager scene on the MenuTests window manager, with transform-handle slots
 * for the social settings, the friends list and the score. The Facebook calls are answered by the
 * test user and graph answers set in each test. MakeScene must run after Host.Reset and
 * FacebookAndroid.Reset, and it ends by welcoming the player to the game. The tests cover login,
 * friend rows, score posting and reading, logout, and rebuilding the list, and a last test covers
 * mail, share, the share icons and a link button.
 */
using System.Linq;
using Prime31;
using UnityEngine;
using Xunit;

public class SocialTests
{
	/// <summary>
	/// Three score entries. The login test expects one row, Bob with 70: Ann has the test user's
	/// id, and Cy's entry has an application id other than fb.AppID.
	/// </summary>
	const string Scores = "{\"data\":[" +
		"{\"user\":{\"id\":\"10\",\"name\":\"Ann\"},\"score\":50,\"application\":{\"id\":\"app1\"}}," +
		"{\"user\":{\"id\":\"11\",\"name\":\"Bob\"},\"score\":70,\"application\":{\"id\":\"app1\"}}," +
		"{\"user\":{\"id\":\"12\",\"name\":\"Cy\"},\"score\":90,\"application\":{\"id\":\"app2\"}}]}";

	FacebookMgrScript fb;
	FacebookWindowManagerScript fbWindow;
	UIGrid grid;

	// The Facebook manager, its window and the friends list, as the scene holds them.
	void MakeScene()
	{
		// MenuTests' window manager also provides MenuTests.windows, where the toast check reads
		// its label.
		var wm = MenuTests.MakeWindowManager();
		var handles = new GameObject("txf_mgr").AddComponent<BrapsTransformHandleMgrScript>();
		handles.TransformArr = new Transform[14];
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_WINDOW_MGR] = wm.transform;
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SOCIAL_MGR] = new GameObject("social").AddComponent<BrapsSocialSettingScript>().transform;

		var list = new GameObject("friends_list").AddComponent<GenericScrollListUpdaterScript>();
		list.friendsScrollView = new GameObject("scroll").AddComponent<UIScrollView>();
		grid = new GameObject("grid").AddComponent<UIGrid>();
		grid.transform.parent = list.friendsScrollView.transform;
		list.grid = grid;
		// This row is the template for each friend, with name and score labels as children.
		var row = new GameObject("friend_row");
		var info = row.AddComponent<DalroraFriendProfileInfoScript>();
		info.nameLabel = new GameObject("name").AddComponent<UILabel>();
		info.scoreLabel = new GameObject("score").AddComponent<UILabel>();
		info.nameLabel.transform.parent = info.scoreLabel.transform.parent = row.transform;
		list.friendProfilePrefabGO = row;
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_FB_FRIENDS_UI_SCROLL] = list.transform;
		// One list component fills both the friends-scroll slot and the profile-retriever slot.
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_FB_PROFILE_RETRIEVER] = list.transform;

		var winGO = new GameObject("fb_window");
		// The window is inactive while its fields are set, so it wakes with them already in place.
		winGO.SetActive(false);
		fbWindow = winGO.AddComponent<FacebookWindowManagerScript>();
		fbWindow.loginTxf = new GameObject("login").transform;
		fbWindow.logoutTxf = new GameObject("logout").transform;
		fbWindow.loggedInMsgTxf = new GameObject("in_msg").transform;
		fbWindow.loogedOutMsgTxf = new GameObject("out_msg").transform;
		winGO.SetActive(true);

		fb = new GameObject("fb_mgr").AddComponent<FacebookMgrScript>();
		fb.AppID = "app1";
		fb.useFbFriends = true;
		fb.debug = true;
		fb.txfHandleMgrTxf = handles.transform;
		fb.FacebookNotificationClients = new Transform[] { fbWindow.transform };
		// One frame lets the manager start before WelcomeToGame.
		Host.Frame();
		fb.WelcomeToGame();
	}

	[Fact]
	public void LoginPostsScoreFillsFriendsAndLogoutShowsLoggedOut()
	{
		Host.Reset();
		FacebookAndroid.Reset();
		FacebookAndroid.testUser = new FacebookMeResult { id = "10", name = "Ann" };
		Facebook.graphAnswers["/app1/scores"] = Scores;
		// Both graph paths return the same three scores.
		Facebook.graphAnswers["10/scores"] = Scores;
		var ride = Tests.RideScene.Build("straight_01", "straight_01", "straight_01");
		MakeScene();
		// The score slot is filled after MakeScene, from the ride's score object.
		fb.txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SCORE] = ride.score.transform;
		// Adding the manager to the ride's notification clients lets play and game-over events
		// reach it.
		ride.root.notificationClients = ride.root.notificationClients.Append(fb.transform).ToArray();

		fb.NotifyFBRequests("login", "none");
		Host.RunFor(4f);
		Assert.True(fbWindow.logoutTxf.gameObject.activeSelf);
		Assert.False(fbWindow.loginTxf.gameObject.activeSelf);

		// a run: its start looks the player up and loads the friends, its end posts the score
		ride.Play();
		Host.RunFor(1f);
		// Starting a run loads the friends: one row, Bob with 70.
		Assert.Equal(1, grid.transform.childCount);
		var row = grid.transform.GetChild(0).GetComponent<DalroraFriendProfileInfoScript>();
		Assert.Equal("Bob", row.nameLabel.text);
		Assert.Equal("70", row.scoreLabel.text);
		ride.root.TriggerGameOver();
		Host.Frames(2);
		Assert.True(ride.score.scoreVal > 0);
		// Game over posts the run's score once it is above zero.
		Assert.Contains("Facebook: score posted " + ride.score.scoreVal, Host.log);

		// the next run reads the player's own score
		ride.root.TriggerGameReset();
		Host.Frames(3);
		ride.root.TriggerGamePlay();
		// The next run reads the player's own score, 50, from Ann's entry.
		Assert.Equal(50, ride.score.myFbScore);

		fb.NotifyFBRequests("logout", "none");
		Host.RunFor(1f);
		// Logging out ends the session and shows login and the logged-out message.
		Assert.False(FacebookAndroid.isSessionValid());
		Assert.True(fbWindow.loginTxf.gameObject.activeSelf);
		Assert.True(fbWindow.loogedOutMsgTxf.gameObject.activeSelf);
	}

	[Fact]
	public void AFriendsListUpdatedWhileItIsBuiltIsBuiltAgainFromTheNewList()
	{
		Host.Reset();
		FacebookAndroid.Reset();
		MakeScene();
		var list = fb.txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_FB_FRIENDS_UI_SCROLL].GetComponent<GenericScrollListUpdaterScript>();
		System.Func<string[], System.Collections.Generic.List<FacebookMgrScript.PlayerProfileStructType>> friends = names =>
			names.Select(n => new FacebookMgrScript.PlayerProfileStructType { playerName = n }).ToList();
		list.UpdateList(friends(new[] { "Ann", "Bob", "Cy" }));
		Host.Frames(5);
		// A second list arrives five frames into building the first one. Eight frames later, the
		// grid must hold only Dee and Eve, in that order.
		list.UpdateList(friends(new[] { "Dee", "Eve" }));
		Host.Frames(8);
		Assert.Equal(new[] { "Dee", "Eve" }, grid.transform.Cast<Transform>().Select(t => t.GetComponent<DalroraFriendProfileInfoScript>().nameLabel.text));
	}

	[Fact]
	public void LoginWithoutUserFails()
	{
		Host.Reset();
		FacebookAndroid.Reset();
		MakeScene();
		fb.NotifyFBRequests("login", "none");
		Host.RunFor(2f);
		// With no test user, login fails, the status reads 0 and login stays visible.
		Assert.Contains("fb_mgrFB_STATE_LOGIN_FAILED", Host.log);
		Assert.Equal(0, BrapsSocialSettingScript.FbGetLoginStatus());
		Assert.True(fbWindow.loginTxf.gameObject.activeSelf);
	}

	[Fact]
	public void PostWithoutScreenshotPostsTheTextAlone()
	{
		Host.Reset();
		FacebookAndroid.Reset();
		FacebookAndroid.testUser = new FacebookMeResult { id = "10", name = "Ann" };
		MakeScene();
		fb.NotifyFBRequests("login", "none");
		Host.RunFor(4f);
		fb.FbPostImageAndText("Level done");
		Assert.Contains(Host.log, l => l.StartsWith("Facebook: posted Level done"));
		// Posting without a screenshot logs the text and shows "Post Completed" in the toast
		// window.
		Assert.Equal("Post Completed", MenuTests.windows[WINDOW_MGR.WINDOW_ID_TOAST].GetComponent<UILabel>().text);
	}

	[Fact]
	public void ShareButtonsIconsAndLink()
	{
		Host.Reset();
		var settings = new GameObject("social").AddComponent<BrapsSocialSettingScript>();
		// Mail and share are expected to name this screenshot path along with the text.
		string shot = Application.persistentDataPath + "/" + BrapsSocialSettingScript.screenshotFilename;
		var mail = new GameObject("mail").AddComponent<BrapsSocialMailScript>();
		mail.mBrapsSocialSettingScript = settings;
		mail.MailPostImageAndText("Beat me");
		Assert.Contains(Host.log, l => l.StartsWith("Etcetera: mail") && l.Contains("Beat me") && l.Contains(shot));
		var other = new GameObject("other").AddComponent<BrapsSocialOtherAppsScript>();
		other.mBrapsSocialSettingScript = settings;
		other.OtherAppsPostImageAndText("Beat me");
		Assert.Contains("Etcetera: share image " + shot + " Beat me", Host.log);

		var icons = new GameObject("icons").AddComponent<BrapsSocialIconMgrScript>();
		icons.iconArray = new Transform[4];
		icons.activeBorderArray = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			icons.iconArray[i] = new GameObject("icon" + i).transform;
			icons.activeBorderArray[i] = new GameObject("border" + i).transform;
		}
		Host.Frame();
		// After the first frame, icon 0 is shown. ShowIcon("MAIL") lights border 2 and hides icon
		// 0.
		Assert.True(icons.iconArray[0].gameObject.activeSelf);
		icons.ShowIcon("MAIL");
		Assert.True(icons.activeBorderArray[2].gameObject.activeSelf);
		Assert.False(icons.iconArray[0].gameObject.activeSelf);

		var link = new GameObject("link");
		link.AddComponent<OpenURLScript>().url = "https://www.page.example/pages/studio";
		// A click on the link button must log its url.
		Host.Click(link);
		Assert.Contains(Host.log, l => l.Contains("https://www.page.example/pages/studio"));
	}
}
