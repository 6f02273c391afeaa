using UnityEngine;

/// <summary>
/// Counts the coins and hearts picked up while riding, kept in PlayerPrefs like the game's other
/// totals.
/// </summary>
public class DalroraAssetsStatusMgrScript : MonoBehaviour {

	public static string PickupCoinsID = "PICKUP_COINS_ID";
	public static string PickupHeartsID = "PICKUP_HEARTS_ID";

	public static void AddPickupCoinsCount(int count) {
		PlayerPrefs.SetInt(PickupCoinsID, PlayerPrefs.GetInt(PickupCoinsID, 0) + count);
		PlayerPrefs.Save();
	}

	public static void AddPickupHeartsCount(int count) {
		PlayerPrefs.SetInt(PickupHeartsID, PlayerPrefs.GetInt(PickupHeartsID, 0) + count);
		PlayerPrefs.Save();
	}
}
