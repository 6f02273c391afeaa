/*
 * Shows or hides the magnet and shield visuals on the player in response to timer messages.
 * Showing the shield also disables player collisions through playerRootTxf, and hiding it
 * re-enables them.
 */
using UnityEngine;

public class BrapsPlayerArtifactDisplayMgrScript : MonoBehaviour {

	public Transform playerRootTxf;
	public Transform magnetTxf;
	public Transform shieldTxf;
	private float time;
	private bool blinkShield;
	// Use this for initialization
	void Start () 
	{
		//disable
		magnetTxf.gameObject.SetActive(false);
		shieldTxf.gameObject.SetActive(false);
	}
	
	// Update is called once per frame
	void Update () 
	{
		time = time + Time.deltaTime;
		// time accumulates every frame even when the shield is not blinking, so the first toggle
		// can come on the first frame after BlinkShield. After that the shield flips about every
		// 0.15s until HideShield clears the flag.
		if(blinkShield && time > 0.15f)
		{
			time = 0f;
			if(shieldTxf.gameObject.activeInHierarchy)
			{
				shieldTxf.gameObject.SetActive(false);
			}
			else
			{
				shieldTxf.gameObject.SetActive(true);
			}
		}
	}
	
	
	public void ShowMagnet()
	{
		magnetTxf.gameObject.SetActive(true);
	}
	
	public void HideMagnet()
	{
		magnetTxf.gameObject.SetActive(false);
	}
	
	public void ShowShield()
	{
		shieldTxf.gameObject.SetActive(true);
		playerRootTxf.SendMessage("DisablePlayerCollisions");
	}
	
	public void HideShield()
	{
		shieldTxf.gameObject.SetActive(false);
		blinkShield = false;
		playerRootTxf.SendMessage("ArtifactShieldTimeoutEnablePlayerCollisions");
	}
	
	public void BlinkShield()
	{
		blinkShield = true;
	}
}
