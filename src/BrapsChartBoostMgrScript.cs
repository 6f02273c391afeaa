/*
 * Shows full-screen and video ads on Android through Chartboost, AdBuddiz, AdColony and Unity Ads,
 * driven by lifecycle messages such as WelcomeToGame, PlayGame, EndGame, ResetGame and
 * ScoreMenuDisplayed. Start runs the InitializeAds coroutine, which sets up each network one frame
 * apart, and finds the revive manager by tag. Cache methods top up the Chartboost interstitial
 * locations and AdBuddiz. Show methods try networks in a fixed order and use only one that already
 * has an ad cached. isPro, refreshed from AssetManagerRunScript, and showAds both block
 * interstitials and ShowVideoAds, but ShowRewardedVideo ignores them.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using Prime31;

public class BrapsChartBoostMgrScript : MonoBehaviour {

	/// <summary>
	/// Found by tag in Start, and sent SetFlagWaitingForPlayerRevive before a rewarded video; if no
	/// object has the tag, Start throws a null reference when it reads .transform.
	/// </summary>
	private Transform saveMeMgrTxf;
	/// <summary>
	/// Chooses the Chartboost test credentials and is passed to Unity Ads as its test flag.
	/// </summary>
	public bool testMode;
	/// <summary>
	/// Makes InitializeAds copy the test zone over adcolony_video_zoneID before Configure, so every
	/// later availability check and show uses the test zone.
	/// </summary>
	public bool testModeAdColony;
	/// <summary>
	/// Reloaded from AssetManagerRunScript.StaticIsPro in WelcomeToGame, PlayGame and EndGame;
	/// ResetGame uses whatever value was stored last.
	/// </summary>
	public bool isPro;

	//AdBuddiz Related
	//--------------

	private string adbuddiz_pub_id = "YOUR_ADBUDDIZ_PUBLISHER_KEY";

	//---------

	//AdColony Related
	//----------------
	
	private string adcolony_version = "2.0.7";
	private string adcolony_appID= "YOUR_ADCOLONY_APP_ID";
	private string adcolony_video_zoneID = "YOUR_ADCOLONY_VIDEO_ZONE_ID";
	private string adcolony_test_video_zoneID = "YOUR_ADCOLONY_TEST_VIDEO_ZONE_ID";
	
	//---------

	//Cb Related
	//-------------

	private string appId_android = "YOUR_CHARTBOOST_APP_ID";
	private string appSig_android = "YOUR_CHARTBOOST_APP_SIGNATURE";


	private string Cb_TestMode_AppId_Android = "YOUR_CHARTBOOST_TEST_APP_ID";
	private string Cb_TestMode_AppSig_Android = "YOUR_CHARTBOOST_TEST_APP_SIGNATURE";

	

	//---------

	//Unity Adds Related
	//------------------

	private string unity_ads_appID = "YOUR_UNITY_ADS_GAME_ID";
	
	//------------------


		
	public int videoAdCounter = 0;
	public bool isPlaying = false;
	public bool isShielded = false;
	/// <summary>
	/// Cleared only by TestButtonDisableAds, and nothing sets it again; it blocks ShowFullScreen
	/// and ShowVideoAds but not ShowRewardedVideo.
	/// </summary>
	bool showAds = true;
	bool supportAdcolony =true;
	public bool debug = false;
	

	
	/// <summary>
	/// Each WaitForEndOfFrame puts the next SDK step on a later frame, and Chartboost init comes
	/// before its first cacheInterstitial calls. The AdBuddiz key is set before CacheAds, and Unity
	/// Ads is initialised last.
	/// </summary>
	IEnumerator InitializeAds()
	{		

		if(debug){
			Debug.Log(name +" Start(): AppID:"+ appId_android);
		}
		
		yield return new WaitForEndOfFrame();

		if(!testMode) {
			ChartboostAndroid.init(appId_android, appSig_android, true);

		} else {
			ChartboostAndroid.init(Cb_TestMode_AppId_Android, Cb_TestMode_AppSig_Android, true);
		}




		// cache some ads
		yield return new WaitForEndOfFrame();
		ChartboostAndroid.cacheInterstitial( "Startup" );
		
		yield return new WaitForEndOfFrame();
		ChartboostAndroid.cacheInterstitial( "Default" );
		
	
		yield return new WaitForEndOfFrame();
		
		yield return new WaitForEndOfFrame();


		AdBuddizBinding.SetAndroidPublisherKey( adbuddiz_pub_id );
		yield return new WaitForEndOfFrame();

		AdBuddizBinding.CacheAds();
		
		yield return new WaitForEndOfFrame();

		// The zone swap has to come before Configure, because Configure registers the zone list
		// that the later IsVideoAvailable and ShowVideoAd calls look up.
		if(testModeAdColony) {
			adcolony_video_zoneID = adcolony_test_video_zoneID;
		}
		AdColony.Configure
		(
			adcolony_version, 
			adcolony_appID, 
			new string[] { adcolony_video_zoneID }
			);

		yield return new WaitForEndOfFrame();


		// Unity Ads is initialised only where it is supported, and ShowVideoAds checks isSupported
		// again before Show.
		if (Advertisement.isSupported ) {
			Advertisement.Initialize ( unity_ads_appID , testMode ); 
		}




	
		yield return null;
		
	}
	

	// Use this for initialization
	void Start () {
		
		StartCoroutine(InitializeAds());
		
		saveMeMgrTxf = GameObject.FindGameObjectWithTag("saveme_reward_video_mgr").transform;
		
		

	}



	public void DebugLog (string msg ) {
		if(debug){
			Debug.Log( name + " - " + msg );
		}
	} 
	
	public void WelcomeToGame(){

		isPro = AssetManagerRunScript.StaticIsPro();

		CacheFullScreenAds();
		CacheVideoAds();



	}

	public void ResetGame(){
		

		isPlaying =false;

		// Video caching still runs for pro users; inside CacheVideoAds the isPro return comes
		// after all the caching work.
		if( !isPro ) {
			CacheFullScreenAds();
		}
		CacheVideoAds();
		
	}
	
	public void PlayGame(){
		
		isPlaying = true;
		isPro = AssetManagerRunScript.StaticIsPro();
	
		CacheVideoAds();
		CacheFullScreenAds();
		
	}
	
	public void EndGame(){
		
		isPlaying = false;
		
		isPro = AssetManagerRunScript.StaticIsPro();
		if( !isPro ) {
			ShowFullScreen();
		}
		
	}
	
	public void FinishGame(){
		
		isPlaying = false;
		
	}
	
	public void RevivePlayer(){
		
		
		
	}
	
	public void StartShieldAutoPlay(){
		isShielded = true;
		
	}
	
	public void EndShieldAutoPlay() {
		
		isShielded = false;
		
	}
	
	public void GameLastSteps(){
		
	}
	
	/// <summary>
	/// Moves videoAdCounter forward, so every fourth score menu tries a video and the others try an
	/// interstitial.
	/// </summary>
	public void ScoreMenuDisplayed(){
		
		ShowVideoAds();
		
	}
	
	
	
	void ShowAdBuddizAd () {
		if(debug) {
			Debug.Log( name + " Showing Adbuddiz Ad");
		}
		AdBuddizBinding.ShowAd();
	}
	
	public void CacheFullScreenAds(){
		if(isPro) {
			return;
		}
		// Requests at most one Chartboost location per call: Startup first, and Default only once
		// Startup is already cached; AdBuddiz is asked to cache on every call.
		if( !ChartboostAndroid.hasCachedInterstitial( "Startup" ) ) {
			ChartboostAndroid.cacheInterstitial( "Startup");
		} else {
			if( !ChartboostAndroid.hasCachedInterstitial( "Default" ) ) {
				ChartboostAndroid.cacheInterstitial( "Default");
			} 
		}
		
		AdBuddizBinding.CacheAds();
				
	}
	
	public void CacheVideoAds(){

		// This check only logs; nothing here requests an AdColony video.
		if( !AdColony.IsVideoAvailable (adcolony_video_zoneID) ) {
			if(debug) {
				Debug.Log ("Adcolony video is not available");
			}
		}
		
		
		
		if( !ChartboostAndroid.hasCachedRewardedVideo( "None" ) ) {
			
			ChartboostAndroid.cacheRewardedVideo( "None" );
			
		}

		if(isPro) {
			return;
		}

	}	

	void myFullScreenDefault() {

		ChartboostAndroid.showInterstitial( "Default" );
		

	}
	void myFullScreenStartup() {
		

		ChartboostAndroid.showInterstitial( "Startup" );

		
	}
	
	void ShowFullScreenANDROID () {
	
		if(debug) {
			Debug.Log(name + ": ShowFullScreen()");
		}
		
		// Priority is Startup, then Default, then AdBuddiz, and the chosen one is shown after 1
		// second. Invoke finds the method by its string name, so renaming those methods breaks the
		// call without a compile error.
		if( ChartboostAndroid.hasCachedInterstitial( "Startup" ) ) {
			Invoke ("myFullScreenStartup",1);
		} else {
			if( ChartboostAndroid.hasCachedInterstitial( "Default" ) ) {
				Invoke ("myFullScreenDefault",1);
			} else {
				if(AdBuddizBinding.IsReadyToShowAd()) {
					Invoke ("ShowAdBuddizAd",1);
				} else {
					if(debug) {
						Debug.Log(name + " ShowFullScreen() Interstitial Not loaded:");
					}
					return;
				}
			}
		}
		
		
	}

		


	
	public void ShowFullScreen () {
		
		// Unlike the isPro check below, this message is logged even when debug is off.
		if(!showAds){
			Debug.Log(name +" ShowFullScreen(): showAds == false");
			return;
		}
		
		if(isPro){
			if(debug) {
				Debug.Log(name + " ShowFullScreen isPro:" + isPro);
			}
			return;
		}
		
		
		
		ShowFullScreenANDROID();
		


	
	}
	
	public void TestButtonDisableAds () {
		Debug.Log(name + " TestButtonDisableAds()");
		showAds = false;
	}
	
	
	/// <summary>
	/// Tries a Chartboost rewarded video first, then AdColony, else shows a toast. The revive
	/// manager is flagged before either video starts so it can wait for the player to be revived.
	/// </summary>
	public void ShowRewardedVideo() {


		
		Debug.Log(name + " ShowRewardedVideo()");
		
		if(ChartboostAndroid.hasCachedRewardedVideo( "None" ) ) {
			if(debug) {
				Debug.Log(name + " Showing Rewarded Chartboost Video Ad");
			}
			saveMeMgrTxf.SendMessage("SetFlagWaitingForPlayerRevive");
			ChartboostAndroid.showRewardedVideo( "None" );
			
		} else {
			if( AdColony.IsVideoAvailable (adcolony_video_zoneID) ) {
				if(debug) {
					Debug.Log(name + " Showing Adcolony Video Ad");
				}
				saveMeMgrTxf.SendMessage("SetFlagWaitingForPlayerRevive");
				AdColony.ShowVideoAd (adcolony_video_zoneID);
			} else {
				EtceteraAndroid.showToast("Ad Video Not Ready. Use Gems",false);
			}
		}

	}
	
	public void ShowVideoAds(){
		
		if( debug ) {
			Debug.Log(name+" ShowVideoAds() isPro:"+ isPro);
		}
		
		if(!showAds){
			return;
		}
		
		if(isPro){
			return;
		}

		
		
		
		// Example: the counter starts at 0, so calls 1, 2 and 3 take the interstitial branch, call
		// 4 resets it to 0 and goes down the video chain, and call 5 is an interstitial again.
		videoAdCounter++;
		
		if(videoAdCounter<=3){
			
			if(debug){
				Debug.Log(name +" Video Ad counter:"+ videoAdCounter);
			}
			
			ShowFullScreen();
			return;
			
		}else{
			
			videoAdCounter=0;
			
			// Same fallback order as ShowRewardedVideo plus Unity Ads at the end, but the revive
			// manager is not flagged here.
			if(ChartboostAndroid.hasCachedRewardedVideo( "None" )) {
				
				if(debug) {
					Debug.Log(name + " Showing Rewarded Chartboost Video Ad");
				}
				ChartboostAndroid.showRewardedVideo( "None" );
				
			} else {
				if( AdColony.IsVideoAvailable (adcolony_video_zoneID) ) {
					if(debug) {
						Debug.Log(name + " Showing Adcolony Video Ad");
					}
					AdColony.ShowVideoAd (adcolony_video_zoneID);
					
					
				} else {
					if( Advertisement.isSupported && Advertisement.IsReady() ) {
						Advertisement.Show();

					} else {
						if(debug) {
							Debug.Log(name + " ShowVideoAds(): CachedRewardedVideo Not Loaded..");
						}
					}
				}
			}
			
		}

	}


}
