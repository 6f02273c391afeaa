using UnityEngine;

/// <summary>
/// When a collider tagged as one of six AI bikes or six player bikes enters the trigger, asks the
/// effect manager to play a water splash below that rider. Every listed tag takes the same action,
/// and any other tag is ignored.
/// </summary>
public class BrapsScenarioSeaSplashScript : MonoBehaviour {

    public Transform dalroraEffectMgrTxf;
    /// <summary>
    /// Fixed height used for every splash, whatever the rider's height.
    /// </summary>
    float yPos = -4.0f;
    private static System.Collections.Generic.Dictionary<string, int> fp = null;
    // Use this for initialization
    
    void Start () {
    
    }
	
    void OnTriggerEnter(Collider other)
    {
        	// Example: a rider at (12, 3, 40) gives a splash at (12, -4, 40).
        	Vector3 mPos = new Vector3(other.transform.position.x, yPos, other.transform.position.z);
        	switch (other.transform.tag)
        	{
            	// AI 
            		case "bike_00":
                		// WaterSplash needs a receiver on the effect manager, since SendMessage is
                		// called without DontRequireReceiver.
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "bike_01":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "bike_02":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "bike_03":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "bike_04":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "bike_05":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            	// Player
            		case "player_00":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "player_01":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "player_02":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "player_03":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "player_04":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
            		case "player_05":
                		dalroraEffectMgrTxf.SendMessage("WaterSplash", mPos);
                		break;
        	}
    	}
}
