 /*
  * Runs a Facebook login, publish-permission and logout sequence on Android as a polled state
  * machine, and fetches the player's id, score and picture and the app's scores for friends.
  * Requests and results arrive as strings through NotifyFBRequests, from other objects and from
  * the plugin session events hooked in Start. They set flags that Update reads every half second
  * to move FB_STATE. Most Facebook calls run only when FB_STATE is FB_STATE_PUBLISH_READY. The
  * player's record, the friends list and the manager transforms looked up lazily through
  * txfHandleMgrTxf are shared by these paths, and results go on to other objects by SendMessage.
  */
 using UnityEngine;
using System;
using System.Collections.Generic;
using Prime31;
using LitJson;
using SimpleJSON;

public class FacebookMgrScript : MonoBehaviour
{
	// User Data
	public string AppID = "NONE";
	public string AppName = "NONE";
	/// <summary>
	/// Set to the GameObject's name in Start and put before log text; null before then, which
	/// concatenation prints as nothing.
	/// </summary>
	private string TAG;

	// FB Contact List 
	public Transform[]			FacebookNotificationClients;
	/// <summary>
	/// One leaderboard entry; a playerScore of -1 means no score is loaded yet and a null playerPic
	/// means no picture is fetched yet.
	/// </summary>
	public struct PlayerProfileStructType
	{
		public string  	playerId;
		public string  	playerName;
		public long    	playerScore;
		public Texture2D  playerPic;
		public string  	appID;
		public string  	appName;
	}
	public bool				debug;
	/// <summary>
	/// When false, both friend list callbacks and UpdateUIFriendsList return at once, and
	/// FbGetFriendsList sends no request.
	/// </summary>
	public bool				useFbFriends;
	/// <summary>
	/// Stays "NONE" until the getMe callback in FbGetMyUserID fills it; EndGame posts a score only
	/// after that, and FbMyGetScorecompletionHandler matches entries against it.
	/// </summary>
	private string 			_userId = "NONE";
	private string 			_userName = "NONE";
	/// <summary>
	/// A struct field, so the getters and callbacks change its members in place.
	/// </summary>
	private PlayerProfileStructType myPlayerRecord = new PlayerProfileStructType();
	/// <summary>
	/// Set after each friends or scores callback, even after an error in
	/// FbGetFriendsListCompletionHandler2; nothing in this class sets it back to false.
	/// </summary>
	public  bool 			FbFriendsListUpdated = false;
	
	// Facebook Specific
	private int 			FB_STATE;
	/// <summary>
	/// FB_STATE starts at 0, which is FB_STATE_IDLE. The normal path is IDLE, LOGIN,
	/// LOGIN_IN_PROGRESS, LOGIN_READY, PUBLISH_AUTH, PUBLISH_AUTH_IN_PROCESS, then PUBLISH_READY.
	/// </summary>
	private const int		FB_STATE_IDLE = 0;
	private const int		FB_STATE_LOGIN= 1;
	private const int		FB_STATE_LOGIN_IN_PROGRESS = 2;
	private const int		FB_STATE_LOGIN_FAILED = 3;
	private const int		FB_STATE_LOGIN_READY = 4;
	private const int		FB_STATE_PUBLISH_AUTH = 5;
	private const int 		FB_STATE_PUBLISH_AUTH_IN_PROCESS = 6;
	private const int 		FB_STATE_PUBLISH_READY = 7;
	private const int 		FB_STATE_PUBLISH_IN_PROG = 8;
	private const int 		FB_STATE_PUBLISH_FAILED = 9;
	private const int 		FB_STATE_PUBLISH_DONE = 10;
	private const int		FB_STATE_LOGOUT = 11;
	private const int		FB_STATE_LOGOUT_IN_PROGRESS = 12;
	private const int		FB_STATE_LOGOUT_FAILED = 13;
	private const int		FB_STATE_LOGOUT_READY = 14;
	private const int		FB_STATE_PUBLISH_AUTH_FAILED = 15;
	private const int 		FB_STATE_PUBLISH_NOT_READY = 16;
	
	/// <summary>
	/// Each holds "none", "ok" or "failed". NotifyFBRequests writes them, and Update reads them and
	/// puts them back to "none".
	/// </summary>
	private string 			loginResult = "none";
	private string 			logoutResult = "none";
	private string 			publishResult = "none";
		
	private string 			reauth = "none";
	
	/// <summary>
	/// Must be assigned: Update and several methods read other managers from its
	/// BrapsTransformHandleMgrScript.TransformArr.
	/// </summary>
	public	Transform		txfHandleMgrTxf;
	BrapsTransformHandleMgrScript txfHandleMgrScript = null;
	
	Transform scoreMgrTxf;
	Transform assetMgrTxf;
	Transform facebookFriendsMgrTxf;
	Transform fbFriendsListScrollListTxf;
	Transform fbFriendsProfileRetrieverTxf;
	
	public UILabel	userSocialCommentUILabel;
	
	// Picture Post Vars
	public	Texture2D	screenShotTexture2D;
	private bool 		_canUserUseFacebookComposer;
	private bool 		_hasPublishPermission;
	private bool		_hasPublishActions;
	private string 		footer = "\n http://www.gamestudio.example \nFacebook: https://www.facebook.com/pages/Moto-Thrillz/YOUR_PAGE_ID";
	/// <summary>
	/// Set by WelcomeToGame. IDLE moves to LOGIN only once it is true, and nothing clears it, so
	/// after a failed login or a logout the machine is back in LOGIN one tick later.
	/// </summary>
	private bool 		welcomeToGame = false;

	public List<PlayerProfileStructType> fbFriendsList;
	
	// Control Vars
	private	bool 		loginRequest = false;
	private bool 		logoutRequest = false;
	private bool		publishRequest = false;
	/// <summary>
	/// Found by Update; the toasts and CheckFbLogin's alert are skipped while it is still null.
	/// </summary>
	private Transform 	windowMgrTxf;
	private Transform	socialSettingMgrTxf;
	/// <summary>
	/// Seconds since the state machine last ran.
	/// </summary>
	private float		time;
	
	//	Public Methods
	public void WelcomeToGame()
	{
		Debug.Log (TAG+" WelcomeToGame()");
		welcomeToGame = true;
	}
		
	// Use this for initialization
	void Start ()
	{
		// Start must run before the first Update tick, since the state machine and the session
		// events need the list and the plugin set up here.
		TAG = gameObject.name;
		
		// "NONE" and -1 are the markers that FbGetMyUserID and FbGetScore test to decide whether
		// to fetch.
		myPlayerRecord.playerName = "NONE";
		myPlayerRecord.playerId   = "NONE";
		myPlayerRecord.playerScore = -1;
		myPlayerRecord.playerPic = null;
		
		fbFriendsList = new List<PlayerProfileStructType>();
		
		Debug.Log(gameObject.name+" Printing KeyHash Enabled...");
				
		// Start FB
		FacebookAndroid.init(true);

		// Listen for graph request!
		FacebookManager.graphRequestCompletedEvent += result =>
		{
			Utils.logObject( result );
		};
		
		FacebookManager.sessionOpenedEvent += () =>
		{
            _hasPublishPermission = FacebookAndroid.getSessionPermissions().Contains( "publish_stream" );
            _hasPublishActions = FacebookAndroid.getSessionPermissions().Contains( "publish_actions" );
            // An opened session counts as login_ok, which LOGIN_IN_PROGRESS turns into LOGIN_READY
            // on the next tick.
            NotifyFBRequests("login_ok","none");
        };
		FacebookManager.loginFailedEvent += error =>
		{
			Debug.LogError( error );
			// Sets loginResult to failed; from LOGIN_IN_PROGRESS or PUBLISH_READY the machine then
			// goes to LOGIN_FAILED and back to IDLE.
			NotifyFBRequests("login_failed",error);
		};
		
	}
	
	/// <summary>
	/// Completion callback for image and text posts. The toast says "Post Failed" when error is
	/// set, otherwise "Post Completed".
	/// </summary>
	void completionHandler( string error, object result )
	{
		Debug.Log ("Post Completed..");
		
		string	toastMsg = "Post Completed";
		
		if( error != null )
		{
			toastMsg = "Post Failed";	
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
		}
		if(null!=windowMgrTxf)
		{
			windowMgrTxf.SendMessage("ShowToast",toastMsg);
		}
	}
	
	void FbPostScorecompletionHandler(bool result)
	{
		Debug.Log ("FbPostScorecompletionHandler Completion.. result:"+result);
	}

	/// <summary>
	/// Rebuilds fbFriendsList from a result whose text is JSON with a data array of name and id
	/// entries. Each entry gets score -1, no picture and this app's ID and name. On error the list
	/// is left as it was.
	/// </summary>
	void FbGetFriendsListCompletionHandler2( string error, FacebookFriendsResult result )
	{
		Debug.Log( "FbGetFriendsListCompletionHandler Completed.." );
		if(false==useFbFriends)
		{
			return;	
		}
		string	toastMsg = "Friend List Received";
		if( error != null )
		{
			toastMsg = "Msg Received....";	
			Debug.LogError( error );
		}
		else
		{
			Utils.logObject( result );
			// Cleared before parsing, so a parse exception keeps only the entries added before it,
			// not the old list.
			fbFriendsList.Clear();
			try
			{
				JsonData friendsJson = JsonMapper.ToObject(result.ToString());
				for (int i = 0; i < friendsJson["data"].Count; i++)
				{
					PlayerProfileStructType fbUserProfile = new PlayerProfileStructType();
					fbUserProfile.playerName = friendsJson["data"][i]["name"].ToString();
					fbUserProfile.playerId = friendsJson["data"][i]["id"].ToString();
					fbUserProfile.playerPic = null;
					fbUserProfile.playerScore = -1;
					fbUserProfile.appID = AppID;
					fbUserProfile.appName = AppName;

					fbFriendsList.Add(fbUserProfile);
					Debug.Log (friendsJson["data"][i]["name"]);
				}
			}
			catch(Exception e)
			{
				Debug.Log(e.Message);
			}
		}
		FbFriendsListUpdated = true;
	}
	
	/// <summary>
	/// Returns the cached score at once. While it is still -1 and publishing is ready, it starts
	/// getScores for userID, and the handler fills the score later, so this call still returns -1.
	/// A userID of "NONE", as PlayGame passes before the id is known, sends no request.
	/// </summary>
	public long FbGetScore(string userID)
	{
		Debug.Log( TAG + " FbGetScore(): for User.." + userID );
		if(-1==myPlayerRecord.playerScore)
		{
			if(FB_STATE_PUBLISH_READY == FB_STATE)
			{
				if("NONE"!=userID)
				{
					Facebook.instance.getScores(userID, FbMyGetScorecompletionHandler);
				}
			}
			else
			{
				Debug.Log( TAG + " FB is not logged in.." );
			}
		}
		return myPlayerRecord.playerScore;
	}
	
	/// <summary>
	/// Looks for the data entry whose user id equals _userId and whose application id equals AppID.
	/// It takes that score and passes it to the score manager. The loop stops at that entry only if
	/// the score manager is found; otherwise later matches overwrite the score.
	/// </summary>
	void FbMyGetScorecompletionHandler( string error, object result )
	{
		Debug.Log( "Facebook >> FbMyGetScorecompletionHandler" );
		Debug.Log (" >>>>>> result: "+result); 
        Utils.logObject( result );
        if( error != null )
        {
            Debug.LogError( error );
        }
        else
        {
        	JSONNode	node = JSON.Parse(result.ToString());
			JSONArray	array = node["data"].AsArray;

        	for (int i = 0; i < array.Count; i++)
			{
				Debug.Log("User-->");
				Debug.Log("Score for Player:"+node["data"][i]["user"]["name"].Value+" Score: "+ node["data"][i]["score"].Value);
				if((_userId==node["data"][i]["user"]["id"].Value) 
					&& (node["data"][i]["application"]["id"].Value==AppID))
				{
					//found my user id in the leader board table.
					myPlayerRecord.playerScore = (long)node["data"][i]["score"].AsDouble;
					scoreMgrTxf = txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SCORE];
					if(null!=scoreMgrTxf)
					{
						Debug.Log("Posting Score to Score Manager..");
						scoreMgrTxf.GetComponent<DalroraScoreMgrScript>().UpdateMyFbScore(myPlayerRecord.playerScore);
						break;	
					}
				}
			}
            Debug.Log("FbMyGetScorecompletionHandler: My Facebook Score is:"+myPlayerRecord.playerScore );
        }
	}
	
	/// <summary>
	/// Looks up the scroll list once, keeps it, then sends it the current fbFriendsList.
	/// </summary>
	public void 	UpdateUIFriendsList()
	{
		if(false==useFbFriends)
		{
			return;	
		}
		if(null==fbFriendsListScrollListTxf)
		{
			fbFriendsListScrollListTxf = txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_FB_FRIENDS_UI_SCROLL];
		}
		fbFriendsListScrollListTxf.SendMessage("UpdateList",fbFriendsList);
	}
	
	/// <summary>
	/// Handles the result of the /AppID/scores request. It rebuilds fbFriendsList from every entry
	/// for this app except the player's own, then tells the profile retriever. On error it returns
	/// before setting FbFriendsListUpdated, unlike the success path.
	/// </summary>
	void FbGetScorecompletionHandler( string error, object result )
	{
		Debug.Log( "Facebook >> FbGetScorecompletionHandler" );
		if(false==useFbFriends)
		{
			return;	
		}
		
		Debug.Log (" >>>>>> result: "+result); 
        Utils.logObject( result );
        if( error != null )
        {
			Debug.LogError( error );
			return;
        }
        else
        {
			Debug.Log (TAG+" Clearing all items fbFriendsList");
			fbFriendsList.Clear();
        	JSONNode	node = JSON.Parse(result.ToString());
			JSONArray	array = node["data"].AsArray;
			
			
        	for (int i = 0; i < array.Count; i++)
			{
				Debug.Log("Score for Player:"+node["data"][i]["user"]["name"].Value+" Score: "+ node["data"][i]["score"].Value);
				Debug.Log (TAG+" Checking APP ID:"+node["data"][i]["application"]["id"].Value +" User APP ID:"+AppID);
				if((node["data"][i]["application"]["id"].Value==AppID))
				{
					Debug.Log (TAG+" APP ID Matched..");
					try
					{
						PlayerProfileStructType fbUserProfile = new PlayerProfileStructType();
						fbUserProfile.playerName = node["data"][i]["user"]["name"].Value;
						fbUserProfile.playerId   = node["data"][i]["user"]["id"].Value;
						fbUserProfile.playerPic = null;
						fbUserProfile.playerScore = (long)node["data"][i]["score"].AsDouble;
						fbUserProfile.appID = AppID;
						fbUserProfile.appName = AppName;
						// myPlayerRecord.playerId is "NONE" until getMe finishes, so if this runs
						// first the player's own entry stays in the list.
						if(myPlayerRecord.playerId!=fbUserProfile.playerId)
						{
							fbFriendsList.Add(fbUserProfile);
						}
						Debug.Log(TAG+" Adding Player Name:"+fbUserProfile.playerName);
					}
					catch(Exception e)
					{
						Debug.Log(e.Message);
					}
				}
			}
			if(null==fbFriendsProfileRetrieverTxf)
			{
				fbFriendsProfileRetrieverTxf = txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_FB_PROFILE_RETRIEVER];
			}
			Debug.Log(TAG+" Friends List-->");
			
			for(int i = 0; i < fbFriendsList.Count; i++)
			{
				Debug.Log(TAG+" Friend index:"+i+" name:"+fbFriendsList[i].playerName);
			}
			
			// SendMessage passes this component's transform as the argument.
			fbFriendsProfileRetrieverTxf.SendMessage("NotifyFriendsList",transform);
        }
		FbFriendsListUpdated = true;
	} 

	public string	FbGetMyUserName()
	{
		return _userName;	
	}
	
	/// <summary>
	/// Returns the cached id if it is known. Otherwise, when publishing is ready, it asks for the
	/// player's profile and returns "NONE" now. An error or a null result leaves the id unset, so a
	/// later call tries again.
	/// </summary>
	public string FbGetMyUserID()
	{
		if(debug)
			{Debug.Log("FbGetMySuerID()");}

		if("NONE" != myPlayerRecord.playerId)
		{
			return myPlayerRecord.playerId;
		}
		else
		{
		if(FB_STATE_PUBLISH_READY == FB_STATE)
		{
			Facebook.instance.getMe((error, result) =>
                {
                    if (error != null)
                        return;

                    if (result == null)
                        return;

                    _userId = result.id;
					_userName = result.name;
    				myPlayerRecord.playerId = _userId;
    				myPlayerRecord.playerName = _userName;
    				// SendMessage on this object reaches FbGetFriendsList here, so loading the id
    				// also loads the app's scores.
    				transform.SendMessage("FbGetFriendsList");
                    Debug.Log("me Graph Request finished: ");
                    Debug.Log(result);
                });
			}
		}
		return "NONE";
	}

	/// <summary>
	/// Returns the cached picture, or null while the fetch is in flight; the callback caches the
	/// texture for later calls. Each call made before the callback lands starts another fetch.
	/// </summary>
	public Texture2D			FbGetMyProfileImage( string myID )
   	{
		Texture2D profilePic = null;
		if( myPlayerRecord.playerPic != null )
		{
			return myPlayerRecord.playerPic;
		}
			
		Facebook.instance.fetchProfileImageForUserId( myID, ( Texture2D tex ) => 
		{
			Debug.Log("Received User Image..");
			myPlayerRecord.playerPic = tex;
		});
		return profilePic;
    }


	/// <summary>
	/// Returns the current list at once. When friends are on and publishing is ready, it also logs
	/// the session and requests /AppID/scores, whose handler replaces the list later.
	/// </summary>
	public	List<PlayerProfileStructType>	FbGetFriendsList()
	{
		Debug.Log (TAG+" FbGetFriendsList ()");
		if((true==useFbFriends)
			&& (FB_STATE_PUBLISH_READY == FB_STATE))
		{
			FbXLogonInitializations();
			Facebook.instance.graphRequest("/"+AppID+"/scores", HTTPVerb.GET, ( string friendsError, object friendsObj ) =>
			{
				FbGetScorecompletionHandler( friendsError, friendsObj );
			});	
		}
		return fbFriendsList;
	}
	
	
	private void OnLoggedIn()
	{
		
	}
	
	public void EntryGame()
	{
		
	}
	
	public void PlayGame()
	{
		// Each run polls for the player's id (its lookup loads the friends' scores), then reads the player's own score
		FbGetScore(FbGetMyUserID());
	}
	
	/// <summary>
	/// Needs the score transform to be present. It posts scoreVal only when publishing is ready and
	/// FbGetMyUserID has loaded the player's id.
	/// </summary>
	public void EndGame()
	{
		Debug.Log (TAG+" EndGame()");
		scoreMgrTxf 	= txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SCORE];
		int scoreVal = scoreMgrTxf.GetComponent<DalroraScoreMgrScript>().scoreVal;
		Debug.Log (TAG+" Score Value:"+scoreVal);
		
		if((FB_STATE_PUBLISH_READY == FB_STATE)
			&& (_userId != "NONE"))
		{
 			Debug.Log (TAG+" Posting score to Facebook:"+scoreVal);
			Facebook.instance.postScore( scoreVal, FbPostScorecompletionHandler );
		}
	}
	
	/// <summary>
	/// Runs on every IDLE tick. It clears the logout and publish requests and all results, but not
	/// loginRequest, so a login asked for while idle lasts until LOGIN reads it.
	/// </summary>
	private void ResetParams()
	{
		loginResult = "none";
		logoutRequest = false;
		logoutResult = "none";
		publishRequest = false;
		publishResult = "none";
		reauth = "none";
		
		BrapsSocialSettingScript.FbMarkResetLogin();
	}
	
	// User has logged in, notify all children
	void NotifyLoginOK()
	{
		// Entries that are null are skipped.
		foreach (Transform child in FacebookNotificationClients)
		{
			if( null != child)
			{
				child.SendMessage("NotifyFacebookLoginOK");
			}
		}
	}
	// User has logged out, notify all children
	void NotifyLogoutOK()
	{
		foreach (Transform child in FacebookNotificationClients)
		{
			if( null != child)
			{
				child.SendMessage("NotifyFacebookLogoutOK");
			}
		}
	}
	
	// Use to notify state machine
	public void NotifyFBRequests(string req, string param)
	{
		// Turns a request name into a flag or result that Update acts on at a later tick; param is
		// not read, and unknown names do nothing. login_ok sets the saved login mark and tells
		// clients at once, before the machine reaches PUBLISH_READY.
		LOG_CRITICAL("NotifyFBRequests: Request -" + req);
		switch(req)
		{
		case "login":
			this.loginRequest = true;
			BrapsSocialSettingScript.FbMarkResetLogin();
			break;
		case "login_ok":
			loginResult = "ok";
			BrapsSocialSettingScript.FbMarkLogin();
			NotifyLoginOK();
			break;
		case "login_failed":
			loginResult = "failed";
			BrapsSocialSettingScript.FbMarkResetLogin();
			break;
		case "logout":
			logoutRequest = true;
			break;
		// The LOGOUT state sends this itself right after the plugin call, so LOGOUT_IN_PROGRESS
		// sees ok on its first tick.
		case "logout_ok":
			logoutResult ="ok";
			BrapsSocialSettingScript.FbMarkResetLogin();
			NotifyLogoutOK();
			break;
		case "logout_failed":
			logoutResult = "failed";
			break;
		case "publish":
			publishRequest = true;
			break;
		case "publish_ok":
			publishResult = "ok";
			break;
		case "publish_failed":
			publishResult = "failed";
			break;
		case "reauth_ok":
			reauth = "ok";
			break;
		case "reauth_failed":
			reauth = "failed";
			break;
		}
	}

	private void LOG(string m)
	{
		// LOG and LOG_CRITICAL both print only when debug is set.
		if(debug==true)
		{
			Debug.Log(TAG+m);
		}
	}
	
	private void LOG_CRITICAL(string m)
	{
		if(debug==true)
		{
			Debug.Log(TAG+m);
		}
	}
	
	// resize image proportionally
	private  Texture2D ScaleTexture(Texture2D source,int targetWidth,int targetHeight) 
	{  
		// Each target pixel px is sampled bilinearly at x = (px % targetWidth) / targetWidth and y
		// = (px / targetWidth) / targetHeight, with integer division for the row. For example,
		// with a 4 by 4 target, px 6 samples (0.5, 0.25). GetPixels(0) only gives an array of
		// width times height to fill.
		Texture2D result = new Texture2D(targetWidth,targetHeight,source.format, true);  
		Color[] rpixels = result.GetPixels(0);  

		float incX = (1.0f / targetWidth);  
		float incY = (1.0f / targetHeight);  

		for(int px = 0; px < rpixels.Length; px++)
		{  
			rpixels[px] = source.GetPixelBilinear(incX*((float)px%targetWidth), incY*(Mathf.Floor(px/targetWidth)));  
		}  

		result.SetPixels(rpixels,0);  
		result.Apply();  

		return result;		
	}  
	
	/// <summary>
	/// When publishing is not ready and the window manager is found, it shows an alert and returns
	/// false. While windowMgrTxf is still null, it returns true without an alert.
	/// </summary>
	public	bool CheckFbLogin()
	{
		bool returnValue = true;
		
		if(FB_STATE_PUBLISH_READY != FB_STATE)
		{
			if(null != windowMgrTxf)
			{
				EtceteraAndroid.showAlert("Alert!","Not Yet Logged in to Facebook","Ok");
				returnValue = false;
			}
		}
		return returnValue;
	}
	
	/// <summary>
	/// Loads the saved screenshot from persistent data and scales it to half the screen size, so
	/// 1280 by 720 becomes 640 by 360. It encodes that as PNG and posts it with msg and the footer.
	/// If the file is missing, it posts the text only.
	/// </summary>
	public void FbPostImageAndText(string msg)
	{
		LOG_CRITICAL("PostImageAndText");
		if(false==CheckFbLogin())
		{
			return;	
		}
		if(null != windowMgrTxf)
		{
			windowMgrTxf.SendMessage("ShowToast","Facebook Posting...");
		}
		///////////////////////
		// 1st Get the Image //
		///////////////////////
		string screenshotPath = Application.persistentDataPath+"/"+BrapsSocialSettingScript.screenshotFilename;
		if (!System.IO.File.Exists (screenshotPath)) 
		{
			Debug.LogError("There is no screenshot avaialable at path: "+screenshotPath);	
			FbPostText(msg);
			return;
		}
		// LoadImage resizes this texture to the file's own size, so the screen size set here is
		// replaced.
		Texture2D screenShootTxt2D = new Texture2D (Screen.width,Screen.height);
	    byte[] m_imageBytes = System.IO.File.ReadAllBytes(screenshotPath);
	    screenShootTxt2D.LoadImage(m_imageBytes);
			
		Debug.Log("Original Image size is:"+m_imageBytes.Length);
		Texture2D toPostImage = ScaleTexture( screenShootTxt2D, (Screen.width/2), (Screen.height/2) );
		
		m_imageBytes = toPostImage.EncodeToPNG();
		// Both textures are destroyed once the bytes are encoded.
		UnityEngine.Object.Destroy(screenShootTxt2D);
		UnityEngine.Object.Destroy(toPostImage);

		Debug.Log("Resized Image size is:"+m_imageBytes.Length);
		
		// do the real one
		Facebook.instance.postImage( m_imageBytes, msg + footer , completionHandler );	
	}
	
	/// <summary>
	/// Posts msg with a fixed link and caption; completionHandler shows the result as a toast.
	/// </summary>
	public void FbPostText(string msg)	// Test Text
	{
		LOG_CRITICAL("PostText");
		if(false==CheckFbLogin())
		{
			return;	
		}
		windowMgrTxf.SendMessage("ShowToast","Posting Text to Facebook");
		Facebook.instance.postMessageWithLink( msg, "https://www.facebook.com/pages/Moto-Thrillz/YOUR_PAGE_ID", "Moto Thrillz", completionHandler );
	}
	
	public void Like()
	{
		LOG_CRITICAL("Like");
		if(false==CheckFbLogin())
		{
			return;	
		}
		// Runs only after CheckFbLogin passes.
		Application.OpenURL("fb://profile/YOUR_PAGE_ID");
	}
	
	void completionHandlerFbXLogonInitializations( string error, object result )
	{
		Debug.Log( "completionHandlerFbXLogonInitializations()" );
        if( error != null )
            Debug.LogError( error );
        else
        {
            Utils.logObject( result );
			Debug.Log( "completionHandlerFbXLogonInitializations - Completed" );
        }
    }
	
	/// <summary>
	/// Logs the access token and the local session permissions, then asks the server for its list;
	/// the reply is only logged by completionHandlerFbXLogonInitializations.
	/// </summary>
	void FbXLogonInitializations()
	{
		//grab this after logging in to make sure we have all our permissions intact (even after a re-authorize)
		string accessToken = FacebookAndroid.getAccessToken();
		Debug.Log( "access token: " + accessToken );
		
		// get a list of the current session permissions
		List<object> permissions = FacebookAndroid.getSessionPermissions(); 
		foreach( var perm in permissions )
		    Debug.Log( perm );
		
		Facebook.instance.getSessionPermissionsOnServer( completionHandlerFbXLogonInitializations );
	}
	 
	/// <summary>
	/// Looks up the window and social managers until they are found. It then runs the state machine
	/// once per 0.5 seconds, with at most one state change per tick, so a full login takes several
	/// ticks.
	/// </summary>
	void Update()
	{
		if(null==windowMgrTxf)												 
		{
			windowMgrTxf = txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_WINDOW_MGR];
		}
		if(null==socialSettingMgrTxf)
		{
			socialSettingMgrTxf = txfHandleMgrTxf.GetComponent<BrapsTransformHandleMgrScript>().TransformArr[BrapsTransformHandleMgrScript.TRANSFORM_ID_SOCIAL_MGR];
		}
		time += Time.deltaTime;
		if (time < 0.5f)
		{
			return;	
		}
		time = 0;
		
		if(publishRequest)
		{
			// A publish request made while not ready is dropped, and the main menu Facebook window
			// is shown instead.
			if(FB_STATE != FB_STATE_PUBLISH_READY)
			{
				publishRequest = false;
				windowMgrTxf.GetComponent<iWindowManagerScript>().Show(WINDOW_MGR.BUTTON_TYPE_MAIN_MENU_FB);
				
			}
		}
		switch(FB_STATE)
		{
		case FB_STATE_IDLE:
			LOG("FB_STATE_IDLE");
			ResetParams();
			if(true == welcomeToGame)
			{
				FB_STATE = FB_STATE_LOGIN;
			}
			break;
		case FB_STATE_LOGIN:
			LOG("FB_STATE_LOGIN");
			if(true == loginRequest)
			{
				loginRequest = false;
				FB_STATE = FB_STATE_LOGIN_IN_PROGRESS;
				// Login only with basic permissions
				string[] basicPermission = new string[] { "email", "user_friends" };
				if(debug)
				{
					Debug.Log("FBMgrSCript: LoginRequestReceived with loginrequest:"+ loginRequest);
				}
				FacebookAndroid.loginWithReadPermissions( basicPermission );
			}
			else
			{
				bool reUseLogin = false;
				if(true==reUseLogin)
				{
					bool fbSessionValid = false;
					fbSessionValid = FacebookAndroid.isSessionValid();
					if(fbSessionValid)
					{
						if(debug)
						{
							Debug.Log("Facebook Mgr: Using previous valid session jumping to Ready to publish");
						}
						NotifyLoginOK();
						BrapsSocialSettingScript.FbMarkLogin();
						FB_STATE = FB_STATE_PUBLISH_READY;
					}
				}
			}
			break;
		case FB_STATE_LOGIN_IN_PROGRESS:
			LOG("FB_STATE_LOGIN_IN_PROG");
			// Both ok and failed are used up and put back to none after the next state is chosen.
			if(loginResult != "none")
			{
				if(loginResult == "ok")
				{
					FB_STATE = FB_STATE_LOGIN_READY;
					LOG_CRITICAL("LOGIN READY");
				}
				if(loginResult == "failed")
				{
					FB_STATE = FB_STATE_LOGIN_FAILED;
				}
				loginResult = "none";
			}
			break;
		case FB_STATE_LOGIN_FAILED:
			LOG_CRITICAL("FB_STATE_LOGIN_FAILED");
			FB_STATE = FB_STATE_IDLE;
			break;
		case FB_STATE_LOGIN_READY:
			LOG_CRITICAL("FB_STATE_LOGIN_READY");
			FB_STATE = FB_STATE_PUBLISH_AUTH;
			// FbXLogonInitializations runs once, between login and the publish permission request.
			FbXLogonInitializations();
			break;

		case FB_STATE_PUBLISH_AUTH:
			LOG("FB_STATE_PUBLISH_AUTH");
			
			string[] publishPermissions = new string[] { "publish_actions" };
			try
			{
				FacebookAndroid.loginWithPublishPermissions( publishPermissions );
				// reauth becomes ok as soon as the call returns, so the next tick moves to
				// PUBLISH_READY without waiting for reauth_ok. Only a UnityException leaves it
				// none until NotifyFBRequests reports.
				reauth = "ok";
			} catch (UnityException e)
			{
				LOG(e.ToString ());
			}
			FB_STATE = FB_STATE_PUBLISH_AUTH_IN_PROCESS;
			break;
		case FB_STATE_PUBLISH_AUTH_IN_PROCESS:
			LOG("FB_STATE_PUBLISH_AUTH_IN_PROCESS");
			if(reauth != "none")
			{
				if(reauth == "ok")
				{
					FB_STATE = FB_STATE_PUBLISH_READY;
				}
				if(reauth == "failed")
				{
					FB_STATE = FB_STATE_PUBLISH_AUTH_FAILED;
				}
				reauth = "none";
			}
			break;
		case FB_STATE_PUBLISH_AUTH_FAILED:
			LOG_CRITICAL("FB_STATE_PUBLISH_AUTH_FAILED");
			// A failed publish authorization still reaches PUBLISH_READY, two ticks later, through
			// PUBLISH_NOT_READY.
			FB_STATE = FB_STATE_PUBLISH_NOT_READY;
			break;
		case FB_STATE_PUBLISH_NOT_READY:
			LOG_CRITICAL("FB_STATE_PUBLISH_NOT_READY");
			FB_STATE = FB_STATE_PUBLISH_READY;
			break;
			
		case FB_STATE_PUBLISH_READY:
			LOG("FB_STATE_PUBLISH_READY");
			// These checks run in order, so in one tick a login failure wins over a publish
			// request, which wins over a logout. logoutRequest stays set and is acted on later.
			if(logoutRequest)
			{
				FB_STATE = FB_STATE_LOGOUT;
			}
			if(publishRequest)
			{
				publishRequest = false;
				publishResult = "none";
				FB_STATE = FB_STATE_PUBLISH_IN_PROG;
			}
			if(loginResult == "failed")
			{
				FB_STATE = FB_STATE_LOGIN_FAILED;
			}
			loginResult = "none";			
			break;
		case FB_STATE_PUBLISH_FAILED:
			LOG_CRITICAL("FB_STATE_PUBLISH_FAILED");
			FB_STATE = FB_STATE_PUBLISH_READY;
			break;
		case FB_STATE_PUBLISH_IN_PROG:
			LOG("FB_STATE_PUBLISH_IN_PROG");
			// publishResult was reset on entry, so this waits for publish_ok or publish_failed
			// through NotifyFBRequests.
			if(publishResult == "ok")
			{
				FB_STATE = FB_STATE_PUBLISH_DONE;
			}
			if(publishResult == "failed")
			{
				FB_STATE = FB_STATE_PUBLISH_FAILED;
			}
			break;
		case FB_STATE_PUBLISH_DONE:
			LOG_CRITICAL("FB_STATE_PUBLISH_DONE");
			FB_STATE = FB_STATE_PUBLISH_READY;
			break;



		case FB_STATE_LOGOUT:
			LOG("FB_STATE_LOGOUT");
			// Clears the request first so PUBLISH_READY does not start a second logout after IDLE
			// and login.
			logoutRequest = false;
			logoutResult = "none";
			FacebookAndroid.logout();
			FB_STATE = FB_STATE_LOGOUT_IN_PROGRESS;
			NotifyFBRequests("logout_ok","none");
			break;
		case FB_STATE_LOGOUT_IN_PROGRESS:
			LOG("FB_STATE_LOGOUT_IN_PROGRESS");
			if(logoutResult == "ok")
			{
				FB_STATE = FB_STATE_LOGOUT_READY;
			}
			if(logoutResult == "failed")
			{
				FB_STATE = FB_STATE_LOGOUT_FAILED;
			}
			break;
		case FB_STATE_LOGOUT_FAILED:
			LOG_CRITICAL("FB_STATE_LOGOUT_FAILED");
			FB_STATE = FB_STATE_PUBLISH_READY;
			break;
		case FB_STATE_LOGOUT_READY:
			LOG("FB_STATE_LOGOUT_READY");
			FB_STATE = FB_STATE_IDLE;
			break;
		}
	}
}
