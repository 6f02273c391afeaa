/*
 * Resizes the snapshot texture and the input widget to preset sizes chosen by screen aspect ratio
 * each time the object is enabled. UpdateAspectRatio reads the screen ratio and passes it to
 * ChangeAspectRatio, which picks one of three size pairs and applies the texture size first, then
 * the input size.
 */
using UnityEngine;

public class BrapsAR_ShareSnapScript : MonoBehaviour {

	public Vector2 size_4x3;
	public Vector2 size_16x9;
	public Vector2 size_3x2;

	public Vector2 sizeInput_4x3;
	public Vector2 sizeInput_16x9;
	public Vector2 sizeInput_3x2;

	public bool debug;

	public UITexture mySnapTexture;

	public UIInput myInput;

	private Vector2 aspectRatio_4x3 = new Vector2(4f,3f);
	private Vector2 aspectRatio_16x9 = new Vector2(16f,9f);
	private Vector2 aspectRatio_3x2 = new Vector2(3f,2f);


	// Use this for initialization
	void Start () {
	
	}

	void OnEnable()
	{
		// This runs on every enable, not only the first, so the resize repeats whenever the panel
		// is shown again.
		UpdateAspectRatio();
	}

	void SetInputSize(Vector2 size)
	{
		// The float sizes are truncated by the int cast, so a width of 300.9 becomes 300.
		myInput.GetComponent<UIWidget>().width = (int) size.x;
		myInput.GetComponent<UIWidget>().height = (int) size.y;
	}

	void SetSnapSize(Vector2 size)
	{
		mySnapTexture.width = (int) size.x;
		mySnapTexture.height = (int) size.y;	
	
	}

	void UpdateAspectRatio()
	{
	
		Vector2 aspectRatio = AspectRatio.GetAspectRatio(Screen.width,Screen.height,false);
		if(debug)
		{
			Debug.Log(name +" Initial Aspect Ratio:" + aspectRatio);
		}
		ChangeAspectRatio(aspectRatio);
			

	}

	/// <summary>
	/// The checks run one after another with no else, so a later match overwrites an earlier one.
	/// If nothing matches and the camera is narrower than 1.7, the sizes stay as they were.
	/// </summary>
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
				Debug.Log(name+ " Aspect Ration is 4x3");
			}
			
			SetSnapSize(size_4x3);
			SetInputSize(sizeInput_4x3);
		}
		
		if(aspectRatio == aspectRatio_16x9)
		{
			
			if(debug)
			{
				Debug.Log(name+ " Aspect Ration is 16x9"); 
			}
			SetSnapSize(size_16x9);
			SetInputSize(sizeInput_16x9);
			
		}
		
		
		if(aspectRatio == aspectRatio_3x2)
		{
			
			if(debug)
			{
				Debug.Log(name+ " Aspect Ration is 3x2"); 
			}
			SetSnapSize(size_3x2);
			SetInputSize(sizeInput_3x2);
		}
		
		// This check comes after the exact matches and uses the camera tagged MainCamera. Any
		// aspect of 1.7 or more, such as 1920x1080 at 1.78, ends on the 16x9 sizes.
		if(Camera.main.aspect >= 1.7)
		{
			
			if(debug)
			{
				Debug.Log(name + " Aspect Ration is 16x9"); 
			}
			
			SetSnapSize(size_16x9);
			SetInputSize(sizeInput_16x9);
		}
		
	}

}
