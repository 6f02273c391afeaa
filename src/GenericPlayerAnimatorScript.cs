/*
 * Plays the player model's animation clips by short names such as "walk" or "die". Start takes the
 * model transform from GenericPlayer3DControlScript and sets each clip's wrap mode, so it has to
 * run before PlayAnimation. PlayAnimation maps the name to a clip, falling back to idle for
 * unknown names. It cross-fades when the name differs from the last request and plays directly
 * otherwise. It then stores the clip's current time, which CanPlaySound reads to allow a sound
 * only near the start of a clip.
 */
using UnityEngine;

public class GenericPlayerAnimatorScript : MonoBehaviour {

	public AnimationClip ANIM_IDLE;
	public AnimationClip ANIM_WALK;
	public AnimationClip ANIM_RUN;
	public AnimationClip ANIM_ATTACK;
	public AnimationClip ANIM_HIT;
	public AnimationClip ANIM_DIE;
	public AnimationClip ANIM_ROAR;
	public AnimationClip ANIM_ATTACK_READY;
	public AnimationClip ANIM_WALK_LEFT;
	public AnimationClip ANIM_WALK_RIGHT;
	public AnimationClip ANIM_WALK_BACK;
	public AnimationClip ANIM_AIM;
	public AnimationClip ANIM_WALK_AIM;
	public AnimationClip ANIM_WALK_ATTACK;
	public AnimationClip ANIM_WALK_DIE;
	public AnimationClip ANIM_WALK_HIT;
	public AnimationClip ANIM_RELOAD;
	public AnimationClip ANIM_WALK_SHOOT;
	public AnimationClip ANIM_WALK_RELOAD;
	
	public Transform Player3DModelController;
	private GenericPlayer3DControlScript modelScript;
	private Transform PlayerModelTransform;
	
	/// <summary>
	/// Last requested name; because it starts at idle, a first idle request plays without a
	/// cross-fade.
	/// </summary>
	private string currenAnimName="idle";
	/// <summary>
	/// Holds the last played clip's time in seconds; starting at 10 keeps CanPlaySound false until
	/// PlayAnimation first runs.
	/// </summary>
	private float playDuration=10f;
	public bool debug;
	
	// Use this for initialization
	void Start () 
	{
		modelScript=(GenericPlayer3DControlScript)Player3DModelController.GetComponent(typeof(GenericPlayer3DControlScript));
		PlayerModelTransform=modelScript.Get3DModelTransfrom();
		
		// Every clip loops but hit and die, which play once; ANIM_WALK_SHOOT gets no wrap mode here.
		// A clip left unassigned throws here.
		PlayerModelTransform.animation[ANIM_IDLE.name].wrapMode = WrapMode.Loop;			
		PlayerModelTransform.animation[ANIM_WALK.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_RUN.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_ATTACK_READY.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_ATTACK.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_HIT.name].wrapMode = WrapMode.Once;
		PlayerModelTransform.animation[ANIM_DIE.name].wrapMode = WrapMode.Once;
		PlayerModelTransform.animation[ANIM_ROAR.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_LEFT.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_RIGHT.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_BACK.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_AIM.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_AIM.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_ATTACK.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_DIE.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_HIT.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_RELOAD.name].wrapMode = WrapMode.Loop;
		PlayerModelTransform.animation[ANIM_WALK_RELOAD.name].wrapMode = WrapMode.Loop;
		
		
		
	}
	
	
	
	
	
	
	
	//Call Play Animation from other scripts
	public void PlayAnimation(string animName)
	{
		playDuration=10f;
		bool isCrossFade=false;
		// Any name not matched below plays the idle clip.
		string aName=ANIM_IDLE.name;
		if(currenAnimName!=animName)
		{
			currenAnimName=animName;
			isCrossFade=true;
		}
		
		if(animName=="idle")
		{
			aName=ANIM_IDLE.name;
		}
		if(animName=="walk")
		{
			aName=ANIM_WALK.name;
		}
		if(animName=="run")
		{
			aName=ANIM_RUN.name;
		}
		
		if(animName=="attack")
		{
			aName=ANIM_ATTACK.name;
		}
		
		if(animName=="attack_ready")
		{
			aName=ANIM_ATTACK_READY.name;
		}
		
		if(animName=="hit")
		{
			aName=ANIM_HIT.name;
		}
		if(animName=="roar")
		{
			aName=ANIM_ROAR.name;
		}
		if(animName=="die")
		{
			aName=ANIM_DIE.name;
		}
		if(animName=="walk_left")
		{
			aName=ANIM_WALK_LEFT.name;
		}
		
		if(animName=="walk_right")
		{
			aName=ANIM_WALK_RIGHT.name;
		}
		
		if(animName=="walk_back")
		{
			aName=ANIM_WALK_BACK.name;
		}
		
		if(animName=="walk_aim")
		{
			aName=ANIM_WALK_AIM.name;
		}
		
		if(animName=="walk_shoot")
		{
			aName=ANIM_WALK_SHOOT.name;
		}
		
		if(animName=="walk_reload")
		{
			aName=ANIM_WALK_RELOAD.name;
		}
		
		
		if(animName=="hit")
		{
			aName=ANIM_HIT.name;
		}
		if(animName=="die")
		{
			aName=ANIM_DIE.name;
		}
		
		
		if(isCrossFade)
		{
			// A change of name blends from whatever was playing into the new clip.
			PlayerModelTransform.animation.CrossFade(aName);
		}
		else
		{
			PlayerModelTransform.animation.Play(aName);
			
			
			if(PlayerModelTransform.animation[aName].time==0)
			{
				PlayerModelTransform.animation.Play(aName);
			}
		}
		
		//hack
		if(PlayerModelTransform.animation[aName].time >= PlayerModelTransform.animation[aName].length)
		{
			// Keeps the time inside one cycle: a looping clip of length 1.2 s read at 1.3 s is set
			// back to 0, so the value stored next stays small.
			PlayerModelTransform.animation[aName].time = 0;
		}
		
		// Saved for CanPlaySound; after the reset above it is 0 whenever the clip had reached its
		// end.
		playDuration=PlayerModelTransform.animation[aName].time;
	}
	
	public bool CanPlaySound()
	{
		// True only in the first 0.1 s of the clip: a time of 0.05 gives true, and 0.3 gives
		// false.
		if(playDuration<0.100f)
		{
			return true;
		}
		return false;
	}
	
	
	// Update is called once per frame
	void Update () 
	{
		
	}
}
