/*
 * Back button of the shop. On a click with the click trigger it reactivates the game menu window,
 * deactivates the shop window and then deactivates every window listed in windowListTxf. Hover and
 * press only play the sound.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Button Sound")]
public class ShopMenuBackButtonScript : MonoBehaviour {
	
	public enum Trigger {
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
	}

	public AudioClip audioClip;
	public Trigger trigger = Trigger.OnClick;
	
	public Transform GameMenuWindowTxf;
	public Transform ShopMenuWindowTxf;
	
	public Transform[] windowListTxf;
	
	public float volume = 1f;
	public float pitch = 1f;

		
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
			GameMenuWindowTxf.gameObject.SetActive(true);
			ShopMenuWindowTxf.gameObject.SetActive(false);						
			
			
			// Each entry must be assigned in the Inspector; with an empty array only the two
			// windows above change.
			foreach(Transform windowTxf in windowListTxf) {
				windowTxf.gameObject.SetActive(false);
			}
		}
	}
}
