// Stand-in for the Prime31 Facebook plugin (sign-in, graph requests, posts): only a test user signs in, nothing leaves the machine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public enum HTTPVerb { GET }

	public class FacebookFriendsResult { }

	public class FacebookMeResult
	{
		public string id;
		public string name;
	}

	public static class FacebookManager
	{
		public static Action sessionOpenedEvent;
		public static Action<string> loginFailedEvent;
		public static Action<object> graphRequestCompletedEvent;
	}

	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(obj == null ? "null" : obj.ToString());
		}
	}

	public static class FacebookAndroid
	{
		// Host's part: the user that a login signs in (null: nobody can sign in).
		public static FacebookMeResult testUser;
		internal static bool sessionOpen;
		internal static List<object> permissions = new List<object>();

		// Host's part: drops the session, the user, the graph answers and every listener.
		public static void Reset()
		{
			testUser = null;
			sessionOpen = false;
			permissions.Clear();
			Facebook.graphAnswers.Clear();
			FacebookManager.sessionOpenedEvent = null;
			FacebookManager.loginFailedEvent = null;
			FacebookManager.graphRequestCompletedEvent = null;
		}

		public static void init(bool printKeyHash)
		{
			Debug.Log("Facebook: init");
		}

		/// <summary>
		/// Read and publish logins act the same here: every asked permission is granted at once,
		/// with no prompt.
		/// </summary>
		public static void loginWithReadPermissions(string[] perms)
		{
			login(perms);
		}

		public static void loginWithPublishPermissions(string[] perms)
		{
			login(perms);
		}

		static void login(string[] perms)
		{
			if (testUser == null)
			{
				Debug.Log("Facebook: login failed, no user signed in");
				if (FacebookManager.loginFailedEvent != null) FacebookManager.loginFailedEvent("no user signed in");
				return;
			}
			foreach (string perm in perms)
			{
				if (!permissions.Contains(perm)) permissions.Add(perm);
			}
			if (!sessionOpen)
			{
				sessionOpen = true;
				Debug.Log("Facebook: " + testUser.name + " logged in");
				if (FacebookManager.sessionOpenedEvent != null) FacebookManager.sessionOpenedEvent();
			}
		}

		public static bool isSessionValid()
		{
			return sessionOpen;
		}

		public static string getAccessToken()
		{
			// The token is built from the test user's id rather than issued by Facebook.
			return sessionOpen ? "local-" + testUser.id : null;
		}

		public static List<object> getSessionPermissions()
		{
			return new List<object>(permissions);
		}

		public static void logout()
		{
			sessionOpen = false;
			permissions.Clear();
			Debug.Log("Facebook: logged out");
		}
	}

	public class Facebook
	{
		public static Facebook instance = new Facebook();
		// Host's part: the JSON text that a graph path answers with.
		public static Dictionary<string, string> graphAnswers = new Dictionary<string, string>();

		public void getMe(Action<string, FacebookMeResult> completionHandler)
		{
			// Answers from testUser without a graph request.
			if (!FacebookAndroid.sessionOpen) completionHandler("not logged in", null);
			else completionHandler(null, FacebookAndroid.testUser);
		}

		/// <summary>
		/// The verb is ignored, and the handler runs from graphAnswers before this call returns;
		/// the plugin sends the request and answers later.
		/// </summary>
		public void graphRequest(string path, HTTPVerb verb, Action<string, object> completionHandler)
		{
			string json;
			if (!FacebookAndroid.sessionOpen)
			{
				completionHandler("not logged in", null);
			}
			else if (!graphAnswers.TryGetValue(path, out json))
			{
				completionHandler("no answer for " + path, null);
			}
			else
			{
				if (FacebookManager.graphRequestCompletedEvent != null) FacebookManager.graphRequestCompletedEvent(json);
				completionHandler(null, json);
			}
		}

		public void getScores(string userId, Action<string, object> completionHandler)
		{
			graphRequest(userId + "/scores", HTTPVerb.GET, completionHandler);
		}

		public void getSessionPermissionsOnServer(Action<string, object> completionHandler)
		{
			if (!FacebookAndroid.sessionOpen) completionHandler("not logged in", null);
			else completionHandler(null, string.Join(",", FacebookAndroid.permissions));
		}

		public void postScore(int score, Action<bool> completionHandler)
		{
			if (FacebookAndroid.sessionOpen) Debug.Log("Facebook: score posted " + score);
			completionHandler(FacebookAndroid.sessionOpen);
		}

		public void postImage(byte[] image, string message, Action<string, object> completionHandler)
		{
			post("image of " + image.Length + " bytes, " + message, completionHandler);
		}

		public void postMessageWithLink(string message, string link, string linkName, Action<string, object> completionHandler)
		{
			post(message + " " + link, completionHandler);
		}

		void post(string what, Action<string, object> completionHandler)
		{
			if (!FacebookAndroid.sessionOpen)
			{
				completionHandler("not logged in", null);
				return;
			}
			Debug.Log("Facebook: posted " + what);
			completionHandler(null, what);
		}

		public void fetchProfileImageForUserId(string userId, Action<Texture2D> completionHandler)
		{
			// Missing art: a blank picture.
			completionHandler(new Texture2D(1, 1));
		}
	}
}
