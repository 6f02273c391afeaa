/*
 * Draws an on-screen reticle where a forward ray from this object first hits something, with a
 * texture chosen by the current ammunition. LateUpdate reads the ammunition ID from the linked
 * AmmunitionControllerScript, picks the matching texture from crossHairArr, and raycasts along
 * transform.forward to set aimPoint and hitDistance. OnGUI then projects aimPoint through myCamera
 * to screen space and draws the texture there. Drawing needs enableReticles to be true and
 * enableReticle to have been called, since drawReticle starts false.
 */
using UnityEngine;

public class ArrowReticleScript : MonoBehaviour {

    float MAX_RAYCAST_LENGTH = 100.0f;   //Not sure how high I can go before this won't register hit
    RaycastHit hit;
	int screenHeight;
	int screenWidth;
	float reticleWidth = 64;  //GUI width
	float reticleHeight = 64;  // GUI height
	float minReticleLength = 8;

	Vector3 dir;
	Vector3 aimPoint;
	public bool visible = true;

	public enum CrossHairType { BULLET, HP_BULLET, GRENEDE}
    public Texture2D[] crossHairArr;
    public AmmunitionControllerScript ammunitionControllerScript;
    Texture2D crossHairEnemyMark;
    Texture2D crossHairNonEnemyMark;

	string reticleName = "RETICLE";
	public bool enableReticles = true;  //global activation of reticles

	Rect texPosition;  //used to position reticle object on screen
	Vector3 pos;

	/// <summary>
	/// The raycast can hit every layer except 8, 13 and 15; for example, bit 8 is 256, and the
	/// complement clears just those three bits.
	/// </summary>
	int layermask = ~( (1 << 8) | (1 << 13) | (1 << 15) );

	private bool drawReticle;
	private Vector3 reticlePos;
	private bool IfRayCastHit;
    private bool isReticleInRange;
    private Texture2D currentMark;
	
	public string GetName() { return reticleName; }
	float native_width = 1920.0f;
	float native_height = 1080.0f;

	public void disableReticle() { drawReticle = false;}
	public void enableReticle() { drawReticle = true;}

    public Camera myCamera;
    Rect rectangle;
    float hitDistance;

    // Use this for initialization
	void Start () 
	{
		screenHeight = Screen.height;
		screenWidth = Screen.width;
		rectangle = new Rect(screenWidth / 2 - reticleWidth / 2, screenHeight / 2 - reticleHeight / 2, reticleWidth, reticleHeight);
		hitDistance = MAX_RAYCAST_LENGTH;
        this.renderer.enabled = false;
        // crossHairArr needs at least one entry here, and LateUpdate indexes it up to 2.
        currentMark = crossHairArr[0];
        
	}
	
    void Update()
    {
    }

    void LateUpdate()
    {
        // An ammunition ID other than the three checked leaves crossHairEnemyMark at the texture
        // picked last time.
        int ammunitionID = ammunitionControllerScript.GetCurrentAmmunitionID();
        if (ammunitionID == AmmunitionControllerScript.BULLETS_ID)
        { crossHairEnemyMark = crossHairArr[0]; }
        if (ammunitionID == AmmunitionControllerScript.HP_BULLETS_ID)
        { crossHairEnemyMark = crossHairArr[1]; }
        if (ammunitionID == AmmunitionControllerScript.GRENEDE_ID)
        { crossHairEnemyMark = crossHairArr[2]; }

        Vector3 direction = transform.forward;
        // The default aim point is the far end of the ray, so a miss still places the reticle
        // MAX_RAYCAST_LENGTH units ahead.
        aimPoint = transform.position + direction * MAX_RAYCAST_LENGTH;

        Debug.DrawRay(transform.position, direction * MAX_RAYCAST_LENGTH, Color.yellow);

        if (Physics.Raycast(transform.position, direction, out hit, MAX_RAYCAST_LENGTH, layermask))
        {
            Debug.DrawRay(transform.position, direction * MAX_RAYCAST_LENGTH, Color.blue);
            aimPoint = hit.point;
            IfRayCastHit = true;
            currentMark  = crossHairEnemyMark;
            hitDistance = hit.distance;
        }
        else
        {
            IfRayCastHit = false;
            currentMark = crossHairEnemyMark;
            hitDistance = MAX_RAYCAST_LENGTH;
        }
    }

	void OnGUI() 
	{ 
		if(!enableReticles)
			return;
		
        float scale = Screen.height / 320.0f;

		if(drawReticle)
		{

			pos = myCamera.WorldToScreenPoint(aimPoint);
            // WorldToScreenPoint counts y from the bottom of the screen while GUI counts from the
            // top, so y is flipped.
            pos.y = Screen.height - pos.y;
            float reticleSize = 64.0f;
            // The size grows with screen height: at 1080 pixels the scale is 3.375, giving 64 +
            // 162 = 226 pixels, centred on pos by the half-size offsets below.
            reticleSize += 48.0f * scale;
            
            texPosition = new Rect(pos.x - (reticleSize/2), pos.y - (reticleSize/2), reticleSize, reticleSize);
 			GUI.DrawTexture(texPosition , currentMark);
		}
   }
}
