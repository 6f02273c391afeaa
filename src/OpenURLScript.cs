/*
 * Button that opens the address in url through Application.OpenURL when clicked with the click
 * trigger; the other triggers only play the configured sound.
 */
using UnityEngine;


public class OpenURLScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}
	
	public AudioClip audioClip;	
	public Trigger trigger 		= Trigger.OnClick;
	/// <summary>
	/// This is only a default; a value serialized on the component in the Inspector takes its
	/// place.
	/// </summary>
	public string url 			= "https://www.page.example/pages/studio";
	
	public float volume 		= 1f;
	public float pitch 			= 1f;
	
	void OnHover (bool isOver){
		if (enabled){
			if ((isOver && trigger == Trigger.OnMouseOver) ||
					(!isOver && trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}
	
	void OnPress (bool isPressed){
		if (enabled){
			if ((isPressed && trigger == Trigger.OnPress) ||
					(!isPressed && trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, volume, pitch);
		}
	}

	void OnClick (){	
		if (enabled && trigger == Trigger.OnClick){
			Application.OpenURL(url);
		}
	}
	
}
