using UnityEngine;

public class WolfOriginControllerScript : MonoBehaviour
{
	
	public Transform[] WolfOriginTxfArr;
	
	public Transform GetOriginPoint()
	{
		int randomIndex = 0;
		// The - 1 is to avoid a false left edge occurance, we have only prepared right side edge
		randomIndex = Random.Range(0, WolfOriginTxfArr.Length - 1);
		
		return WolfOriginTxfArr[randomIndex];
	}
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
