using UnityEngine;

public class GenericShooterAimScript : MonoBehaviour {

	
    public Vector3 mouseX;
    public Vector3 mouseY;
	
    private Quaternion startingRotation;
    private Quaternion startingRotationLeftHand;
    private Quaternion AimBoneRotation;
    
	
    private bool aiming = false;
    private float startYNormal = 0f;
    private float startY = 0f;
    private Vector2 startPosNormal;
    private float factor = 0f;
	
    private int currentFingerId;
    private bool ifTouchBegan = false;
	
    private Transform boneObjectTxf;
	
	public bool updateOffset=true;
	
	private Vector3 offset=new Vector3(0,0,0);
	private Vector3 VectY=new Vector3(1,1,1);
	private float offsetMax=18.0f;
	private float offsetMin=-28.0f;
	
	private GenericShooterPlayerScript genericShooterPlayerScript;
	
	
	private float Y_MAX=0.5f;
	private float X_MAX=0.35f;
	
	
	ArcherAimYScript archerAimYScript;
	
	// Use this for initialization
	void Start () 
	{
		genericShooterPlayerScript=(GenericShooterPlayerScript)transform.root.GetComponent(typeof(GenericShooterPlayerScript));
		archerAimYScript=(ArcherAimYScript)transform.GetComponent(typeof(ArcherAimYScript));
	}
	
	public void updateAimBoneStartingRotation()
	{
	}
	
	public void resetAimBoneRotation()
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		if(updateOffset==false)
		{
			return;
		}
		
		
#if UNITY_IOS
VerticalMoveBowAimiPhoneTouch();
#elif UNITY_ANDROID
VerticalMoveBowAimiPhoneTouch();
#elif UNITY_STANDALONE_WIN
		VerticalMoveBowAimMouse();
#endif
	}
	
	
	public float getNormalX(float currentX)
	{
		float currWidth = Screen.currentResolution.width;
		return (((currentX*1)/(1*currWidth)));
	}
	
	public float getNormalY(float currentY)
	{
		float currHeight = Screen.currentResolution.height;
		return (((currentY*1)/(1*currHeight)));
	}
	
	public void VerticalMoveBowAimMouse()
	{
		offset+=Input.GetAxis("Mouse Y") * mouseY;
		if(offset.y>offsetMax)
		{
			offset.y=offsetMax;
		}
		if(offset.y<offsetMin)
		{
			offset.y=offsetMin;
		}
	}
	
	
	public void VerticalMoveBowAimiPhoneTouch()
	{
		bool aimingTouchAvailable=false;
		if(iPhoneInput.touchCount<1)
		{
			return;
		}
		aiming=false;
		
		factor = Screen.currentResolution.height * 0.018f;

		int totalFailAim=0;
		float tNormalX=0;
		float tNormalY=0;
		iPhoneTouch currentTouch=new iPhoneTouch();
		foreach (var touch in iPhoneInput.touches ) 
		{
			
			tNormalX=getNormalX(touch.position.x);
			tNormalY=getNormalY(touch.position.y);
			
			if(tNormalX<X_MAX && tNormalY<Y_MAX)
			{
				totalFailAim++;
			}
			else
			if(tNormalX>(1-X_MAX) && tNormalY<Y_MAX)
			{
				totalFailAim++;
			}
			else
			{
				currentTouch=touch;
				aimingTouchAvailable=true;
				break;
			}
		}
		
		if(aimingTouchAvailable==false)
		{
			return;
		}
		
		if(currentTouch.phase==iPhoneTouchPhase.Began)
		{
			
			startY=currentTouch.position.y;
			currentFingerId=currentTouch.fingerId;
			ifTouchBegan=true;
			
			
		}
		
		if(currentTouch.phase==iPhoneTouchPhase.Moved)
		{
			if(currentTouch.fingerId!=currentFingerId)
			{
				return;
			}
			
			if(ifTouchBegan==false)
			{
				return;
			}
			
			aiming = true;
			
			float Angle= Mathf.Clamp(factor*(currentTouch.position.y-startY)/Screen.currentResolution.width,offsetMin,offsetMax);
			if(Angle>=offsetMin && Angle<=offsetMax)
			{
				offset +=-1*Angle*VectY;
			}
			
			startY = currentTouch.position.y;
		}
		
	}
	
	public void VerticalMoveBowAimTouch()
	{
		bool aimingTouchAvailable=false;
		if(Input.touchCount<=0)
		{
			return;
		}
		aiming=false;
		
		factor = Screen.currentResolution.height * 0.018f;

		int totalFailAim=0;
		float tNormalX=0;
		float tNormalY=0;
		int touchIndex=-1;
		for (int i=0;i<Input.touchCount;i++) 
		{
			
			tNormalX=getNormalX(Input.GetTouch(i).position.x);
			tNormalY=getNormalY(Input.GetTouch(i).position.y);
			
			if(tNormalX<X_MAX && tNormalY<Y_MAX)
			{
				totalFailAim++;
			}
			else
			if(tNormalX>(1-X_MAX) && tNormalY<Y_MAX)
			{
				totalFailAim++;
			}
			else
			{
				touchIndex=i;
				aimingTouchAvailable=true;
				break;
			}
		}
		
		if(aimingTouchAvailable==false)
		{
			return;
		}
		
		
		if(Input.GetTouch(touchIndex).phase==TouchPhase.Began)
		{
			
			startY=Input.GetTouch(touchIndex).position.y;
			currentFingerId=Input.GetTouch(touchIndex).fingerId;
			ifTouchBegan=true;
			
			
		}
		
		if(Input.GetTouch(touchIndex).phase==TouchPhase.Moved)
		{
			if(Input.GetTouch(touchIndex).fingerId!=currentFingerId)
			{
				return;
			}
			
			if(ifTouchBegan==false)
			{
				return;
			}
			
			aiming = true;
			
			float Angle= Mathf.Clamp(factor*(Input.GetTouch(touchIndex).position.y-startY)/Screen.currentResolution.width,offsetMin,offsetMax);
			if(Angle>=offsetMin && Angle<=offsetMax)
			{
				offset +=-1*Angle*VectY;
			}
			
			startY = Input.GetTouch(touchIndex).position.y;
		}
		
	}
	
	
	
	
	
	
	
	void LateUpdate()
	{
	}
}
