using UnityEngine;

/// <summary>
/// The shooter's player (the root, beside ShootControllerScript): where enemies aim, the fire
/// effect, and the hits it takes.
/// </summary>
public class GenericShooterPlayerScript : MonoBehaviour {

	public Transform enemyShootPointTxf;
	public Transform healthControllerTxf;
	public Transform soundControllerTxf;
	public Transform fireEffectTxf;

	public int HIT_DAMAGE				= 10;

	private GenericPlayerHealthControllerScript healthScript;
	private int fullHealth;

	// Use this for initialization
	void Start () {
		healthScript = (GenericPlayerHealthControllerScript)healthControllerTxf.GetComponent(typeof(GenericPlayerHealthControllerScript));
		fullHealth = healthScript.total_health;
	}

	public Transform GetShootPointTxf() {
		GenericPlayerEnemyShootPointScript shootPointScript = (GenericPlayerEnemyShootPointScript)enemyShootPointTxf.GetComponent(typeof(GenericPlayerEnemyShootPointScript));
		return shootPointScript.GetShootPoint();
	}

	// Fire effect towards the world point shot at (ShootControllerScript)
	void ShootAt(Vector3 pos) {
		fireEffectTxf.LookAt(pos);
		soundControllerTxf.SendMessage("PlayShooting");
	}

	// An enemy's shot
	void PlayerHit() {
		healthScript.HealthUpdate(HIT_DAMAGE);
	}

	public void RestoreHealth() {
		healthScript.total_health = fullHealth;
	}
}
