/*
 * Keeps a cry sound clip and a male flag; Cry only logs the object's name.
 */
using UnityEngine;

public class BrapsPlayerInfoScript : MonoBehaviour 
{
	public AudioClip crySound;
	public bool isMale = true;

	void Cry()
	{
		Debug.Log (name + " Cry()");
	}
}
