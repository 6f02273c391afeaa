using UnityEngine;

/// <summary>
/// On the enemy's root: takes the shots and hands them to the enemy's AI.
/// </summary>
public class GenericEnemyHitScript : MonoBehaviour {

	public Transform controllerAiTransform;

	public void Hit(float damage) {
		GenericEnemyControllerAiScript aiScript = (GenericEnemyControllerAiScript)controllerAiTransform.GetComponent(typeof(GenericEnemyControllerAiScript));
		aiScript.Hit(damage);
	}
}
