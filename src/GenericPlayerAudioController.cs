/*
 * Plays weapon sounds chosen by the ammunition type that AmmunitionControllerScript reports. Start
 * looks that script up once on ammunitionControllerTxf, so it must run before PlayShooting or
 * PlayImpact. Both methods play through this object's AudioSource with PlayOneShot, so a new sound
 * overlaps any still playing.
 */
using UnityEngine;

public class GenericPlayerAudioController : MonoBehaviour {

	public Transform ammunitionControllerTxf;
	
	public AudioClip MachineGunShootingSound;
	public AudioClip SingleGunShotSound;
	public AudioClip GrenedeShootSound;
	public AudioClip MissileLaunchSound;
	public AudioClip GrenedeExplosion;
	
	
	private AmmunitionControllerScript ammunitionControllerScript;
	
	
	// Use this for initialization
	void Start () 
	{
		ammunitionControllerScript=(AmmunitionControllerScript)ammunitionControllerTxf.GetComponent(typeof(AmmunitionControllerScript));
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	void PlayShooting()
	{
		int currentAmmunitionID=ammunitionControllerScript.GetCurrentAmmunitionID();
		// Each known id has its own firing clip; an id matching none plays nothing.
		if(currentAmmunitionID==AmmunitionControllerScript.BULLETS_ID)
		{
			this.audio.PlayOneShot(MachineGunShootingSound);
		}
		if(currentAmmunitionID==AmmunitionControllerScript.HP_BULLETS_ID)
		{
			this.audio.PlayOneShot(SingleGunShotSound);
		}
		if(currentAmmunitionID==AmmunitionControllerScript.GRENEDE_ID)
		{
			this.audio.PlayOneShot(GrenedeShootSound);
		}
		if(currentAmmunitionID==AmmunitionControllerScript.MISSILE_ID)
		{
			this.audio.PlayOneShot(MissileLaunchSound);
		}
	}
	
	
	/// <summary>
	/// Of the four ids only the grenade has an impact sound; the others play nothing here.
	/// </summary>
	void PlayImpact()
	{
		int currentAmmunitionID=ammunitionControllerScript.GetCurrentAmmunitionID();
		
		if(currentAmmunitionID==AmmunitionControllerScript.BULLETS_ID)
		{
			
		}
		if(currentAmmunitionID==AmmunitionControllerScript.HP_BULLETS_ID)
		{
			
		}
		if(currentAmmunitionID==AmmunitionControllerScript.GRENEDE_ID)
		{
			this.audio.PlayOneShot(GrenedeExplosion);
		}
		if(currentAmmunitionID==AmmunitionControllerScript.MISSILE_ID)
		{
			
		}
	}
}
