// Stand-in for the Prime31 Chartboost Android plugin: a location's interstitial or rewarded video is ready once cached; showing one logs it and uses it up.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class ChartboostAndroid
	{
		// Called with the location when a rewarded video has been watched to its end.
		public static Action<string> didCompleteRewardedVideoEvent;

		static List<string> cachedInterstitials = new List<string>();
		static List<string> cachedRewardedVideos = new List<string>();

		public static void init(string appId, string appSignature, bool shouldRequestInterstitialsInFirstSession)
		{
			cachedInterstitials.Clear();
			cachedRewardedVideos.Clear();
			Debug.Log("Chartboost: init " + appId);
		}

		public static void cacheInterstitial(string location)
		{
			if(!cachedInterstitials.Contains(location))
				cachedInterstitials.Add(location);
		}

		public static bool hasCachedInterstitial(string location)
		{
			return cachedInterstitials.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			if(cachedInterstitials.Remove(location))
				Debug.Log("Chartboost: interstitial shown at " + location);
		}

		public static void cacheRewardedVideo(string location)
		{
			if(!cachedRewardedVideos.Contains(location))
				cachedRewardedVideos.Add(location);
		}

		public static bool hasCachedRewardedVideo(string location)
		{
			return cachedRewardedVideos.Contains(location);
		}

		public static void showRewardedVideo(string location)
		{
			if(!cachedRewardedVideos.Remove(location))
				return;
			Debug.Log("Chartboost: rewarded video shown at " + location);
			if(didCompleteRewardedVideoEvent != null)
				didCompleteRewardedVideoEvent(location);
		}
	}
}
