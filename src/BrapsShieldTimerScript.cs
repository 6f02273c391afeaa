/*
 * Times the shield power-up, which can only end on a straight stretch of road. StartShieldDisplay
 * computes the upgraded lifetime and shows the shield. While playing on a "shield"-tagged object,
 * Update counts up, shows "elapsed/total", and starts blinking at 70%. It ends the shield once
 * time is past the lifetime and a NotifyStraightRoadStarts has been forwarded by the manager.
 */
using UnityEngine;

public class BrapsShieldTimerScript : MonoBehaviour {
	
	public bool debug;
	public float SHIELD_LIFE_TIME = 10.0f;
	
	public float MY_SHIELD_TIME;
	public float time;
	
    public UILabel timerLabel;
	public Transform playerArtifactDisplayMgrTxf;
	public bool blinkShield;
	private bool isPlaying;
	private bool startShieldDisplay;
	private bool isStraightRoad;
	private Vector3 initScale = new Vector3(1f,1f,1f); 
	// Use this for initialization
	void Start () 
	{
		
		if(debug == false)
		{
			debug = DalroraDebugTraceMgrScript.COIN_COLLECTOR;
		}
		initScale = transform.localScale;
		MY_SHIELD_TIME = SHIELD_LIFE_TIME;
		NGUITools.SetActive(timerLabel.gameObject,false);
		isStraightRoad = false;
	}
	
	void EndArtifact()
	{
		EndShieldDisplay();
	}
	
	void StartShieldDisplay()
	{
		time = 0f;
		startShieldDisplay = true;	
		MY_SHIELD_TIME = SHIELD_LIFE_TIME;
		
		int dalroraGameUpgradeFactor = DalroraGameSettingScript.GetShieldTimeFactor();
		if(dalroraGameUpgradeFactor>-1)
		{
			// A 10s base gives 12.5s at factor 0 and 15s at factor 1.
			MY_SHIELD_TIME = SHIELD_LIFE_TIME  + (dalroraGameUpgradeFactor + 1)*SHIELD_LIFE_TIME/4;
		}
		
		if(debug)
		{
			Debug.Log(name + " SHIELD_TIME:" + MY_SHIELD_TIME);
		}
		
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
	
	void DisplayTime(float time)
	{
		timerLabel.text = time.ToString("F0") + "/" + MY_SHIELD_TIME.ToString("F0");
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
				DisplayTime(time);
			}
			
			
			//shield
			if(transform.tag =="shield")
			{
				
				if(!blinkShield && startShieldDisplay && time > MY_SHIELD_TIME*0.7)
				{
					blinkShield = true;
					BlinkShieldDisplay();
				}
				
				
				if(debug)
				{
					Debug.Log(name + " Ending Shield Display Straight Road:" + isStraightRoad);
				}
				
				// If the lifetime runs out while off a straight road, the shield stays on and
				// keeps counting. It ends on the first frame after a straight road begins, so the
				// label can show elapsed above total, for example "17/15".
				if(isStraightRoad && startShieldDisplay && (time > MY_SHIELD_TIME))
				{
					if(debug)
					{
						Debug.Log(name + " Ending Shield Display On Straight Road ....");
					}
					
					EndShieldDisplay();
					time = 0f;
					isStraightRoad = false;
				}	
			}
		}
	}
	
	public void NotifyStraightRoadStarts()
	{
		isStraightRoad = true;
	}
	
	public void NotifyStraightRoadEnds()
	{
		isStraightRoad = false;
	}
	
	/// <summary>
	/// The straight-road flag is cleared on reset, play and end, so a leftover notice from an
	/// earlier run cannot end the next shield early.
	/// </summary>
	private void ResetGame()
	{
		isPlaying = false;
		isStraightRoad = false;
		EndShieldDisplay();
	}
	
	void PlayGame()
	{
		isPlaying =true;
		isStraightRoad = false;
	}
	
	void EndGame()
	{
		isPlaying= false;
		isStraightRoad = false;
		EndShieldDisplay();
	}
}
