// Stand-in for the AdBuddiz SDK: once a publisher key is set, CacheAds readies an interstitial; showing it logs it and uses it up.
using UnityEngine;

public static class AdBuddizBinding
{
	static string publisherKey;
	static bool cached;

	public static void SetAndroidPublisherKey(string key)
	{
		publisherKey = key;
	}

	public static void CacheAds()
	{
		cached = publisherKey != null;
	}

	public static bool IsReadyToShowAd()
	{
		return cached;
	}

	public static void ShowAd()
	{
		if(cached)
			Debug.Log("AdBuddiz: ad shown");
		cached = false;
	}
}
