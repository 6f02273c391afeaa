using UnityEngine;

/// <summary>
/// The star store's assets, kept in PlayerPrefs: the stars ("STS_stars", which StarsManagerScript
/// spends), the hearts (lives) and the bullets bought with stars. On the object tagged asset_mgr.
/// </summary>
public class AssetManagerScript : MonoBehaviour {
	
	public static string KEY_STARS = "STS_stars";
	public static string KEY_HEARTS = "STS_hearts";
	public static string KEY_BULLETS = "STS_bullets";
	
	// Stars for one refill, and what a refill gives
	public static int STARS_FOR_BULLETS = 500;
	public static int BULLETS_FROM_STARS = 500;
	public static int STARS_FOR_AMMUNITION = 500;
	
	public int GetStarCounts() {
		return PlayerPrefs.GetInt(KEY_STARS, 0);
	}
	
	public int GetHeartsCounts() {
		return PlayerPrefs.GetInt(KEY_HEARTS, 0);
	}
	
	public int GetBulletsCount() {
		return PlayerPrefs.GetInt(KEY_BULLETS, 0);
	}
	
	public bool IsPro() {
		return AssetManagerRunScript.StaticIsPro();
	}
	
	/// <summary>
	/// Adds count to a saved value and saves at once.
	/// </summary>
	public static void AddCount(string key, int count) {
		PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key, 0) + count);
		PlayerPrefs.Save();
	}
	
	// Reset the stars
	public void Reset() {
		PlayerPrefs.SetInt(KEY_STARS, 0);
		PlayerPrefs.Save();
	}
	
	public bool CanGetLife() {
		return GetStarCounts() >= StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS;
	}
	
	// One life (heart) for STARS_FOR_ONE_LIFE_COUNTS stars
	public void GetLifeCountFromStars() {
		if(StarsManagerScript.DecreaseStars(StarsManagerScript.STARS_FOR_ONE_LIFE_COUNTS)) {
			AddCount(KEY_HEARTS, 1);
		}
		Debug.Log("AssetManager: Hearts:" + GetHeartsCounts() + " Stars:" + GetStarCounts());
	}
	
	public void ConsumeHeart() {
		AddCount(KEY_HEARTS, -1);
	}
	
	public bool CanGetBulletsFromStars() {
		return GetStarCounts() >= STARS_FOR_BULLETS;
	}
	
	public void GetBulletsFromStars() {
		if(StarsManagerScript.DecreaseStars(STARS_FOR_BULLETS)) {
			AddCount(KEY_BULLETS, BULLETS_FROM_STARS);
		}
	}
	
	public bool CanGetAmmunitionFromStars(int ammunitionType) {
		return GetStarCounts() >= STARS_FOR_AMMUNITION;
	}
	
	// The ammunition itself is the session's loadout, given again by the ammunition controller
	public void GetAmmunitionsFromStars(int ammunitionType) {
		StarsManagerScript.DecreaseStars(STARS_FOR_AMMUNITION);
	}
}
