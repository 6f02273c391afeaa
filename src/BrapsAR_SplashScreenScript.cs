/*
 * Shows the splash texture that matches the screen aspect ratio, shortly after the object is
 * enabled. OnEnable schedules ActivateSplashScreen, which reads the screen ratio and hands it to
 * ChangeAspectRatio. ChangeAspectRatio only ever activates textures; it never deactivates one.
 */
using UnityEngine;

public class BrapsAR_SplashScreenScript : MonoBehaviour {

	public bool debug;
	public UITexture texture_4x3;
	public UITexture texture_16x9;
	private Vector2 aspectRatio_4x3 = new Vector2(4f,3f);
	private Vector2 aspectRatio_16x9 = new Vector2(16f,9f);
	private Vector2 aspectRatio_3x2 = new Vector2(3f,2f);


	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// The 0.1 second delay means the screen size is read a tenth of a second after enable
		// rather than in the same frame.
		Invoke("ActivateSplashScreen",0.1f);
	}
	
	void ActivateSplashScreen () 
	{
	
	
			Vector2 aspectRatio = AspectRatio.GetAspectRatio(Screen.width,Screen.height,false);
			if(debug)
			{
				Debug.Log(name +" Initial Aspect Ratio:" + aspectRatio);
			}
			
			ChangeAspectRatio(aspectRatio);
	}

	void ChangeAspectRatio(Vector2 aspectRatio)
	{
		
		if(debug)
		{
			Debug.Log(name +"  ChangeAspectRatio():" + aspectRatio);
		}
		
		
		if(aspectRatio == aspectRatio_4x3)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 4x3");
			}
			NGUITools.SetActive(texture_4x3.gameObject,true);
		}
		
		if(aspectRatio == aspectRatio_16x9)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 16x9"); 
			}
			NGUITools.SetActive(texture_16x9.gameObject,true);
			
		}
		
		
		if(aspectRatio == aspectRatio_3x2)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 3x2"); 
			}
			// A 3x2 screen reuses the 4x3 texture, because there is no 3x2 texture field.
			NGUITools.SetActive(texture_4x3.gameObject,true);
		}
		
		
		// This check runs after the exact matches, so any camera aspect of 1.7 or more activates
		// the 16x9 texture as well.
		if(Camera.main.aspect >= 1.7)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 16x9"); 
			}
			NGUITools.SetActive(texture_16x9.gameObject,true);
		}
		
	}

}
