using UnityEngine;

/// <summary>
/// The enemy's model and the point its gun shoots from; its Fire hits the player.
/// </summary>
public class GenericEnemy3DModelScript : MonoBehaviour {

	public Transform enemy3DModelTxf;
	public Transform shootingPointTxf;

	public Transform Get3DModelTransfrom() {
		return(enemy3DModelTxf);
	}

	public Transform GetShootingPointTxf() {
		return(shootingPointTxf);
	}

	// The enemy's gun (GenericEnemyControllerAiScript attack)
	void Fire() {
		GameControllerCScript gameControllerScript = (GameControllerCScript)GameObject.FindGameObjectWithTag("game_controller").GetComponent(typeof(GameControllerCScript));
		Debug.Log("[Enemy] Fire");
		if(gameControllerScript.IsPlayerAlive()) {
			gameControllerScript.GetPlayerTransform().SendMessage("PlayerHit");
		}
	}
}
