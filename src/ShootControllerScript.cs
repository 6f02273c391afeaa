/*
 * Fires the player's current weapon once per request. FireBrust sets a flag that LateUpdate acts
 * on. Grenades are spawned as physics objects and thrown; every other ammunition type casts a ray,
 * spawns a matching hit effect, damages an enemy chosen by tag and sends ShootAt for the visual.
 * Each shot, hit or miss, ends by asking the ammunition controller to consume ammunition. The
 * ammunition id comes from the AmmunitionControllerScript fetched in Start.
 */
using UnityEngine;

public class ShootControllerScript : MonoBehaviour {
	
	public Transform 				playerTxf;
	public Transform 				bullet;
	public Transform 				FireControllerTxf;
	public Transform 				FirePointTxf;
	public Transform 				bulletHitAffectsPrefab;
	
	public Transform 				GrenedeHitAffectsPrefab;
	public Transform 				HPBulletHitAffectsPrefab;
	public Transform 				MissileHitAffectsPrefab;

	public Transform 				GrenedeOrginPositionTxf;
	public GameObject 				GrenedePreFab;

	private Transform 				bulletHitSimulationTxf;
	
	//Bullet Values
	public 	float 					MAX_RAYCAST_LENGTH				= 300f;		
	public 	float 					BULLET_FORCE					= 1200f;	//Force
	public 	float 					GRENEDE_FORCE					= 45f;	//Force
	
	private int 					MAX_BULLETS						= 5;
	private int 					MAX_ONE_SHOT_BULLETS			= 1;
	private int						currentIndex					= 0;
	
	private Vector3 				newPos							= Vector3.zero;
	private Vector3 				initialPos						= Vector3.zero;
	
	private RaycastHit 				hit;
	private bool 					debug							= false;
	
	/// <summary>
	/// Defaults to null, so it must be assigned in the Inspector before Start calls GetComponent on
	/// it.
	/// </summary>
	public Transform 				ammunitionControllerTxf = null;
	AmmunitionControllerScript		ammunitionControllerScript;
	
	/// <summary>
	/// Set by FireBrust and cleared in LateUpdate, so several requests within one frame still fire
	/// a single shot.
	/// </summary>
	private bool 					fireBurst						= false;

	// Use this for initialization
	void Start () {
		ammunitionControllerScript	= (AmmunitionControllerScript)ammunitionControllerTxf.GetComponent(typeof(AmmunitionControllerScript));
	}
	
	void Reload() {
		
	}
	
	void FixedUpdate() {
	

	}
	
	/// <summary>
	/// Spawns the hit effect prefab for the current ammunition id at the hit point; an id matching
	/// none of the four spawns nothing.
	/// </summary>
	void BulletImpact(Vector3 pos) {
		int ammoID						= ammunitionControllerScript.GetCurrentAmmunitionID();
		
		if (ammoID == AmmunitionControllerScript.BULLETS_ID) {
			Instantiate(bulletHitAffectsPrefab, pos, Quaternion.identity);
		}
		
		if (ammoID == AmmunitionControllerScript.GRENEDE_ID) {
			Instantiate(GrenedeHitAffectsPrefab, pos, Quaternion.identity);
		}
				
		if (ammoID == AmmunitionControllerScript.HP_BULLETS_ID) {
			Instantiate(HPBulletHitAffectsPrefab, pos, Quaternion.identity);
		}
		
		if (ammoID == AmmunitionControllerScript.MISSILE_ID) {
			Instantiate(MissileHitAffectsPrefab, pos, Quaternion.identity);
		}
	}
	
	/// <summary>
	/// Base damage by ammunition id: 25 for bullets, 30 for grenades, 50 for hp bullets, 100 for
	/// missiles, and 0 for any other id.
	/// </summary>
	int GetAmmunitionDamage() {
		int ammoID						= ammunitionControllerScript.GetCurrentAmmunitionID();
		
		int damage						= 0;
		if (ammoID == AmmunitionControllerScript.BULLETS_ID) {
			damage						= 25;
		}
		
		
		if (ammoID == AmmunitionControllerScript.GRENEDE_ID) {
			damage						= 30;
		}
		
		
		if (ammoID == AmmunitionControllerScript.HP_BULLETS_ID) {
			damage						= 50;
		}
		
		if (ammoID == AmmunitionControllerScript.MISSILE_ID) {
			damage						= 100;
		}
		
		
		return damage;
	}
	
	
	void FireBrust() {
		fireBurst						= true;
	}

	void ShowFireEffects(Vector3 pos) {
		transform.SendMessage("ShootAt", pos);
	}
		
	void ConsumeAmmunition() {
		ammunitionControllerTxf.SendMessage("OnFireConsumeAmmunition", SendMessageOptions.RequireReceiver);
	}

	
	void LateUpdate() {
		

		if(fireBurst) {
			fireBurst					= false;
			
			// Transform.forward has unit length, so this vector is 2 units long; it is the grenade
			// impulse direction and also the ray's offset and direction.
			Vector3 forwardDirection		= FirePointTxf.forward * 2;
			int ammoID						= ammunitionControllerScript.GetCurrentAmmunitionID();
			
			if (ammoID == AmmunitionControllerScript.GRENEDE_ID) {

				GameObject grenede			= (GameObject)Instantiate(GrenedePreFab, GrenedeOrginPositionTxf.position, GrenedeOrginPositionTxf.rotation);
				
				Collider			col		= grenede.collider;
				col.isTrigger				= false;
				
				Rigidbody rigidBodyGrenede	= grenede.rigidbody;
				// The impulse is forwardDirection times GRENEDE_FORCE, so with the default 45 the
				// grenade gets an impulse of magnitude 90 along the fire point's forward axis.
				rigidBodyGrenede.AddForce(forwardDirection * GRENEDE_FORCE , ForceMode.Impulse);
				grenede.transform.parent	= null;
				
				
			} else { //Rest of weapons
				// The ray starts 4 units in front of the fire point (forwardDirection times 2) and
				// reaches up to MAX_RAYCAST_LENGTH, 300 by default.
				if(Physics.Raycast(FirePointTxf.position + forwardDirection*2, forwardDirection, out hit, MAX_RAYCAST_LENGTH)) {
			
					if(debug) {
						Debug.DrawRay(FirePointTxf.position, forwardDirection*MAX_RAYCAST_LENGTH, Color.blue);
					}
					
					BulletImpact(hit.point);
					int damage				= GetAmmunitionDamage();
					
		
					if(debug)
						Debug.Log("[BULLET] Hit to:"+hit.transform.tag);
					
					if(hit.transform.tag == "enemy_high") {
						if(debug)
							Debug.Log("Bullet Hit Enemy High");
						
						
						// An enemy_high hit triples the damage, so a bullet's 25 becomes 75.
						// Either way, the damage goes to the GenericEnemyHitScript on the root of
						// the hit object.
						HitEnemy(damage*3, hit.transform.root);
					
					}
					
					if(hit.transform.tag == "enemy_normal") {
						if(debug)
							Debug.Log("Bullet Hit Enemy Normal");
							
						HitEnemy(damage, hit.transform.root);
					}
					
					
					ShowFireEffects(hit.point);
				}
				else {
					
					// On a miss the effect is aimed at a far point; because forwardDirection is 2
					// units long, that point is 600 units out with the default length.
					ShowFireEffects(FirePointTxf.position + forwardDirection*MAX_RAYCAST_LENGTH);
				}
			}	
			// Ammunition is consumed once per shot, for grenades, hits and misses alike.
			ConsumeAmmunition();
		}
	}
	
	/// <summary>
	/// The enemy root must carry GenericEnemyHitScript; the integer damage from LateUpdate arrives
	/// here as a float.
	/// </summary>
	void HitEnemy(float damage, Transform enemyTxf) {
		var hitScript 				= (GenericEnemyHitScript)enemyTxf.GetComponent(typeof(GenericEnemyHitScript));				
		hitScript.Hit(damage);
	}
}
