/*
 * Watches the bike's trigger collider for obstacles and, while play is active, stops the bike and
 * reports which side it hit. A hit on one of the handled tags sets speed to zero through the main
 * controller's SetSpeed and sends BikeFrontCollision with "left", "right" or "center" to
 * playerTxf. The gate sendTriggerEvent is opened by PlayGame and RevivePlayer and closed by
 * ResetGame and EndGame; these handlers are private, and Unity's SendMessage can still reach them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrapsTPSBikeCollisionSensorScript : MonoBehaviour {


    public Transform playerTxf;
    public Transform playerMainControllerTxf;


    private bool sendTriggerEvent;
    static Dictionary<string, int> fs;

    void Start()
    {

    }

    /// <summary>
    /// The log runs before the sendTriggerEvent gate.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log(tag + " --> OnTriggerEnter() -->" + other.tag);
        // Default side; only the two test_rock tags change it, and only those cases pass dir on.
        string dir = "left";
        if (!sendTriggerEvent)
            return;


        
        // Used only for the log below; for an obstacle under a "rock" parent it is the
        // grandparent, otherwise the parent.
        Transform parentPos = null;

        if (other.transform.tag == "test_rock_left")
        {
            dir = "left";
        }

        else if (other.transform.tag == "test_rock_right")
        {
            dir = "right";
        }
        else if (other.transform.parent.tag == "rock")
        {
            parentPos = other.transform.parent.parent;
        }
        else
        {
            parentPos = other.transform.parent;
        }

        if (parentPos!=null)
            Debug.Log(transform.name + " Player tag:" + transform.tag + " Collided with:" + other.tag + " ParentPos name:" + parentPos.name + " tag:" + parentPos.tag);





        // Tags outside these cases are logged above but cause no speed change and no message.
        switch (other.tag)
        {
            case "test_rock_right":
            case "test_rock_left":
                // Needs a BrapsThirdPersonMainControllerScript on playerMainControllerTxf; its
                // SetSpeed also passes the zero speed on to the motorcycle engine.
                playerMainControllerTxf.GetComponent<BrapsThirdPersonMainControllerScript>().SetSpeed(0);
                playerTxf.SendMessage("BikeFrontCollision",dir);
                    
                break;
            case "rock_02_side_left":
                    playerMainControllerTxf.GetComponent<BrapsThirdPersonMainControllerScript>().SetSpeed(0);
                    playerTxf.SendMessage("BikeFrontCollision","left");
                    
                break;
            case "rock_02_center":
                    playerMainControllerTxf.GetComponent<BrapsThirdPersonMainControllerScript>().SetSpeed(0);
                    playerTxf.SendMessage("BikeFrontCollision", "center"); 
                break;
            case "rock_02_side_right":
                    playerMainControllerTxf.GetComponent<BrapsThirdPersonMainControllerScript>().SetSpeed(0);
                    playerTxf.SendMessage("BikeFrontCollision", "right"); 
                break;
        }
    }
    // Update is called once per frame
    void Update()
    {

    }

    void ResetGame()
    {
        sendTriggerEvent = false;
    }

    void EndGame()
    {
        sendTriggerEvent = false;
    }

    void PlayGame()
    {
        sendTriggerEvent = true;
    }

    void RevivePlayer()
    {
        sendTriggerEvent = true;
    }

}
