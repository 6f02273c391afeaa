/*
 * Message handlers Run and Attack that play the enemy model's FlyCycle and Attack animations, with
 * an attack sound.
 */
using UnityEngine;

public class BrapsEnemyAnimationScript : MonoBehaviour {

	public Transform enemyModelTxf;
	public AudioClip attackAudioClip;

	// Use this for initialization
	void Start () {
	
	}

	void Run() {

		enemyModelTxf.animation.Play("FlyCycle");

	}
	
	void Attack() {
		
		enemyModelTxf.animation.Play("Attack");
		audio.PlayOneShot(attackAudioClip);
	}



}
