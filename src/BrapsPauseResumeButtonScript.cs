/*
 * Plays an NGUI sound for a button and, on click, routes the press to the pause controller
 * according to the button's tag. Hover and press events only play the sound when the trigger
 * setting matches. OnClick also needs canPlay and a trigger of OnClick, and then sends PauseGame
 * or ResumeGame to gamePauseAndResumeControllerTxf.
 */
using UnityEngine;

public class BrapsPauseResumeButtonScript : MonoBehaviour
{
    public Transform gamePauseAndResumeControllerTxf;

    public AudioClip audioClip;
    public Trigger trigger = Trigger.OnClick;
    public float volume = 1f;
    public float pitch = 1f;

    /// <summary>
    /// False when this component is disabled or an attached UIButton is disabled; with no UIButton
    /// on the object it is true.
    /// </summary>
    private bool canPlay
    {
        get
        {
            if (!enabled) return false;
            UIButton btn = GetComponent<UIButton>();
            return (btn == null || btn.isEnabled);
        }
    }

	void OnHover (bool isOver) {if (enabled) { if ((isOver && trigger == Trigger.OnMouseOver)|| (!isOver && trigger == Trigger.OnMouseOut)) NGUITools.PlaySound(audioClip, volume, pitch); } }
	void OnPress (bool isPressed) { if (enabled) { if ((isPressed && trigger == Trigger.OnPress)|| (!isPressed && trigger == Trigger.OnRelease)) NGUITools.PlaySound(audioClip, volume, pitch); } }
	void OnEnable()
    {
        
    }
    void OnClick()
    {
        if (canPlay && trigger == Trigger.OnClick)
        {
            NGUITools.PlaySound(audioClip, volume, pitch);
            if (gameObject.transform.tag == "button_game_pause")
            {
                // Without SendMessageOptions, Unity logs an error if the controller has no
                // receiver for this message.
                gamePauseAndResumeControllerTxf.SendMessage("PauseGame");
            }
            if (gameObject.transform.tag == "button_game_resume")
            {
                gamePauseAndResumeControllerTxf.SendMessage("ResumeGame");

            }
        }
    }
    public enum Trigger
    {
        OnClick,
        OnMouseOver,
        OnMouseOut,
        OnPress,
        OnRelease,
    }
}
