using UnityEngine;


public class StarsManagerScript : MonoBehaviour {
	
	public static int currentCount;
	public static int STARS_FOR_ONE_LIFE_COUNTS = 2000;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	/// <summary>
	/// Spends count stars from the saved "STS_stars" value and saves at once; returns false and
	/// leaves the value unchanged when fewer than count are saved.
	/// </summary>
	public static bool DecreaseStars(int count)
	{
		
 		int currentStarsCount = PlayerPrefs.GetInt("STS_stars", 0);
		
		// Allows spending down to exactly zero, e.g. 2000 saved minus 2000 leaves 0; a negative
		// count would add stars.
		if( ( currentStarsCount - count ) >=0 )
		{
			// Sufficient stars available, purchase allowed
			PlayerPrefs.SetInt("STS_stars", currentStarsCount - count );	
			PlayerPrefs.Save();
			return true;
		}	
		return false;
	}
	
	
	
	
}
