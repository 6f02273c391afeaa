/*
 * Detects the player dropping off the track by comparing the player root's height with the height
 * recorded at Start, then calls TriggerGameOver on the race controller root once. Checks run only
 * between PlayGame or RevivePlayer and EndGame or ResetGame; after a trigger they stay off until a
 * game event or SetPlayerOnTrack clears the latch.
 */
using UnityEngine;

public class BrapsThirdPersonOffTrackDectectorScript : MonoBehaviour {

    public Transform DALRORAPlayerRootTxf;
    public Transform MainControllerTxf;

    /// <summary>
    /// Used only in the debug log; the test itself uses initialPlayerHeight.
    /// </summary>
    private float referencePlayerHeight;
    public bool debug;
    private bool sendEvent;
    private float initialPlayerHeight;
    private bool isPlayerOffTrack;
	// Use this for initialization
	void Start () {
        initialPlayerHeight = referencePlayerHeight = DALRORAPlayerRootTxf.position.y;
	
	}

    public void StartGame()
    {
        isPlayerOffTrack = false;
    }

    public void EndGame()
    {
        sendEvent = false;
    }

    public void PlayGame()
    {
        isPlayerOffTrack = false;
        sendEvent = true;
    }

    public void RevivePlayer()
    {
        isPlayerOffTrack = false;
        sendEvent = true;
    }

    public void ResetGame()
    {
        isPlayerOffTrack = false;
        sendEvent = false;
    }

    public void SetPlayerOnTrack()
    {
        isPlayerOffTrack = false;
    }

    void Update()
    {
        if (!sendEvent)
            return;
        if (!isPlayerOffTrack)
        {
            if (debug)
                Debug.Log(name + " Player Y:" +DALRORAPlayerRootTxf.position.y + " Diff:" + (initialPlayerHeight - DALRORAPlayerRootTxf.position.y));
            // Example: start height 2.0 and current height 1.6 give 0.4, above 0.3, so game over;
            // rising above the start gives a negative difference and never triggers.
            if ((initialPlayerHeight - DALRORAPlayerRootTxf.position.y) > 0.3f)
            {
                // Latched before the call, so TriggerGameOver is sent once per fall.
                isPlayerOffTrack = true;
                if (debug)
                    Debug.Log(name + " Sending OffTrack Events to Player..");
                DALRORAPlayerRootTxf.GetComponent<BrapsThirdPersonRaceControllerRootScript>().TriggerGameOver();
                if (debug)
                    Debug.Log("Initial height of Player:" + referencePlayerHeight + "  Height of Player is:" + DALRORAPlayerRootTxf.position.y);
            }
             
        }
    }
}
