/*
 * Sets up the bike model's legacy Animation clips and plays them by name. In Start, all seven
 * clips are set to play once at normal speed. AnimateFrontHit crossfades to the hit clip for the
 * side given, and AnimateIdle plays idle at once. Wheel rotation is passed on to the model with
 * SendMessage.
 */
using UnityEngine;

public class DalroraSuperBikeAnimScript : MonoBehaviour {

    public AnimationClip anim_idle;
    public AnimationClip anim_left;
    public AnimationClip anim_right;

    public AnimationClip anim_hit_front01;
    public AnimationClip anim_hit_left01;
    public AnimationClip anim_hit_right01;
    public AnimationClip anim_hit_front02_right;
    public Transform BikeModelTxf ;
    /// <summary>
    /// Passes the speed to a RotateWheels handler on the bike model, for example the one that spins
    /// the wheel transforms.
    /// </summary>
    public void RotateWheels(float speed) {
        BikeModelTxf.SendMessage("RotateWheels", speed);
    }

	void Start () {
        // Each clip must be added to the model's Animation component under this name, or the
        // indexer returns null and the access throws.
        BikeModelTxf.animation[anim_idle.name].wrapMode = WrapMode.Once;
        BikeModelTxf.animation[anim_left.name].wrapMode = WrapMode.Once;
        BikeModelTxf.animation[anim_right.name].wrapMode = WrapMode.Once;

        BikeModelTxf.animation[anim_hit_front01.name].wrapMode = WrapMode.Once;
        BikeModelTxf.animation[anim_hit_left01.name].wrapMode = WrapMode.Once;
        BikeModelTxf.animation[anim_hit_right01.name].wrapMode = WrapMode.Once;
        BikeModelTxf.animation[anim_hit_front02_right.name].wrapMode = WrapMode.Once;

        // One shared speed, so every clip plays at its authored rate.
        float speed = 1f;
        BikeModelTxf.animation[anim_idle.name].speed = speed;
        BikeModelTxf.animation[anim_left.name].speed = speed;
        BikeModelTxf.animation[anim_right.name].speed = speed;
        BikeModelTxf.animation[anim_hit_front01.name].speed = speed;
        BikeModelTxf.animation[anim_hit_left01.name].speed = speed;
        BikeModelTxf.animation[anim_hit_right01.name].speed = speed;
        BikeModelTxf.animation[anim_hit_front02_right.name].speed = speed;
	}
	
	// Update is called once per frame
	void Update () {
	}
    /// <summary>
    /// Only "left", "right" and "center" match; any other side string plays nothing.
    /// </summary>
    void AnimateFrontHit(string side) {
        Debug.Log(transform.name + " AnimateFrontHit side:" + side);

        if (side == "left") {
            BikeModelTxf.animation.CrossFade(anim_hit_left01.name);
        }
        if (side == "right") {
            BikeModelTxf.animation.CrossFade(anim_hit_right01.name);
        }

        if (side == "center") {
            BikeModelTxf.animation.CrossFade(anim_hit_front01.name);
        }
    }

    void AnimateIdle() {
        // Play stops other clips at once, unlike the crossfades used for hits.
        BikeModelTxf.animation.Play(anim_idle.name);
    }

   
}
