/*
 * Button for a player with no lives left: a click with the click trigger ends the run by sending
 * LoadLevel_GameOver to the assigned level manager, with no tag check. Hover and press only play
 * the sound.
 */
using UnityEngine;

public class SaveMeNoLifeCountScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public Transform loadLevelMgrTxf;
	public AudioClip audioClip;
	
	public Trigger trigger = Trigger.OnClick;
	public float volume = 1f;
	public float pitch = 1f;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnHover (bool isOver){
		if (enabled){
			if ((isOver && trigger == Trigger.OnMouseOver) ||
					(!isOver && trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress(bool isPressed){
		if (enabled){
			if ((isPressed && trigger == Trigger.OnPress) ||
					(!isPressed && trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}



	
	void OnClick(){
	
		if (enabled && trigger == Trigger.OnClick) {
			// loadLevelMgrTxf must be assigned in the Inspector; RequireReceiver logs an error if
			// no component there handles the message.
			loadLevelMgrTxf.SendMessage("LoadLevel_GameOver", SendMessageOptions.RequireReceiver);
		}
	}
}
