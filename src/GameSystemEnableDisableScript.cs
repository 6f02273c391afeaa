using UnityEngine;

/// <summary>
/// On the play-menu window: when the game system resets, the play menu comes back through the
/// window manager, which hides the window left open at the end of the run.
/// </summary>
public class GameSystemEnableDisableScript : MonoBehaviour {

	public void ResetGame()
	{
		GetComponent<WindowScript>().SendCommandToWindowMgr(WINDOW_MGR.BUTTON_TYPE_GENERIC_PLAY);
	}
}
