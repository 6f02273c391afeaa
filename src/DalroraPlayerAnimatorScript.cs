/*
 * Drives the rider model's Animator through the ride lifecycle and holds the rider on its mount
 * while riding. Messages from the models manager set the PlayerState integer (0 after a normal
 * reset, 1 on play or revive, 2 on finish) and the IsRagDoll bool. EndGame disables the Animator
 * and arms a timer, so 0.4 s later Update tells both the grandparent and this object to enable the
 * ragdoll. While isPlaying is set, LateUpdate overwrites the animated local pose with a zero pose
 * plus a small x offset chosen by tag. The code expects an Animator and a DalroraRagDollMgrScript
 * on the same object.
 */
using UnityEngine;

public class DalroraPlayerAnimatorScript : MonoBehaviour
{
    private Animator myAnim;
    public Vector3 initPos;
    public Quaternion initRot;
    public Transform myParentTxf;
    public int playerState = 0;
    public bool directPlayAfterReset = false;
    private bool isPlaying = false;
    public bool debug = false;
    private Vector3 InitPosRotForCorrectionDuringRide;
	private bool enableRagDoll = false;
    private bool resetPosition = false;
    private float myTime = 0;
    // ============================================
    void Start()
    {
        myAnim = transform.GetComponent<Animator>();
        initPos = transform.localPosition;
        initRot = transform.localRotation;
        myParentTxf = transform.parent;
        myAnim.SetBool("IsRagDoll", false);
        myAnim.SetInteger("PlayerState", playerState);
        directPlayAfterReset = false;
        myAnim.enabled = true;

        InitPosRotForCorrectionDuringRide = new Vector3(0, 0, 0);

    }
    //============================================
    public void SetParentAndPosition(Transform parentTxf)
    {
        // Records the local pose relative to the new parent in initPos and initRot.
        transform.parent = myParentTxf = parentTxf;
        initPos = transform.localPosition;
        initRot = transform.localRotation;
    }
    //============================================
    void CorrectPlayerRotation()
    {
        // Runs in LateUpdate, after the Animator has written the frame's pose, so this overwrite
        // takes effect on every playing frame; the same zero vector is used for both rotation and
        // position.
        transform.localEulerAngles = InitPosRotForCorrectionDuringRide;
        transform.localPosition = InitPosRotForCorrectionDuringRide;

        // Any tag not listed keeps the zero position with no x offset.
        switch (transform.tag)
        {
            case "player_01":
                transform.localPosition = new Vector3(transform.localPosition.x + 0.1f, transform.localPosition.y, transform.localPosition.z);
                break;
            case "player_02":
            case "player_03":
            case "player_04":
                transform.localPosition = new Vector3(transform.localPosition.x + 0.07f, transform.localPosition.y, transform.localPosition.z);
                break;
        }
    }
    public void LateUpdate()
    {
        if(isPlaying)
            CorrectPlayerRotation();
    }
    // ============================================
    void Update()
	{
		
        // myTime runs all the time and is reset by EndGame and by the ragdoll switch below.
        myTime += Time.deltaTime;
        // For example, EndGame sets myTime to 0; once it passes 0.4 s the ragdoll is enabled once,
        // because enableRagDoll clears, and myTime starts again from 0.
        if (enableRagDoll && myTime>0.4f)
        {
            enableRagDoll = false;
            // Needs a grandparent transform; without DontRequireReceiver, each target must have an
            // EnableRagDoll method or Unity logs an error.
            transform.parent.parent.SendMessage("EnableRagDoll");
            transform.SendMessage("EnableRagDoll");
            myAnim.SetBool("IsRagDoll", true);
            myTime = 0;
        }
        // About 2.5 s after the ragdoll switch, IsRagDoll is set back to false on the Animator
        // that EndGame disabled.
        if (myTime>2.5f && myAnim.GetBool("IsRagDoll") == true)
        {
            myAnim.SetBool("IsRagDoll", false);
        }
	}
    // ============================================
    public void DisableRagDoll()
    {
    }

    // ============================================
    public void SetDirectPlayAfterReset()
    {
        directPlayAfterReset = true;
    }
    // ============================================
    private void ResetPlayerModelPosition()
    {
        // Fixed idle pose at local x -4, turned 180° about y.
        transform.localPosition = new Vector3(-4,0,0);
        transform.localEulerAngles = new Vector3(0, 180, 0);
    }
    // ============================================
    public void InitPosition()
    {
        
        if(debug)
            Debug.Log(this.name + " InitPosition(): ");

        // After SetDirectPlayAfterReset, the pose is left untouched so that ResetPlayer can move
        // the rider straight into state 1.
        if (directPlayAfterReset)
            return;
        ResetPlayerModelPosition();
        myAnim = transform.GetComponent<Animator>();
        myAnim.SetBool("IsRagDoll", false);
    }

    //================================================
    public void RevivePlayer()
    {
        myAnim = transform.GetComponent<Animator>();
        // The ragdoll is turned off before the Animator is re-enabled; state 1 and isPlaying then
        // resume the per-frame pinning in LateUpdate.
        transform.GetComponent<DalroraRagDollMgrScript>().DisableRagDoll();
        myAnim.SetBool("IsRagDoll", false);
        myAnim.enabled = true;
        playerState = 1;
        myAnim.SetInteger("PlayerState", playerState);
        isPlaying = true;
    }

    //================================================
    public void EndGame()
    {
        myAnim = transform.GetComponent<Animator>();
		myTime = 0;
        enableRagDoll = true;

        // IsRagDoll is set just before the Animator is disabled; the ragdoll itself is enabled
        // later by Update.
        myAnim.SetBool("IsRagDoll", true);
        myAnim.enabled = false;
        isPlaying = false;
        
       
    }
    //================================================
    public void FinishGame()
    {
        myAnim = transform.GetComponent<Animator>();
        playerState = 2;
        myAnim.SetInteger("PlayerState", playerState);
    }
    //================================================
    public void ResetPlayer()
    {
        isPlaying = false;
        enableRagDoll = false;
        myAnim = transform.GetComponent<Animator>();
        myAnim.enabled = true;
        transform.GetComponent<DalroraRagDollMgrScript>().DisableRagDoll();
        myAnim.SetBool("IsRagDoll", false);
        // The flag is used once: a direct-play reset goes to state 1 without moving the model, and
        // any other reset goes to state 0 at the fixed idle pose.
        if (directPlayAfterReset)
        {
            directPlayAfterReset = false;
            playerState = 1;
            myAnim.SetInteger("PlayerState", playerState);
        }
        else
        {
            playerState = 0;
            myAnim.SetInteger("PlayerState", playerState);
            ResetPlayerModelPosition();
        }
    }
    //================================================
    public void ResetGame()
    {
        isPlaying = false;
    }
    //================================================
    public void PlayGame()
    {
        if(debug)
            Debug.Log(this.name + " PlayGame(): ");

        isPlaying = true;
        myAnim = transform.GetComponent<Animator>();
        myAnim.enabled = true;
        // The message also reaches this class's own DisableRagDoll as well as any other receiver
        // on this object.
        transform.SendMessage("DisableRagDoll");
        myAnim.SetBool("IsRagDoll", false);
        playerState = 1;
        myAnim.SetInteger("PlayerState", playerState);
        resetPosition = true;
    }
    //================================================
    public void FrontCollision(string side)
    {
        if(debug)
            Debug.Log(this.name + " FrontCollision: "+side);
    }
}
