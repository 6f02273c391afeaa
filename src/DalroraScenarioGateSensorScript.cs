/*
 * When an object tagged Player enters this trigger, the sensor's own tag picks the message sent to
 * the bike engine: scene_gate_entry sends LowSpeed, scene_gate_exit sends NormalSpeed, and any
 * other tag sends nothing.
 */
using UnityEngine;

public class DalroraScenarioGateSensorScript : MonoBehaviour 
{
	public Transform playerBikeEngineTxf;

	// Use this for initialization
	void Start ()
	
	{
	
	}

    void OnTriggerEnter(Collider other)
    {
        if (other.transform.tag == "Player")
        {
            if (transform.tag == "scene_gate_entry")
            {
                playerBikeEngineTxf.SendMessage("LowSpeed");
            }
            if (transform.tag == "scene_gate_exit")
            {                
                playerBikeEngineTxf.SendMessage("NormalSpeed");
            }
        }
    }


}
