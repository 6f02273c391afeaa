/*
 * Turns playerTxf about its Y axis from short-lived steering input: each Rotate or SetDirection
 * call sets a direction and strength that Update applies each frame while isPlaying, and the turn
 * stops once 0.1 s pass without another call.
 */
using UnityEngine;

public class BrapsTPSRotateControllerScript : MonoBehaviour {

    public Transform playerTxf;
    public float playerRotateSpeed = 30.0f;
    public bool isPlaying;
    public float direction;


    float time;
    /// <summary>
    /// Turn multiplier; Rotate adds 1 per call, so calls within 0.1 s stack, while SetDirection
    /// pins it to 1.
    /// </summary>
    float factor;
	// Use this for initialization
	void Start () {
	
	}

    public void ResetParams()
    {
        direction = 0.0f;
        isPlaying = false;
        time = 0.0f;
        factor = 0.0f;
    }

    public void StartGame()
    {
        ResetParams();
    }

    public void EndGame()
    {
        ResetParams();
    }

    public void ResetGame()
    {
        ResetParams();
    }

    public void PlayGame()
    {
        direction = 0.0f;
        isPlaying = true;
    }

    public void Rotate(float dir)
    {
        time = 0.0f;
        direction = dir;
        factor += 1.0f;
    }

    // A held key's steady turn (factor 1), which ends 0.1 s after the last call
    public void SetDirection(float dir)
    {
        time = 0.0f;
        direction = dir;
        factor = 1.0f;
    }
	
	// Update is called once per frame
	void Update () {
        if (isPlaying)
        {
            time += Time.deltaTime;
            // Example: direction 1, speed 30, factor 2 and a 0.02 s frame give 1.2 degrees of turn
            // this frame.
            playerTxf.Rotate(0, direction * playerRotateSpeed * Time.deltaTime * factor, 0);
            if (time > 0.1f)
            {
                direction = 0.0f;
                factor = 0.0f;
            }
        }
	}

}
