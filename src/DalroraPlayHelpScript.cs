/*
 * Shows a help overlay that drifts upward at 60 local units per second, until it has been shown
 * once for ten full seconds, which is stored in PlayerPrefs.
 */
using UnityEngine;

public class DalroraPlayHelpScript : MonoBehaviour {
string helpPrefKey = "BRAPS_HELP4";
	// Use this for initialization
	void Start () {
	
	}
	
	void DisableHelp() {
	 SetHelp();
	 gameObject.SetActive(false);
	}
	
	void SetHelp() {
	  PlayerPrefs.SetInt(helpPrefKey,1);
      PlayerPrefs.Save();
	}
	
	int GetHelp() {
	  return PlayerPrefs.GetInt(helpPrefKey, 0);
	}
	
	// Update is called once per frame
	void Update () {
	    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y + Time.deltaTime * 60f, transform.localPosition.z);
	}
	
	void OnEnable() {
	   Debug.Log(name + " Enabling.. help: GetHelp()" + GetHelp());
	   // Once DisableHelp has saved 1 under the key, every later enable hides the overlay at once.
	   if(GetHelp() ==1) {
          gameObject.SetActive(false);
		} else {
	      Invoke("DisableHelp", 10);
		}
	}

}
