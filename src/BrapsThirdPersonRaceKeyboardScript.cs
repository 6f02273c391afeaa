/*
 * Reads the left and right arrow keys each frame and passes a direction of -1 or 1 to the rotate
 * controller component on playerRotateControllerTxf. EndGame and PlayerHit stop this input.
 * PlayGame, ResetGame and StartGame clear the turn values and let input resume.
 */
using UnityEngine;

public class BrapsThirdPersonRaceKeyboardScript : MonoBehaviour {
    public float smooth       = 0.8F;
    public float tiltAngle    = 30.0F;
    public Transform playerRotateControllerTxf;
    Quaternion toRot;
    float yRotate;
    private float turnAngle;
    float angleDir;
    float time;
    private bool isGameOver;
	// Use this for initialization
	void Start () {
       toRot = new Quaternion(0,0,0,1);
    }

    public void EndGame() {
        isGameOver = true;
    }

    // A crash stops the steering until the next play or reset
    public void PlayerHit() {
        EndGame();
    }

    public void StartGame() {
        yRotate   = 0.0f;
        turnAngle = 0.0f;
        angleDir  = 0.0f;
        time      = 0.0f;
        isGameOver = false;
    }
    
    public void PlayGame() {
        StartGame();        
    }
    
    public void ResetGame() {
        StartGame();             
    }

    // Update is called once per frame
    void Update () {
        if (isGameOver == true) {
            return;
        }
        // Left wins when both keys are held. With no arrow key held, angleDir becomes 0 locally,
        // but SetDirection is not called.
        if (Input.anyKey) {
            if (Input.GetKey("left")) {
                Debug.Log("Left Key");
                angleDir = -1;
                playerRotateControllerTxf.GetComponent<BrapsTPSRotateControllerScript>().SetDirection(angleDir);
            } else if (Input.GetKey("right")) {
                Debug.Log("Right Key");
                angleDir = 1;
                playerRotateControllerTxf.GetComponent<BrapsTPSRotateControllerScript>().SetDirection(angleDir);

            } else {
                angleDir = 0;
            }
        } else {
            angleDir = 0;
        }
	}//Update   
}//Class
