// Stand-in for Unity Ads 1.x (UnityEngine.Advertisements.Advertisement): ready once initialized; Show logs the ad.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported = true;

		static bool initialized;

		public static void Initialize(string appId, bool testMode)
		{
			initialized = true;
			Debug.Log("Unity Ads: initialized " + appId);
		}

		public static bool IsReady()
		{
			return initialized;
		}

		public static void Show()
		{
			if(initialized)
				Debug.Log("Unity Ads: ad shown");
		}
	}
}
