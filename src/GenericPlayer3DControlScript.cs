using UnityEngine;

public class GenericPlayer3DControlScript : MonoBehaviour {
	
	public Transform player3DModelTxf;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

	}
	
	
	/// <summary>
	/// Returns the model assigned in the inspector, or null if none was set.
	/// </summary>
	public Transform	 Get3DModelTransfrom()
	{
		return(player3DModelTxf);
	}
	
}
