using UnityEngine;

public class GenericPlayerEnemyShootPointScript : MonoBehaviour {

	public Transform[] enemyShootPointArr;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	
	
	
	
	public Transform GetShootPoint()
	{
		// Random.Range with int bounds excludes the upper bound, so every index is valid; an empty
		// array throws.
		return enemyShootPointArr[Random.Range(0,enemyShootPointArr.Length)];
	}
}
