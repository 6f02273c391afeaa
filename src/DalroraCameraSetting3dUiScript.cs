/*
 * Sets the 3D UI camera's viewport rect from the screen aspect ratio. The first Update applies it.
 * After that, every half second, Update re-reads the ratio and calls ChangeAspectRatio only when
 * it differs from myCurrentAspectRatio, so resizes and rotations are followed without work every
 * frame.
 */
using UnityEngine;

public class DalroraCameraSetting3dUiScript : MonoBehaviour {

	public Camera camera3dUi;
	public Rect rect_4x3;

	public Rect rect_16x9;

	public Rect rect_3x2;

	public bool debug;
	/// <summary>
	/// The Vector3 values convert implicitly to Vector2, dropping z. Because these are public
	/// fields, values set in the inspector may replace them.
	/// </summary>
	public Vector2 aspectRatio_4x3 = new Vector3(4, 3);
	public Vector2 aspectRatio_16x9 = new Vector3(16, 9);

	public Vector2 aspectRatio_3x2 = new Vector3(3, 2);

	public Vector2 myCurrentAspectRatio;


	private bool init;
	private float time;
	// Use this for initialization
	void Start () {
	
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
			camera3dUi.rect = rect_4x3;
		}
		
		if(aspectRatio == aspectRatio_16x9)
		{
	
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 16x9"); 
			}
			camera3dUi.rect = rect_16x9;
			
		}
		
		
		if(aspectRatio == aspectRatio_3x2)
		{
	
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 3x2"); 
			}
			camera3dUi.rect = rect_3x2;
		}


		// This is applied after the exact matches, so a main camera aspect of 1.7 or more
		// (1920x1080 gives 1.78) always ends on rect_16x9. With no match and a narrower camera,
		// the rect is left unchanged.
		if(Camera.main.aspect >= 1.7)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 16x9"); 
			}
			
			camera3dUi.rect = rect_16x9;
		}

	}



	// Update is called once per frame
	void Update () 
	{

		if(!init)
		{
			Vector2 aspectRatio = AspectRatio.GetAspectRatio(Screen.width,Screen.height,false);
			if(debug)
			{
				Debug.Log(name +" Initial Aspect Ratio:" + aspectRatio);
			}
			myCurrentAspectRatio = aspectRatio;
			ChangeAspectRatio(myCurrentAspectRatio);
			init = true;
		}
		else
		{	
			//look every 0.5 seconds
			time = time + Time.deltaTime;
			if(time > 0.5f)
			{
				time = 0f;
				Vector2 aspectRatio = AspectRatio.GetAspectRatio(Screen.width,Screen.height,false);
				if(aspectRatio != myCurrentAspectRatio)
				{
					myCurrentAspectRatio = aspectRatio;
					ChangeAspectRatio(myCurrentAspectRatio);
				}
			}
		}

	}
}
