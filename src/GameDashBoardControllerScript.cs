/*
 * Shows the ammunition count passed in by the ammunition controller on one label.
 */
using UnityEngine;

public class GameDashBoardControllerScript : MonoBehaviour {

	public UILabel bulletCountLabel;

	public void UpdateBulletCounts(int count) {
		bulletCountLabel.text = "" + count;
	}
}
