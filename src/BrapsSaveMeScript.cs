/*
 * Hides the background whenever the object is enabled or disabled, and shows it again two seconds
 * after each enable.
 */
using UnityEngine;

public class BrapsSaveMeScript : MonoBehaviour 
{

	public UISprite background; 
	void OnEnable()
	{
		NGUITools.SetActive(background.gameObject,false);
		Invoke("EnableBackground",2f);
	}
	
	void OnDisable()
	{
		NGUITools.SetActive(background.gameObject,false);
	}

	// Use this for initialization
	void Start () 
	{
	
	}

	void EnableBackground()
	{
         NGUITools.SetActive(background.gameObject, true);
	}
}
