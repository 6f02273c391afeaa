/*
 * Draws a health bar with immediate-mode GUI on every OnGUI pass unless ShowHealthBar has hidden
 * it.
 */
using UnityEngine;

public class SimpleHealthBarScript : MonoBehaviour {
	
	private Texture2D 		healthTexture;
	private Texture2D 		healthBorder;
	
	private int 			health 			= 100;	
	private bool 			hideHealthBar	= false;
	
	
	private int 			barHeight 		= 65;
	private int				yPoint			= 60;
				
	private	int				xPoint			= 10;
		
				
	void OnGUI() {
		if(!hideHealthBar) {
			GUI.DrawTexture(new Rect(xPoint, yPoint, 314, 36), healthBorder);
	
			// The fill width is health times 3, and the group clips the texture to it. So 100
			// health shows 300 pixels of a 290-wide texture, all of it, while 50 health shows 150.
			int healthTemp = health * 3;
			GUI.BeginGroup (new Rect (xPoint + 8, yPoint + 10, healthTemp, 15));
			
			GUI.DrawTexture(new Rect(0, 0, 290, 15), healthTexture);
			
			GUI.EndGroup();
		}
	}
	
	//Show Heath Bar
	void ShowHealthBar(bool enable) {
		hideHealthBar	= !enable;
	}
}
