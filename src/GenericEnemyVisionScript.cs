/*
 * Decides, on a timer, whether this enemy can see the player, tells its AI controller, and can
 * call a nearby enemy to join an attack. Start fetches the AI script from controllerAiTransform.
 * Each Update asks that script for the game controller and reloads the vision distance from it.
 * Every two seconds it runs IsPlayerInView, which applies a distance test, a forward-cone test and
 * a raycast whose first hit must carry a player tag, and sends the result as a PlayerVisible
 * message. When findEnemy is set, CheckEnemyInVision looks in a sphere for another root tagged
 * Enemy, and if the AI reports it is attacking, JoinMeForAttack is broadcast to that root.
 * GetTargetInVision is a separate sphere-and-cone search for a tagged player, confirmed by a
 * raycast from a raised eye point.
 */
using UnityEngine;

public class GenericEnemyVisionScript : MonoBehaviour {

	/// <summary>
	/// Interval in seconds between vision checks; visionTime adds up frame time until it reaches
	/// this value.
	/// </summary>
	private const float MAX_VISION_MONITOR_TIME = 2.0f;	
	
	public Transform  controllerAiTransform;
	public	bool findEnemy =true; //set this to false in the enemy prefab if you dont need to kill other enemies. ..default set to true

	private float  visionTime;
	private Transform gameControllerTxf;
	private Transform playerVisionTxf;
	public Transform enemyVisionPointTxf;
	

	
	/// <summary>
	/// Lowest dot product allowed between the root's forward and the direction to the player; 0.3
	/// admits directions within about 72.5 degrees of forward.
	/// </summary>
	public float WOLF_VISION_ANGLE =0.3f;
	/// <summary>
	/// Overwritten every frame with the game controller's value, so the inspector value only
	/// matters before the first Update.
	/// </summary>
	public float ENEMY_VISION_DISTANCE =30.0f;
	
	private string  ENEMY_VISION_SERACH_TAG_01 = "player_main";
	private string  ENEMY_VISION_SERACH_TAG_02 = "player_second";	
	private string  ENEMY_VISION_PLAYER_TAG    = "player_vision";
	private string  ENEMY_VISION_ENENY_TAG = "Enemy";
		
	public bool enableDebug= false;
	
	private GameControllerCScript  gameControllerScript;
	private bool targetFoundByVision =false;

	
	private GenericEnemyControllerAiScript genericEnemyControllerAiScript; 
	void  Start ()
	{
		// controllerAiTransform must carry GenericEnemyControllerAiScript, because Update uses
		// this reference every frame.
		genericEnemyControllerAiScript =(GenericEnemyControllerAiScript) controllerAiTransform.GetComponent(typeof(GenericEnemyControllerAiScript) );
    }
	
	// Update is called once per frame
	void  Update ()
	{
		Transform  enemyTxf;
		bool  enemyOverlapFinding =false;
		
 
        gameControllerTxf = genericEnemyControllerAiScript.GetGameControllerTxf();
        gameControllerScript =(GameControllerCScript) gameControllerTxf.GetComponent(typeof(GameControllerCScript) );		

		// Read every frame, so a change in the game controller's vision distance takes effect on
		// the next check.
		ENEMY_VISION_DISTANCE = gameControllerScript.GetVisionDistance();
		
		if(enableDebug)	Debug.Log("Enemy Vision Distance:"+ENEMY_VISION_DISTANCE);
		
		//Do not check for player in vision constantly..just check at intervals to reduce overhead
		visionTime +=Time.deltaTime;
		// At 60 fps deltaTime is about 0.0167, so the check runs roughly every 120 frames; the
		// timer is set back to zero rather than reduced by 2, so any overshoot is dropped.
		if(visionTime >= MAX_VISION_MONITOR_TIME)
		{
			playerVisionTxf = gameControllerScript.GetPlayerVisionTxf();
			
			targetFoundByVision = IsPlayerInView();
			// Sent after every check, whether the player was seen or not, so the AI receives a
			// fresh value each interval.
			controllerAiTransform.SendMessage("PlayerVisible", targetFoundByVision);	
		

           visionTime =0.0f;		
		
		  if(findEnemy == true)
		  {		
		     //look or enemies where other player is or other computer controlled enemies in vicinity
             enemyOverlapFinding = CheckEnemyInVision(25,out enemyTxf);
            
             if(enemyOverlapFinding ==true)
             {
	            Debug.Log("VISION: Enemy Partner found in range of 25:"+enemyTxf.tag);
			    // A partner is only called while this enemy is attacking; finding one otherwise
			    // only logs it.
			    if(genericEnemyControllerAiScript.Attacking() == true)
			    {
			        // Broadcast from the partner's root to reach its AI; DontRequireReceiver keeps
			        // roots without a JoinMeForAttack handler silent.
			        enemyTxf.root.transform.BroadcastMessage("JoinMeForAttack",SendMessageOptions.DontRequireReceiver);
				   
			    }
             }
           }		
		}
		
	}
	
	void  FixedUpdate ()
	{
	}	
	

		bool  IsPlayerInView()
		{
			if(enableDebug)   Debug.Log("Enemy: IsPlayerInView: Vision Dist:"+ENEMY_VISION_DISTANCE);
		
	        Vector3 vecMyPos = enemyVisionPointTxf.position;
	        // The 1.25 scale only lengthens the drawn debug ray; Physics.Raycast without a
	        // distance argument casts without limit along the direction.
	        Vector3 visionRay = (playerVisionTxf.position - vecMyPos)* 1.25f;
		    
		    Debug.DrawRay(vecMyPos, visionRay, Color.white );
		   	//check if within vision distace
			if(Vector3.Distance(vecMyPos,playerVisionTxf.position) >  ENEMY_VISION_DISTANCE)
			{
				// Beyond ENEMY_VISION_DISTANCE (30 by default) the player is out of sight whatever
				// the angle.
				return  false;
			}
		
		        // Forward comes from the root transform, so the cone follows the body's facing,
		        // while distances are measured from the vision point.
		        Vector3 forward = transform.root.TransformDirection(Vector3.forward);
		        Vector3 other = Vector3.Normalize(playerVisionTxf.position - vecMyPos);

			//check if within vision cone
				if(Vector3.Dot(forward, other) < WOLF_VISION_ANGLE)
				{
					// A player straight ahead gives a dot of 1 and passes; a player at 90 degrees
					// gives 0, which is below 0.3 and is rejected.
					return  false;
				}	
		
			if(enableDebug) Debug.Log("Enemy Vision Angle:"+WOLF_VISION_ANGLE);
					
		             RaycastHit  rayCastHit;
                     rayCastHit = new RaycastHit();

					// Only the first collider on the ray counts: one of the three player tags
					// means visible, and any other collider blocks the view.
					if(Physics.Raycast(vecMyPos, visionRay, out rayCastHit))
					{

					if(enableDebug)  Debug.Log("ENEMY VISION HIT:"+rayCastHit.collider.tag);
					
					if(enableDebug)  Debug.DrawRay(vecMyPos, visionRay, Color.blue ); 
                 
				       if(rayCastHit.collider.CompareTag(ENEMY_VISION_PLAYER_TAG) )
				      {
						  if(enableDebug) Debug.Log("Player in Vision");						  
						  return  true;
				      }
				      if(rayCastHit.collider.CompareTag(ENEMY_VISION_SERACH_TAG_01) )
				      {
						  if(enableDebug) Debug.Log("Player in Vision");						  
						  return  true;
				      }	
				      if(rayCastHit.collider.CompareTag(ENEMY_VISION_SERACH_TAG_02) )
				      {
						  if(enableDebug)  Debug.Log("Player in Vision");						  
						  return  true;
				      }					  
				  
				     } 
					   else {
						  if(enableDebug) Debug.Log("Raycast did not hit");
					       }
			
				
			
			//Player not found that is POTENTIAL Visible
			if(enableDebug)  Debug.Log("Player not in Vision");
			// Reached both when the ray hit something without a player tag and when it hit
			// nothing.
			return false;

		}
		
		/// <summary>
		/// Returns true for the first collider in the sphere whose root is another object tagged
		/// Enemy; enemyTxf gets that root, or stays null when none is found. The order of
		/// OverlapSphere results decides which partner is picked.
		/// </summary>
		bool  CheckEnemyInVision(int Range, out Transform enemyTxf)
		{
			Collider[] hitColliders;
		    bool adjEnemyFound = false;
		
			enemyTxf = null;
			

			hitColliders = Physics.OverlapSphere(transform.root.position, Range);
			
			foreach(Collider  thisCollider in hitColliders)
			{
		          if(enableDebug) Debug.Log("[WOLF] Vision in ..Tags:"+thisCollider.transform.tag);
				// Comparing roots skips colliders that belong to this enemy's own hierarchy.
				if(thisCollider.transform.root != transform.root && (thisCollider.transform.root.tag == ENEMY_VISION_ENENY_TAG) )
				{
				   if(enableDebug) Debug.Log("[ENEMY:] - Enemy within Overlap Sphere");
				   adjEnemyFound = true; //set flag to true
				   enemyTxf = thisCollider.transform.root;
				   
				   break;
				}
			}
			
			return adjEnemyFound;
		}
		
		

		/// <summary>
		/// Takes the first collider tagged player_main or player_second within Range whose
		/// direction from the root has a dot above 0.707 with forward, then returns it only if a
		/// raycast from the eye point first hits a collider with one of those tags; otherwise null.
		/// </summary>
		Transform  GetTargetInVision(int Range)
		{
			Collider[] hitColliders;
			Vector3 VecToEnemy;
			Transform playerTxf = null;
			
			float dotValue = 0.0f;
			
			

			hitColliders = Physics.OverlapSphere(transform.root.position, Range);
			
			foreach(Collider  thisCollider in hitColliders)
			{
				if(enableDebug)  Debug.Log("[WOLF] Vision in ..Tags:"+thisCollider.transform.tag);
				// Tests the collider's own tag, while CheckEnemyInVision tests the root's tag.
				if(thisCollider.transform.tag == ENEMY_VISION_SERACH_TAG_01 || thisCollider.transform.tag == ENEMY_VISION_SERACH_TAG_02)
				{
				   if(enableDebug) Debug.Log("[ENEMY:] - Player within Overlap Sphere");
				   
				   VecToEnemy = Vector3.Normalize(thisCollider.transform.position - transform.root.position);
				   dotValue = Vector3.Dot(VecToEnemy, transform.root.forward);
				   if(enableDebug) Debug.Log("[ENEMY] Vision: dot is:"+dotValue);
                   if(dotValue > 0.707)  //roughly 45 degrees cone (0.707) 
				   {
					   if(enableDebug)  Debug.Log("[ENEMY]: Vision: Saw Player");
					   playerTxf =  thisCollider.transform;
					   break;
				   }
				}
			}
			
			
			
			//Do a ray cast now
			Transform enemyRootTxf = transform.root;
			
			Vector3 vecMyPos = enemyRootTxf.position;
			
			//eye position
			vecMyPos += new Vector3(0,2.0f,0);
 	   	
			if(playerTxf != null)
			{
				 RaycastHit rayCastHit;
                 rayCastHit = new RaycastHit();		
				
				 // The direction is measured from the root, not the raised eye point, so the ray
				 // runs parallel to the root-to-player line, 2 units higher.
				 VecToEnemy = playerTxf.position - enemyRootTxf.position;
				 { 
				     if(Physics.Raycast(vecMyPos, VecToEnemy, out rayCastHit))
			   		     {
				           Debug.DrawRay(vecMyPos, VecToEnemy, Color.blue );  
				     
				           if(rayCastHit.collider.tag == ENEMY_VISION_SERACH_TAG_01)
				         	{
						       return playerTxf;
						     }
				           else if(rayCastHit.collider.tag == ENEMY_VISION_SERACH_TAG_02)
				       		{
						      return playerTxf;
						    }
				           else
				             {return null;}
						   
			             }
					  else
					    { Debug.DrawRay(vecMyPos, VecToEnemy, Color.blue );}
					   
			     }
				
			}
				
			// Reached when no player passed the cone test or the ray hit nothing.
			return null;
		}
	

		
		
}
