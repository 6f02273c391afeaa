using UnityEngine;

/// <summary>
/// Stores a pair of integer indices in a Vector2; values above 2^24 lose precision as floats.
/// </summary>
public class DalroraCurrentSceneBlockInfoScript : MonoBehaviour 
{
	public Vector2 indices;
	
	// Use this for initialization
	void Start () 
	{
	
	}

	// Update is called once per frame
	void Update () 
	{
	
	}

	public void SetIndices (int i,int j)
	{
		indices.x = i;
		indices.y = j;
	}

	public Vector2 GetIndices()
	{
		return indices;
	}
}
