/*
 * Times the magnet power-up. StartMagnetField starts the sensor, computes the upgraded lifetime,
 * and shows the magnet and its timer label. While playing on a "magnet"-tagged object, Update
 * counts up and calls EndMagnetField once the lifetime is exceeded; that stops the sensor and
 * hides the display.
 */
using UnityEngine;

public class BrapsMagnetTimerScript : MonoBehaviour {
	
	public bool debug;
	public float MAGNET_LIFE_TIME = 5.0f;
	
	public float MY_MAGNET_TIME;
	public float time;
	
    public UILabel timerLabel;
	public Transform playerArtifactDisplayMgrTxf;
	public Transform magnetSensorTxf;
	private bool isPlaying;
	private bool startMagneticField;

	
	// Use this for initialization
	void Start () 
	{
		
		if(debug == false)
		{
			debug = DalroraDebugTraceMgrScript.COIN_COLLECTOR;
		}
		MY_MAGNET_TIME = MAGNET_LIFE_TIME;
		NGUITools.SetActive(timerLabel.gameObject,false);
	}

	/// <summary>
	/// Reached from the artifact manager's last-steps broadcast, this ends the magnet whatever time
	/// it has left.
	/// </summary>
	void EndArtifact()
	{
		EndMagnetField();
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
		
		//bump up duration time
		MY_MAGNET_TIME = MAGNET_LIFE_TIME;
		int dalroraUpgradeFactor = DalroraGameSettingScript.GetMagnetTimeFactor();
		
		if(dalroraUpgradeFactor>-1)
		{
			// With a 5s base, factor 0 gives 5 + 1*5/4 = 6.25s, and factor -1 keeps 5s.
			MY_MAGNET_TIME = MY_MAGNET_TIME  + (dalroraUpgradeFactor + 1)*MY_MAGNET_TIME/4;
		}
		
		//display magnet
		playerArtifactDisplayMgrTxf.SendMessage("ShowMagnet");
		
		
		time = 0f;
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
	
	void DisplayTime(float time)
	{
		// Shows elapsed over total as whole numbers, so 3.2s of 6.25s reads "3/6".
		timerLabel.text = time.ToString("F0") + "/" + MY_MAGNET_TIME.ToString("F0");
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
			
			// The label only updates while its object is active. Start disables that object and
			// StartMagnetField enables it.
			if(timerLabel.gameObject.activeInHierarchy)
			{
				DisplayTime(time);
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
		}
	}
	private void ResetGame()
	{
		isPlaying = false;
		EndMagnetField();
	}
	
	void PlayGame()
	{
		isPlaying =true;
	}
	
	void EndGame()
	{
		isPlaying= false;
		EndMagnetField();
	}
}
