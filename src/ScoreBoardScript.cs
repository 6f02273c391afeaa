using UnityEngine;

public class ScoreBoardScript : MonoBehaviour {

	//textures
	private Texture bgtexture;

	//rect params
	private int deltaX = -120;
	private int deltaY = 20; // 20

	//drawBox params
	private int xOffSet; //final x offset
	private int GUIBOX_WIDTH = 175; //175
	private int GUIBOX_HEIGHT = 50; //50

	//text on scoreboard
	private GUIStyle textStyle;
	private int score;

	// Use this for initialization
	void Start () {
		// Set only at start, so resizing keeps the old offset; an 800-pixel-wide screen gives 280.
		xOffSet = Screen.width/2 + deltaX;

		//text style
		if (textStyle == null) {
			textStyle = new GUIStyle();
		}
		textStyle.fontSize = 30;
		textStyle.normal.textColor = Color.yellow;
	}

	void AddScore(int points){
		// Negative points lower the total; nothing caps it.
		score = score + points;
	}

	void drawRectBackground(){
	}

	void OnGUI() {
	}

}
