// Stand-in for the AdColony SDK: the configured zones have a video ready; showing one logs it and reports it finished.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AdColony
{
	// Called when a video ends; true when it was shown.
	public static Action<bool> OnVideoFinished;

	static List<string> zones = new List<string>();

	public static void Configure(string appVersion, string appId, string[] zoneIds)
	{
		zones = new List<string>(zoneIds);
		Debug.Log("AdColony: configured " + appId);
	}

	public static bool IsVideoAvailable(string zoneId)
	{
		return zones.Contains(zoneId);
	}

	public static void ShowVideoAd(string zoneId)
	{
		if(!IsVideoAvailable(zoneId))
			return;
		Debug.Log("AdColony: video shown in zone " + zoneId);
		if(OnVideoFinished != null)
			OnVideoFinished(true);
	}
}
