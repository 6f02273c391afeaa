/*
 * Holds a gate transform; ResetGame and InitPos both put it back at its parent's origin, and
 * PlayGame is empty.
 */
using UnityEngine;

public class DalroraScenarioGateScript : MonoBehaviour {

    public Transform gateTxf;
    private Vector3 initialPosGate;

    private void ResetGame()
    {
        gateTxf.localPosition = new Vector3(0f,0f,0f);
    }
    private void InitPos()
    {
        gateTxf.localPosition = new Vector3(0f,0f,0f);
    }
    private void PlayGame()
    {
        
    }
	// Use this for initialization
	void Start () 
    {
	
	}
}
