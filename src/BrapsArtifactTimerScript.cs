/*
 * Times a magnet or shield power-up on the player, and the object's tag ("magnet" or "shield")
 * decides which expiry rules apply. The start methods reset the shared time counter, compute the
 * upgraded lifetime and tell the display manager to show the effect. Update advances time only
 * between PlayGame and EndGame or ResetGame, shows elapsed seconds on the label, and ends the
 * effect once its lifetime passes. Both effects share one counter, so starting one restarts the
 * other's clock.
 */
using UnityEngine;

public class BrapsArtifactTimerScript : MonoBehaviour {
	
	public bool debug;
	public float MAGNET_LIFE_TIME = 5.0f;
	public float SHIELD_LIFE_TIME = 10.0f;
	
	public float MY_SHIELD_TIME;
	public float MY_MAGNET_TIME;
	public float time;
	
    public UILabel timerLabel;
	public Transform playerArtifactDisplayMgrTxf;
	public Transform magnetSensorTxf;
	public bool blinkShield;
	private bool isPlaying;
	private bool startMagneticField;
	private bool startShieldDisplay;
	
	private Vector3 initScale = new Vector3(1f,1f,1f); 
	// Use this for initialization
	void Start () 
	{
	
		if(debug == false)
		{
			// The global flag can only switch debug on here; a true value set in the inspector is
			// kept.
			debug = DalroraDebugTraceMgrScript.COIN_COLLECTOR;
		}
		initScale = transform.localScale;
		MY_SHIELD_TIME = SHIELD_LIFE_TIME;
		MY_MAGNET_TIME = MAGNET_LIFE_TIME;
		NGUITools.SetActive(timerLabel.gameObject,false);
	}
	
	
	
	
	void StartMagnetField()
	{
		if(debug)
		{
			Debug.Log("StartMagnetic Field");
		}
		
		magnetSensorTxf.SendMessage("StartMagnet");
	
		startMagneticField = true;
		time = 0f;
		
		
		MY_MAGNET_TIME = MAGNET_LIFE_TIME;
		int dalroraUpgradeFactor = DalroraGameSettingScript.GetMagnetTimeFactor();
		
		if(dalroraUpgradeFactor>-1)
		{
			// Each upgrade level adds a quarter of the base time. With a 5s base, factor -1 leaves
			// 5s, factor 0 gives 5 + 1*5/4 = 6.25s, and factor 2 gives 5 + 3*5/4 = 8.75s.
			MY_MAGNET_TIME = MY_MAGNET_TIME  + (dalroraUpgradeFactor + 1)*MY_MAGNET_TIME/4;
		}
		
		//display magnet
		playerArtifactDisplayMgrTxf.SendMessage("ShowMagnet");
		timerLabel.text = time.ToString("F1");
		
		NGUITools.SetActive(timerLabel.gameObject,true);
	}
	
	void EndMagnetField()
	{
		startMagneticField = false;
		magnetSensorTxf.SendMessage("StopMagnet");
		if(debug)
		{
			Debug.Log("EndMagnetic Field");
		}
		
		//hide magnet
		playerArtifactDisplayMgrTxf.SendMessage("HideMagnet");
		NGUITools.SetActive(timerLabel.gameObject,false);
	}
	
	void StartShieldDisplay()
	{
		time = 0f;
		startShieldDisplay = true;	
		MY_SHIELD_TIME = SHIELD_LIFE_TIME;
		
		int dalroraGameUpgradeFactor = DalroraGameSettingScript.GetShieldTimeFactor();
		if(dalroraGameUpgradeFactor>-1)
		{
			MY_SHIELD_TIME = SHIELD_LIFE_TIME  + (dalroraGameUpgradeFactor + 1)*SHIELD_LIFE_TIME/4;
		}
		
		Debug.Log(name + " SHIELD_TIME:" + MY_SHIELD_TIME);
		
		NGUITools.SetActive(timerLabel.gameObject,true);
		playerArtifactDisplayMgrTxf.SendMessage("ShowShield");
		timerLabel.text = time.ToString("F1");
	}
	
	void EndShieldDisplay()
	{
		startShieldDisplay = false;
		blinkShield = false;
		
		playerArtifactDisplayMgrTxf.SendMessage("HideShield");
		NGUITools.SetActive(timerLabel.gameObject,false);
	}
	
	void BlinkShieldDisplay()
	{
		playerArtifactDisplayMgrTxf.SendMessage("BlinkShield");
	}
	
	
	// Update is called once per frame
	void Update ()
	{
		if(isPlaying==true)
		{
			
			time = time + Time.deltaTime;
			if(debug)
			{
				Debug.Log(name + " Current Time:" + time);
			}
			
			if(timerLabel.gameObject.activeInHierarchy)
			{
				timerLabel.text = time.ToString("F1");
			}
			
			
			
			
			//magnet
			if(transform.tag =="magnet")
			{
				
				//end magnet effect
				if(startMagneticField && (time > MY_MAGNET_TIME ))
				{
					EndMagnetField();
					time = 0f;
				}
			}
			
			//shield
			if(transform.tag =="shield")
			{
				
				// Blinking starts once 70% of the shield time has passed, for example after 8.75s
				// of 12.5s. The blinkShield flag limits this to one message per shield.
				if(!blinkShield && startShieldDisplay && time > MY_SHIELD_TIME*0.7)
				{
					blinkShield = true;
					BlinkShieldDisplay();
				}
				
				if(startShieldDisplay && (time > MY_SHIELD_TIME))
				{
					EndShieldDisplay();
					time = 0f;
				}	
			}
		}
	}
	private void ResetGame()
	{
		isPlaying = false;
		// The stop and hide messages go out even when no effect is active, so the sensor and
		// display manager receive them regardless.
		EndMagnetField();
		EndShieldDisplay();
	}
	
	void PlayGame()
	{
		isPlaying =true;
	}
	
	
	
	void EndGame()
	{
		isPlaying= false;
		
		EndMagnetField();
		EndShieldDisplay();
	}
}
