/*
 * Tests the star store scripts by building a small scene, clicking buttons through Host and
 * checking the results. BuildStore saves a star count, creates a window manager tagged
 * iap_window_mgr with three windows and eighteen inactive popups, and adds the asset and store kit
 * managers. It fills the windowMgr, popups and windowButton fields that the tests read afterwards.
 * Results are read from three places: the saved STS_stars and STS_hearts counts, which popups are
 * active, and whether the window button's collider is enabled. Every test calls Host.Reset before
 * building its scene.
 */
using UnityEngine;
using Xunit;

public class StarStoreTests
{
	/// <summary>
	/// BuildStore fills these three fields, so a test must call it before reading them.
	/// </summary>
	WindowManagerScript windowMgr;
	Transform[] popups;
	Collider windowButton;

	// The star store's scene: the window manager (tag iap_window_mgr) with its three windows, one
	// holding a button collider, and its popups; the asset manager (tag asset_mgr) and the store kit
	// manager (tag storekit_mgr).
	void BuildStore(int stars, bool withStoreKit = true)
	{
		// Seeds the saved count that the Stars property reads back.
		PlayerPrefs.SetInt("STS_stars", stars);
		GameObject go = new GameObject("window_mgr");
		go.tag = "iap_window_mgr";
		windowMgr = go.AddComponent<WindowManagerScript>();
		windowMgr.WindowArray = new Transform[3];
		for (int i = 0; i < 3; i++)
			windowMgr.WindowArray[i] = new GameObject("window" + i).transform;
		// The tests read this collider's enabled flag to see whether the windows take input.
		// Opening a store popup turns it off, and closing one turns it back on.
		windowButton = new GameObject("button").AddComponent<Collider>();
		windowButton.transform.parent = windowMgr.WindowArray[0];
		// The popups are indexed by the window manager's POPUP_ID_* fields. All of them start
		// inactive, so an active popup shows that the code under test opened it.
		popups = new Transform[18];
		for (int i = 0; i < popups.Length; i++)
		{
			popups[i] = new GameObject("popup" + i).transform;
			popups[i].gameObject.SetActive(false);
		}
		windowMgr.popupWindowArr = popups;
		GameObject assetMgr = new GameObject("asset_mgr");
		assetMgr.tag = "asset_mgr";
		assetMgr.AddComponent<AssetManagerScript>();
		// With this set to false, a test can check what a pack button does when no storekit_mgr
		// exists.
		if (withStoreKit)
		{
			GameObject storeKit = new GameObject("storekit_mgr");
			storeKit.tag = "storekit_mgr";
			storeKit.AddComponent<BrapsIapManagerScript>();
		}
		Host.Frame();
	}

	// A button of type T under parent (a popup or none), with its tag.
	T Button<T>(string tag, Transform parent = null) where T : MonoBehaviour
	{
		// The object is named after its tag, and the same tag string is used for both.
		GameObject go = new GameObject(tag);
		go.tag = tag;
		go.transform.parent = parent;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Both counts fall back to 0 when never saved, so tests that set no hearts expect Hearts to be
	/// 0.
	/// </summary>
	int Stars { get { return PlayerPrefs.GetInt("STS_stars", 0); } }
	int Hearts { get { return PlayerPrefs.GetInt("STS_hearts", 0); } }

	[Fact]
	public void LabelsShowAndFollowTheSavedCountsAndResetClearsStars()
	{
		Host.Reset();
		// Hearts are saved before the scene is built, unlike stars, which BuildStore saves.
		PlayerPrefs.SetInt("STS_hearts", 3);
		BuildStore(2500);
		UILabel stars = new GameObject("stars").AddComponent<UILabel>();
		stars.gameObject.AddComponent<StoreStarCountScript>();
		UILabel hearts = new GameObject("hearts").AddComponent<UILabel>();
		hearts.gameObject.AddComponent<StoreHeartCountScript>();
		Host.Frame();
		// Stars are padded to seven digits and hearts to three, so 2500 shows as "0002500" and 3
		// as "003".
		Assert.Equal("0002500", stars.text);
		Assert.Equal("003", hearts.text);

		// ConsumeHeart takes hearts from 3 to 2, and the label shows this after one frame. Reset
		// does not clear the stars at once: they read 0 only after 1.6 seconds have run.
		GameObject.FindGameObjectWithTag("asset_mgr").GetComponent<AssetManagerScript>().ConsumeHeart();
		Host.Click(Button<StoreResetStarsScript>("reset").gameObject);
		Host.Frame();
		Assert.Equal("002", hearts.text);
		Host.RunFor(1.6f);
		Assert.Equal(0, Stars);
		Assert.Equal("0000000", stars.text);
	}

	[Fact]
	public void ALifeForStarsIsConfirmedThenSpendsStarsAndAddsAHeart()
	{
		Host.Reset();
		BuildStore(2500);
		GetIt_OneLifeScript getLife = Button<GetIt_OneLifeScript>("get_life");
		getLife.WindowManagerTxf = windowMgr.transform;
		Host.Click(getLife.gameObject);
		// With enough stars, the first click only opens the confirmation popup and blocks window
		// input. No stars are spent yet.
		Assert.True(popups[windowMgr.POPUP_ID_GET_ONE_LIFE].gameObject.activeSelf);
		Assert.False(windowButton.enabled);

		StoreButtonGetLifeScript ok = Button<StoreButtonGetLifeScript>("ok", popups[windowMgr.POPUP_ID_GET_ONE_LIFE]);
		ok.windowManagerTxf = windowMgr.transform;
		Host.Click(ok.gameObject);
		// Confirming spends STARS_FOR_ONE_LIFE_COUNTS, adds one heart and replaces the
		// confirmation popup with the success popup.
		Assert.Equal(2500 - StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS, Stars);
		Assert.Equal(1, Hearts);
		Assert.False(popups[windowMgr.POPUP_ID_GET_ONE_LIFE].gameObject.activeSelf);
		Assert.True(popups[windowMgr.POPUP_ID_PURCHASE_SUCCESS].gameObject.activeSelf);
	}

	[Fact]
	public void TooFewStarsForALifeShowsNotEnoughStarsAndSpendsNothing()
	{
		Host.Reset();
		// With 1999 stars, the click skips the confirmation popup and goes straight to
		// not-enough-stars.
		BuildStore(1999);
		GetIt_OneLifeScript getLife = Button<GetIt_OneLifeScript>("get_life");
		getLife.WindowManagerTxf = windowMgr.transform;
		Host.Click(getLife.gameObject);
		Assert.True(popups[windowMgr.POPUP_ID_NOT_ENOUGH_STARS].gameObject.activeSelf);
		Assert.False(popups[windowMgr.POPUP_ID_GET_ONE_LIFE].gameObject.activeSelf);
		Assert.Equal(1999, Stars);
		Assert.Equal(0, Hearts);
	}

	[Fact]
	public void AnUnpaidPackFailsAndAPaidOneCreditsItsStars()
	{
		Host.Reset();
		BuildStore(100);
		BuyStarButtonScript pack = Button<BuyStarButtonScript>("basic_pack");
		Host.Click(pack.gameObject);
		// An unpaid purchase still shows the in-progress popup first, then logs the billing
		// failure and swaps to the failed popup.
		Assert.Contains("---->ShowPurchaseInProgressPopupWindow", Host.log);
		Assert.Contains("Billing: purchase STS_BasicPack unpaid", Host.log);
		Assert.True(popups[windowMgr.POPUP_ID_PURCHASE_FAILED].gameObject.activeSelf);
		Assert.False(popups[windowMgr.POPUP_ID_PURCHASE_IN_PROG].gameObject.activeSelf);
		Assert.Equal(100, Stars);

		BillingService.MarkPaid("STS_BasicPack");
		Host.Click(pack.gameObject);
		// Once the pack is marked paid, the same button adds 2000 stars, taking 100 to 2100.
		Assert.Equal(2100, Stars);
		Assert.True(popups[windowMgr.POPUP_ID_PURCHASE_SUCCESS].gameObject.activeSelf);
		Assert.False(popups[windowMgr.POPUP_ID_PURCHASE_FAILED].gameObject.activeSelf);
	}

	[Fact]
	public void APaidLifeAndStarsPackCreditsBoth()
	{
		Host.Reset();
		BuildStore(0);
		BillingService.MarkPaid("STS_One_Life_And_2000_Stars");
		Host.Click(Button<StoreBuySmallPackStarScript>("small_pack").gameObject);
		// Starting from 0, the combined pack gives both 2000 stars and one heart.
		Assert.Equal(2000, Stars);
		Assert.Equal(1, Hearts);
	}

	[Fact]
	public void APaidProHidesTheStoresBuyProButton()
	{
		Host.Reset();
		BuildStore(0);
		StoreBuyProHideScript buyPro = Button<StoreBuyProHideScript>("buy_pro", windowMgr.transform);
		// The message goes straight to the store kit manager. The button stays visible after an
		// unpaid attempt and hides only after a paid one.
		GameObject.FindGameObjectWithTag("storekit_mgr").SendMessage("BuyStoreItem", AssetManagerRunScript.PRODUCT_ID_PRO);
		Assert.True(buyPro.gameObject.activeSelf);
		BillingService.MarkPaid(AssetManagerRunScript.PRODUCT_ID_PRO);
		GameObject.FindGameObjectWithTag("storekit_mgr").SendMessage("BuyStoreItem", AssetManagerRunScript.PRODUCT_ID_PRO);
		Assert.False(buyPro.gameObject.activeSelf);
	}

	[Fact]
	public void WithNoStoreKitManagerAPackLeavesNoInProgressPopup()
	{
		Host.Reset();
		BuildStore(0, withStoreKit: false);
		Host.Click(Button<BuyStarButtonScript>("basic_pack").gameObject);
		// Without the store kit manager, the click opens no popup and never blocks window input.
		Assert.False(popups[windowMgr.POPUP_ID_PURCHASE_IN_PROG].gameObject.activeSelf);
		Assert.True(windowButton.enabled);
	}

	[Fact]
	public void AutoHideAndOkClosePopupsAndGiveTheWindowsTheirInputBack()
	{
		Host.Reset();
		// With 0 stars, the get_life click takes the not-enough-stars path.
		BuildStore(0);
		// The not-enough-stars popup hides itself after three seconds.
		Button<StoreHideNotEnoughStarsScript>("auto_hide", popups[windowMgr.POPUP_ID_NOT_ENOUGH_STARS]).WindowMgrTxf = windowMgr.transform;
		GetIt_OneLifeScript getLife = Button<GetIt_OneLifeScript>("get_life");
		getLife.WindowManagerTxf = windowMgr.transform;
		Host.Click(getLife.gameObject);
		// At 2.9 seconds the popup is still open. By 3.1 seconds it has closed and window input is
		// back.
		Host.RunFor(2.9f);
		Assert.True(popups[windowMgr.POPUP_ID_NOT_ENOUGH_STARS].gameObject.activeSelf);
		Assert.False(windowButton.enabled);
		Host.RunFor(0.2f);
		Assert.False(popups[windowMgr.POPUP_ID_NOT_ENOUGH_STARS].gameObject.activeSelf);
		Assert.True(windowButton.enabled);

		// The pack is still unpaid here, so this opens the failed popup, whose OK button closes
		// it.
		Host.Click(Button<BuyStarButtonScript>("basic_pack").gameObject);
		StorePurchaseFailedOkButtonScript ok = Button<StorePurchaseFailedOkButtonScript>("ok", popups[windowMgr.POPUP_ID_PURCHASE_FAILED]);
		ok.windowMgrTxf = windowMgr.transform;
		Host.Click(ok.gameObject);
		Assert.False(popups[windowMgr.POPUP_ID_PURCHASE_FAILED].gameObject.activeSelf);
		Assert.True(windowButton.enabled);

		BillingService.MarkPaid("STS_BasicPack");
		Host.Click(Button<BuyStarButtonScript>("basic_pack").gameObject);
		// A paid purchase keeps window input blocked until the success popup's OK is clicked.
		Assert.False(windowButton.enabled);
		PurchaseSuccessOKScript successOk = Button<PurchaseSuccessOKScript>("ok", popups[windowMgr.POPUP_ID_PURCHASE_SUCCESS]);
		successOk.WindowMgrTxf = windowMgr.transform;
		Host.Click(successOk.gameObject);
		Assert.False(popups[windowMgr.POPUP_ID_PURCHASE_SUCCESS].gameObject.activeSelf);
		Assert.True(windowButton.enabled);
	}

	[Fact]
	public void BackLeavesTheShopForTheGameMenu()
	{
		Host.Reset();
		// No BuildStore here: the back button works only from the three transforms it is given.
		GameObject gameMenu = new GameObject("game_menu");
		gameMenu.SetActive(false);
		GameObject shop = new GameObject("shop");
		GameObject buyStars = new GameObject("buy_stars");
		ShopMenuBackButtonScript back = Button<ShopMenuBackButtonScript>("back", shop.transform);
		back.GameMenuWindowTxf = gameMenu.transform;
		back.ShopMenuWindowTxf = shop.transform;
		// Every window in this list is deactivated along with the shop.
		back.windowListTxf = new Transform[] { buyStars.transform };
		Host.Click(back.gameObject);
		Assert.True(gameMenu.activeSelf);
		Assert.False(shop.activeSelf);
		Assert.False(buyStars.activeSelf);
	}
}
