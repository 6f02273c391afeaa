/*
 * Shows a blinking guide until TIME_OUT_DUR seconds pass or the screen is touched. It then stops
 * the blink through the GUIBlinkScript on the same object and tells the game controller to
 * ResumeGame and StartTimer. Re-enabling the object restarts the countdown.
 */
using UnityEngine;

public class GuideGUIMoveScript : MonoBehaviour {

	private float timer;

	public Transform gameControllerTxf;
	public GameControllerCScript gameControllerScript;

	[SerializeField]
	public float TIME_OUT_DUR = 3.0f;

	private bool isWindowHiden;
	private bool gameStarted;

	// Use this for initialization
	void Start () {
		isWindowHiden = false;
	}
	
	// Update is called once per frame
	void Update () {

		if(!isWindowHiden) {

			if( gameControllerScript.GetGameLevel() != "level-1") { // -1 강제.. 이동..
				// Outside level-1 the timeout becomes zero, so the guide closes on the first
				// Update.
				TIME_OUT_DUR = 0.0f;
				
			}
			
			if(timer >= TIME_OUT_DUR) {

				GUIBlinkScript script = (GUIBlinkScript)this.transform.GetComponent( typeof(GUIBlinkScript) );
				script.StopBlink();

				isWindowHiden = true;

				// START... SET.. 
				gameControllerTxf.SendMessage("ResumeGame"); // game started.. 
				gameControllerTxf.SendMessage("StartTimer");
			}
		}

		timer += Time.deltaTime;


		if(!isWindowHiden && Input.touchCount > 0) {

			Debug.Log("Touched:.. Guide..");

			timer = TIME_OUT_DUR; // 강제 종료
		}
	}

	void OnEnable() {
		timer = 0.0f;

		isWindowHiden = false;
		Debug.Log("GuideGUIMoveScript-enabled");
	}
}
