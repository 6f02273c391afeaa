/*
 * Maps short action names such as "walk" or "die" to the assigned clips and plays them on the
 * model's legacy Animation component. It records the clip's elapsed time in playDuration so that
 * CanPlaySound can tell whether the clip has just begun. Start must run before PlayAnimation,
 * because it resolves the model transform.
 */
using UnityEngine;

public class GenericEnemyAnimatorScript : MonoBehaviour {

	public AnimationClip ANIM_IDLE;
	public AnimationClip ANIM_WALK;
	public AnimationClip ANIM_RUN;
	public AnimationClip ANIM_ATTACK;
	public AnimationClip ANIM_HIT;
	public AnimationClip ANIM_DIE;
	public AnimationClip ANIM_ROAR;
	public AnimationClip ANIM_ATTACK_READY;
	
	public Transform Enemy3DModel;
	
	private GenericEnemy3DModelScript modelScript;
	
	private Transform EnemyModelTransform;
	
	private string currenAnimName = "idle";
	
	private float playDuration = 10.0f;
	
	// Use this for initialization
	void Start () {
		// Enemy3DModel must carry a GenericEnemy3DModelScript, since the animated transform is
		// taken from it.
		modelScript = (GenericEnemy3DModelScript)Enemy3DModel.GetComponent(typeof(GenericEnemy3DModelScript));
		EnemyModelTransform = modelScript.Get3DModelTransfrom();
	}
	
	public void PlayAnimation(string animName)
	{		
		playDuration = 10.0f;
		
		bool cross = false;
		// An unmatched name keeps the literal clip name "idle" rather than ANIM_IDLE.name.
		string clipName = "idle";
		
		// Only a change of name crossfades; repeating the same name plays the clip directly.
		if(currenAnimName != animName){
			currenAnimName = animName;
			cross = true;
		}
		
		
		if(animName=="idle"){clipName = ANIM_IDLE.name;}
		if(animName=="walk"){clipName = ANIM_WALK.name;}
		if(animName=="run"){clipName = ANIM_RUN.name;}
		if(animName=="attack"){clipName = ANIM_ATTACK.name;}
		if(animName=="attack_ready"){clipName = ANIM_ATTACK_READY.name;}
		if(animName=="hit"){clipName = ANIM_HIT.name;}
		if(animName=="roar"){clipName = ANIM_ROAR.name;}
		if(animName=="die"){clipName = ANIM_DIE.name;}
		
		if(cross){
	 		EnemyModelTransform.animation.CrossFade(clipName);			
		}else{	
			EnemyModelTransform.animation.Play(clipName);
			if(EnemyModelTransform.animation[clipName].time == 0.0f){
	    		EnemyModelTransform.animation.Play(clipName);
			}
	
		}
		
		// A clip whose time has reached its length is rewound to 0.
		if(EnemyModelTransform.animation[clipName].time >= EnemyModelTransform.animation[clipName].length){
			EnemyModelTransform.animation[clipName].time=0.0F;
		}

		// For example, a time of 0.05 seconds here makes CanPlaySound return true, and a time of
		// 0.5 makes it return false.
		playDuration = EnemyModelTransform.animation[clipName].time;
	}
	
	public bool CanPlaySound()
	{
		if(playDuration < 0.1f){
			return true;
		}
		
		return false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
