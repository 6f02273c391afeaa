using UnityEngine;

public class DalroraIosEnableScript : MonoBehaviour {
void OnEnable(){
		// Turns the object off on every enable, so it never stays visible.
		this.gameObject.SetActive(false);
	}
	// Use this for initialization
	void Start () {
	
	}
}
