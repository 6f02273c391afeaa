/*
 * Builds the bike game's shop, with windows, asset manager, store kit manager, game system and
 * price updater, on top of a billing service whose product list and paid products the tests set.
 * Purchases are driven by clicking buy buttons on the open shop window, then checked through the
 * windows shown, the log, PlayerPrefs credits and item labels. BuildShop must run before Item,
 * PriceItem, BuyButton and OpenShop, since they use its fields. Rider and bike selection and the
 * bike repository are tested separately. The statically imported Go takes (name, parent, tag), a
 * different order from ShooterScene.Go.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Tests.RideScene;

public class ShopTests
{
	/// <summary>
	/// The two product ids the billing service lists. Tests mark them paid to make their purchases
	/// succeed.
	/// </summary>
	const string PRO = "com.jalvavanapps.motothrillz.pro";
	const string LEVEL3 = "com.jalvavanapps.motothrillz.level3";

	/// <summary>
	/// 32 windows, where windows[i] has WINDOW_ID i, so WINDOW_MGR ids index this array directly.
	/// </summary>
	GameObject[] windows;
	GameSystemScript gameSystem;
	Transform storeKit;
	Transform shopItems;

	// The bike game's shop scene: the window manager with its windows, the asset manager, the store
	// kit manager, the game system pointing at both, and the shop's items, whose prices the status
	// updater refreshes. The store lists the Pro and level 3 products.
	void BuildShop(bool online)
	{
		InternetReachabilityVerifier.Instance.status = online ? InternetReachabilityVerifier.Status.NetVerified : InternetReachabilityVerifier.Status.Offline;
		BillingService.products = new List<BillingProduct> { new BillingProduct(PRO, "$2.99"), new BillingProduct(LEVEL3, "$0.99") };
		BrapsTransformHandleMgrScript handles = Go("transform_mgr").AddComponent<BrapsTransformHandleMgrScript>();
		// 14 handle slots, of which only the player root is filled.
		handles.TransformArr = new Transform[14];
		handles.TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_PLAYER_ROOT] = Go("player_root").transform;
		iWindowManagerScript windowMgr = Go("window_mgr").AddComponent<iWindowManagerScript>();
		windowMgr.transformMgrTxf = handles.transform;
		windows = new GameObject[32];
		for (int i = 0; i < windows.Length; i++)
			windows[i] = Go("window" + i);
		foreach (GameObject w in windows)
			w.AddComponent<WindowScript>().WINDOW_ID = System.Array.IndexOf(windows, w);
		// Every id from IAP_INPROGRESS to IAP_PURCHASE_FAILED, inclusive, becomes an overlay
		// window.
		for (int i = WINDOW_MGR.WINDOW_ID_IAP_INPROGRESS; i <= WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_FAILED; i++)
			windows[i].GetComponent<WindowScript>().WINDOW_TYPE = WINDOW_MGR.WINDOW_TYPE_OVERLAY;
		windowMgr.WindowArray = windows;
		GameObject assetMgr = Go("asset_mgr", null, "asset_mgr");
		assetMgr.AddComponent<AssetManagerRunScript>();
		BrapsIapManagerScript iapMgr = Go("storekit_mgr", null, "storekit_mgr").AddComponent<BrapsIapManagerScript>();
		iapMgr.windowMgrTxf = windowMgr.transform;
		storeKit = iapMgr.transform;
		gameSystem = Go("game_system").AddComponent<GameSystemScript>();
		gameSystem.assetMgrTxf = assetMgr.transform;
		gameSystem.iapStoreMgrTxf = storeKit;
		shopItems = Go("shop_items").transform;
		BrapsIapItemsStatusUpdater updater = Go("status_updater").AddComponent<BrapsIapItemsStatusUpdater>();
		updater.gameSystemTxf = gameSystem.transform;
		// The updater refreshes prices only for items under shopItems.
		updater.windowArrForPriceUpdate = new Transform[] { shopItems };
	}

	// A component of type T on a new shop item tagged tag, its inspector fields set before it wakes.
	T Item<T>(string tag, System.Action<T> setUp) where T : MonoBehaviour
	{
		GameObject go = Go(tag, shopItems, tag);
		// Unity does not wake components on an inactive object. Adding T while inactive lets setUp
		// fill its fields before Awake runs on SetActive(true).
		go.SetActive(false);
		T item = go.AddComponent<T>();
		setUp(item);
		go.SetActive(true);
		return item;
	}

	Dalrora_IAP_Items_Price_Update_Script PriceItem(string tag)
	{
		// Each price item gets price, buy and purchased children, which the tests toggle and read.
		return Item<Dalrora_IAP_Items_Price_Update_Script>(tag, item => {
			item.gameSystemTxf = gameSystem.transform;
			item.itemPrice = Go("price", item.transform).AddComponent<UILabel>();
			item.buyButtonTxf = Go("buy", item.transform).transform;
			item.purchasedLabelTxf = Go("purchased", item.transform).transform;
		});
	}

	// A buy button tagged for its product on the open shop window.
	GameObject BuyButton(string tag)
	{
		// Each call makes its own IAP window manager pointing at the shared store kit.
		IAP_WindowManagerScript iapWindowMgr = Go("iap_window_mgr").AddComponent<IAP_WindowManagerScript>();
		iapWindowMgr.storeKitMgrTxf = storeKit;
		// The button is a child of the shop window and is tagged with its product tag.
		BuyProductButtonGenericScript button = Go(tag, windows[WINDOW_MGR.WINDOW_ID_SHOP].transform, tag).AddComponent<BuyProductButtonGenericScript>();
		button.myWindowTxf = windows[WINDOW_MGR.WINDOW_ID_SHOP].transform;
		button.iapWindowMgrTxf = iapWindowMgr.transform;
		button.WindowMgrTxf = GameObject.Find("window_mgr").transform;
		return button.gameObject;
	}

	void OpenShop()
	{
		// One frame lets the built objects start before the shop window asks the window manager to
		// open the shop.
		Host.Frame();
		windows[WINDOW_MGR.WINDOW_ID_SHOP].GetComponent<WindowScript>().windowMgrGO = GameObject.Find("window_mgr");
		windows[WINDOW_MGR.WINDOW_ID_SHOP].GetComponent<WindowScript>().SendCommandToWindowMgr(WINDOW_MGR.BUTTON_TYPE_PLAY_MENU_SHOP);
	}

	[Fact]
	public void PricesShowOnceTheProductListIsInAndOwnedItemsShowAsPurchased()
	{
		Host.Reset();
		BuildShop(true);
		Dalrora_IAP_Items_Price_Update_Script pro = PriceItem("iap_item_pro");
		Dalrora_IAP_Items_Price_Update_Script level3 = PriceItem("iap_item_level_3");
		// Before the product list arrives, the Pro price is not shown.
		Assert.NotEqual("$2.99", pro.itemPrice.text);
		OpenShop();
		BillingService.MarkPaid(LEVEL3);
		Host.Click(BuyButton("button_generic_buy_level3"));

		// After 1.6 s, unpaid Pro shows its price and buy button. Paid level 3 hides both and
		// shows its purchased label.
		Host.RunFor(1.6f);
		Assert.Equal("$2.99", pro.itemPrice.text);
		Assert.True(pro.buyButtonTxf.gameObject.activeSelf);
		Assert.False(pro.purchasedLabelTxf.gameObject.activeSelf);
		Assert.False(level3.itemPrice.gameObject.activeSelf);
		Assert.False(level3.buyButtonTxf.gameObject.activeSelf);
		Assert.True(level3.purchasedLabelTxf.gameObject.activeSelf);
	}

	[Fact]
	public void AnUnpaidPurchaseOpensPurchaseFailedAndCreditsNothing()
	{
		Host.Reset();
		BuildShop(true);
		OpenShop();
		// Nothing is marked paid. The log must show the in-progress window and an unpaid Pro
		// purchase, and no Pro or hearts must be credited.
		Host.Click(BuyButton("button_buy_pro"));
		Host.Click(BuyButton("hearts_150"));
		Assert.Contains(Host.log, l => l.EndsWith("show window id:" + WINDOW_MGR.WINDOW_ID_IAP_INPROGRESS));
		Assert.Contains("Billing: purchase " + PRO + " unpaid", Host.log);
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_FAILED].activeSelf);
		Assert.False(AssetManagerRunScript.StaticIsPro());
		Assert.Equal(0, PlayerPrefs.GetInt(DalroraAssetsStatusMgrScript.PickupHeartsID, 0));
	}

	[Fact]
	public void OfflineTheNotConnectedWindowOpensAndNoPurchaseStarts()
	{
		Host.Reset();
		BuildShop(false);
		OpenShop();
		// Offline, the buy click opens the not-connected window and no purchase is logged.
		Host.Click(BuyButton("button_buy_pro"));
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_INTERNET_NOT_CONNECTED].activeSelf);
		Assert.DoesNotContain(Host.log, l => l.StartsWith("Billing: purchase"));
	}

	[Fact]
	public void APaidProHidesProAndNoAdsAndPaidPacksCreditHeartsAndCoins()
	{
		Host.Reset();
		BuildShop(true);
		System.Action<BrapsUpdateIapItemStatusScript> setUp = b => b.gameSystemTxf = gameSystem.transform;
		BrapsUpdateIapItemStatusScript proButton = Item("iap_item_pro", setUp);
		BrapsUpdateIapItemStatusScript noAdsButton = Item("button_generic_no_ads", setUp);
		OpenShop();
		foreach (string product in new[] { PRO, "com.jalvavanapps.motothrillz.150hearts", "com.jalvavanapps.motothrillz.5kcoins" })
			BillingService.MarkPaid(product);
		Host.Click(BuyButton("button_buy_pro"));
		// A paid Pro opens the success window. The paid packs credit 150 hearts and 5000 coins.
		Assert.True(windows[WINDOW_MGR.WINDOW_ID_IAP_PURCHASE_SUCCESS].activeSelf);
		Host.Click(BuyButton("hearts_150"));
		Host.Click(BuyButton("button_buy_5k_coins"));
		Assert.Equal(150, PlayerPrefs.GetInt(DalroraAssetsStatusMgrScript.PickupHeartsID, 0));
		Assert.Equal(5000, PlayerPrefs.GetInt(DalroraAssetsStatusMgrScript.PickupCoinsID, 0));

		Host.RunFor(1.6f);
		// After the status refresh, both the Pro item and the no-ads button are hidden.
		Assert.False(proButton.gameObject.activeSelf);
		Assert.False(noAdsButton.gameObject.activeSelf);
		// An ad display created after the purchase hides its button within one frame.
		BrapsNoAdsEnableDisableScript adDisplay = Go("ad_display").AddComponent<BrapsNoAdsEnableDisableScript>();
		adDisplay.adDisplayButton = Go("ad_button").AddComponent<UIButton>();
		Host.Frame();
		Assert.False(adDisplay.adDisplayButton.gameObject.activeSelf);
		// A Pro price item shown for the first time shows Pro as owned
		Dalrora_IAP_Items_Price_Update_Script proPrice = PriceItem("iap_item_pro");
		Assert.False(proPrice.buyButtonTxf.gameObject.activeSelf);
		Assert.True(proPrice.purchasedLabelTxf.gameObject.activeSelf);
	}

	[Fact]
	public void ARiderToggleSwapsTheRiderAndIsReadBackAtTheNextStartAndABikeToggleSwapsTheBike()
	{
		Host.Reset();
		DalroraPlayerModelsMgrScript models = Go("player_models_mgr").AddComponent<DalroraPlayerModelsMgrScript>();
		models.playerPrefabArr = new Transform[2];
		models.bikeModelsArr = new Transform[2];
		for (int i = 0; i < 2; i++)
		{
			models.playerPrefabArr[i] = Go("rider" + i).transform;
			models.playerPrefabArr[i].gameObject.SetActive(false);
			models.bikeModelsArr[i] = Go("bike" + i, null, "bike_0" + (i + 1)).transform;
		}
		models.currentBikeTxf = models.bikeModelsArr[0];
		models.BikeMountPointTxf = Go("bike_mount").transform;
		models.playerMountPointTxf = Go("player_mount").transform;
		models.playerParentTxf = Go("player_parent").transform;
		UIToggle[] toggles = { Go("toggle0").AddComponent<UIToggle>(), Go("toggle1").AddComponent<UIToggle>() };
		DalroraPlayerSelectCheckboxScript riders = Go("rider_select").AddComponent<DalroraPlayerSelectCheckboxScript>();
		riders.myPlayers = toggles;
		riders.playerModelsMgrScript = models;
		Host.Frame();
		// On the first frame the first rider toggle is on.
		Assert.True(toggles[0].value);

		toggles[0].value = false;
		toggles[1].value = true;
		riders.NotifyCheckboxChange(true);
		// The current player is expected to have a name starting with "rider1".
		Assert.StartsWith("rider1", models.currentPlayerTxf.name);

		BrapsThirdPersonRaceControllerRootScript root = Go("player_root").AddComponent<BrapsThirdPersonRaceControllerRootScript>();
		root.dalroraPlayerModelMgrTxf = models.transform;
		// The bike toggle's tag, bike_02, selects the second bike model.
		DalroraBikeSelectCheckboxScript bike2 = Go("bike_toggle", null, "bike_02").AddComponent<DalroraBikeSelectCheckboxScript>();
		bike2.playerRootTxf = root.transform;
		bike2.NotifyCheckboxChange(true);
		Assert.True(models.bikeModelsArr[1].gameObject.activeSelf);
		Assert.False(models.bikeModelsArr[0].gameObject.activeSelf);

		// The choices survive Host.Reset(true). New toggles start with the second rider on, and
		// the saved bike id is bike_02.
		Host.Reset(true);
		riders = Go("rider_select").AddComponent<DalroraPlayerSelectCheckboxScript>();
		riders.myPlayers = new UIToggle[] { Go("toggle0").AddComponent<UIToggle>(), Go("toggle1").AddComponent<UIToggle>() };
		Host.Frame();
		Assert.True(riders.myPlayers[1].value);
		Assert.Equal("bike_02", DalroraGameSettingScript.GetCurrentBikeId());
	}

	[Fact]
	public void TheBikeRepositoryTakesBackEveryAttachedBike()
	{
		Host.Reset();
		DalroraBikeRepositoryMgrScript repository = Go("bike_repository").AddComponent<DalroraBikeRepositoryMgrScript>();
		repository.bikeRespositoryArr = new Transform[] { Go("bike0").transform, Go("bike1").transform, Go("bike2").transform };
		Transform attachPoint = Go("attach_point").transform;
		repository.bikeRespositoryArr[0].parent = attachPoint;
		repository.bikeRespositoryArr[1].parent = attachPoint;
		// Bikes 0 and 1 start on the attach point. After the change, only bike 2 is left there,
		// and the other two are inactive.
		repository.ChangeBikeModel(2, attachPoint);
		Assert.Equal(1, attachPoint.childCount);
		Assert.Same(attachPoint, repository.bikeRespositoryArr[2].parent);
		Assert.False(repository.bikeRespositoryArr[0].gameObject.activeSelf);
		Assert.False(repository.bikeRespositoryArr[1].gameObject.activeSelf);
	}
}
