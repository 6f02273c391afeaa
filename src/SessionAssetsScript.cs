/*
 * Holds per-session ammunition counts. SetSessionAssets resets all four counts to a base of 500
 * bullets, 50 grenades, 15 missiles and 50 hp bullets, then adjusts them for the named level. The
 * getters read the counts and the Consume methods lower them.
 */
using UnityEngine;

public class SessionAssetsScript : MonoBehaviour {
	
	/// <summary>
	/// These starting values hold only until SetSessionAssets is first called, which overwrites all
	/// four.
	/// </summary>
	private int 			numBullets				= 100;
	private int 			numGrenedes				= 2;
	private int 			numMissile				= 0;
	private int 			numhpBullets			= 10;

	// Use this for initialization
	void Start () {
	
	}
	

	public void SetSessionAssets(string level) {
		Debug.Log("-->SetSessionAssets:Level="+level);
		numBullets						= 500;
		numGrenedes						= 50;
		numMissile						= 15;
		numhpBullets					= 50;
		
		// Example: level-1 gives 1000 bullets and base values otherwise; level-2 gives 800
		// bullets, 40 grenades, 1 missile and 40 hp bullets. Level-3 and level-4 both give 700,
		// 35, 1 and 30. Any other name keeps the base values, including 15 missiles.
		switch (level){
		
		case "level-1" :
			numBullets					= numBullets + 500;
			break;
			
		case "level-2" :
			numBullets					= numBullets +300;
			numGrenedes					= numGrenedes -10;
			numMissile					= 1;
			numhpBullets				= numhpBullets - 10;
			break;
			
		case "level-3" :
			numBullets					= numBullets + 200;
			numGrenedes					= numGrenedes - 15;
			numMissile					= 1;
			numhpBullets				= numhpBullets - 20;
			break;
		case "level-4" :
			numBullets					= numBullets + 200;
			numGrenedes					= numGrenedes - 15;
			numMissile					= 1;
			numhpBullets				= numhpBullets - 20;
			break;
		
		}
		
		Debug.Log("[SET SESSION GAME]: Bullets:"+numBullets+" numGrenedes:"+numGrenedes+" numMissile:"+numMissile+" numhpBullets:"+numhpBullets);
		Debug.Log("<--SetSessionAssets");

	}
	
	public int GetSessionBullets() {
		return numBullets;
	}
	
	public int GetSessionGrenedes() {
		return numGrenedes;
	}
	
	public int GetSessionMissiles() {
		return numMissile;
	}
	
	public int GetSessionHPBullets() {
		return numhpBullets;
	}
	
	/// <summary>
	/// Each call removes five bullets, while the other Consume methods remove one item each.
	/// </summary>
	public void ConsumeSessionBullets() {
		numBullets					= numBullets - 5;
	}
	
	public void ConsumeSessionGrenedes() {
		numGrenedes					= numGrenedes - 1;
	}
	
	public void ConsumeSessionMissiles() {
		numMissile					= numMissile - 1;
	}
	
	public void ConsumeSessionHPBullets() {
		numhpBullets				= numhpBullets - 1;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
