/*
 * Keeps the game music and bike sound volumes in PlayerPrefs and applies them to audio sources and
 * sliders. On enable, or when another object sends TriggerUpdate, UpdateSetting does one of two
 * things. It either seeds a missing stored value from the current AudioSource volume or pushes the
 * stored value onto the sources. Only then does UpdateUISliders copy the stored values into the
 * sliders, so sliders never receive the -1 missing marker. The Notify methods are slider and
 * toggle callbacks that apply a new value and save it at once.
 */
using UnityEngine;

public class BrapsGameMusicSettingScript : MonoBehaviour {

	
	public Transform gameMusicTxf;
	public UISlider gameVolumeSlider;
	
	//Bike Sound
	public Transform bikeSoundTxf;
	public Transform bikeStartupSoundTxf;
	public UISlider bikeVolumeSlider;
	
	
	public static string GameMusicID = "GAME_MUSIC_ID";
	public static string BikeSoundID = "BIKE_SOUND_ID";
	
	
	void OnEnable()
	{
		UpdateSetting();
		UpdateUISliders();
		
		
	}
	
	
	void UpdateUISliders()
	{
		gameVolumeSlider.value = BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.GameMusicID);
		
		bikeVolumeSlider.value = BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.BikeSoundID);
	}
	
	void UpdateSetting()
	{
		// GetValue returns -1 for a key never written, so a negative value means no volume has
		// been saved yet.
		if(BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.GameMusicID)<0.0f)
		{
				BrapsGameMusicSettingScript.SetValue(BrapsGameMusicSettingScript.GameMusicID, gameMusicTxf.GetComponent<AudioSource>().volume);
		}
		else
		{
			UpdateGameMusicVolume(BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.GameMusicID));
		}


		if(BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.BikeSoundID)<0.0f)
		{
				BrapsGameMusicSettingScript.SetValue(BrapsGameMusicSettingScript.BikeSoundID, bikeSoundTxf.GetComponent<AudioSource>().volume);
		}
		else
		{
				UpdateBikeSoundVolume(BrapsGameMusicSettingScript.GetValue(BrapsGameMusicSettingScript.BikeSoundID));
		}
	
	}
	
	
	public static void SetValue(string id, float vol)
	{
		PlayerPrefs.SetFloat(id, vol);
		// Save writes to disk on every call, so dragging a slider saves repeatedly.
		PlayerPrefs.Save();
      
	}
	
	
	public static float GetValue(string id)
	{
		return PlayerPrefs.GetFloat(id, -1.0f);
	}
	
	/// <summary>
	/// Returns -1 until a bike volume has been saved.
	/// </summary>
	public static float GetBikeSoundVolume()
	{
		return GetValue(BikeSoundID);
	}

	
	void UpdateGameMusicVolume(float val)
	{
		gameMusicTxf.GetComponent<AudioSource>().volume=val;
	}
	
	void UpdateBikeSoundVolume(float val)
	{
		bikeSoundTxf.GetComponent<AudioSource>().volume=val;
        	// The startup sound always follows the bike volume.
        	bikeStartupSoundTxf.GetComponent<AudioSource>().volume = val;
	}
	
	void  SaveGameMusicVolume()
	{
		SetValue(GameMusicID, gameVolumeSlider.value);
	}
	
	void  SaveBikeSoundVolume()
	{
		SetValue(BikeSoundID, bikeVolumeSlider.value);
	}
	
	
	/// <summary>
	/// Reached by SendMessage from BrapsGameSettingTriggerUpdateScript.
	/// </summary>
	void TriggerUpdate()//Called by OnEable in other object
	{
		UpdateSetting();
		UpdateUISliders();
	}
	
	
	public void NotifyCheckboxChange(bool value)
	{
		Debug.Log(transform.name + " Game Music Changed:" + value);
		
		// The toggle's current state is read from the component; the value argument is only
		// logged.
		if(transform.GetComponent<UIToggle>().value==true)
			gameMusicTxf.gameObject.SetActive(true);
		else
			gameMusicTxf.gameObject.SetActive(false);
			
		
	}
	
	public void NotifyVolumeChange()
	{
		Debug.Log(transform.name + " Game Music Volume Change.. value:" + gameVolumeSlider.value);
		gameMusicTxf.GetComponent<AudioSource>().volume=gameVolumeSlider.value;

		SaveGameMusicVolume();
	}
	
	public void NotifyBikeSoundVolumeChange()
	{
		Debug.Log(transform.name + " Bike Sound Volume Change.. value:" + bikeVolumeSlider.value);
		bikeSoundTxf.GetComponent<AudioSource>().volume=bikeVolumeSlider.value;
        	bikeStartupSoundTxf.GetComponent<AudioSource>().volume = bikeVolumeSlider.value;

		SaveBikeSoundVolume();
	}

}
