using UnityEngine;

/// <summary>
/// Counts the coins and hearts picked up while riding, kept in PlayerPrefs like the game's other
/// totals.
/// </summary>
public class DalroraAssetsStatusMgrScript : MonoBehaviour {

	public static string PickupCoinsID = "PICKUP_COINS_ID";
	public static string PickupHeartsID = "PICKUP_HEARTS_ID";

	public static void AddPickupCoinsCount(int count) {
		AssetManagerScript.AddCount(PickupCoinsID, count);
	}

	public static void AddPickupHeartsCount(int count) {
		AssetManagerScript.AddCount(PickupHeartsID, count);
	}
}
