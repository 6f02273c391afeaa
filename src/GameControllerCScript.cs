/*
 * Holds the shooter scene's shared state, which other scripts reach through the game_controller
 * tag. It hands out the player, the vision and waypoint transforms, the level name and the vision
 * distance, and it tracks whether the player is alive and whether the game is over. AddScore sends
 * each score to the score board, a score point and a HUD text. PlayerDead freezes time and opens
 * the save-me popup. After that, PlayerAliveOnceAgain restores the player, while ResumeGame or
 * LoadLevel_GameOver set the time scale back to 1.
 */
using UnityEngine;

/// <summary>
/// The shooter's game controller (tag game_controller): the player, the level, the score, the
/// player's death and revive, and game over.
/// </summary>
public class GameControllerCScript : MonoBehaviour {

	public Transform playerTxf;
	public Transform playerVisionTxf;
	public Transform wayPointControllerTxf;
	public Transform windowMgrGameTxf;
	public Transform scoreBoardTxf;
	public Transform scorePointControllerTxf;
	public Transform hudTextControllerTxf;

	public string gameLevel					= "level-1";
	public float visionDistance				= 30.0f;
	/// <summary>
	/// This is the build index of the scene that Application.LoadLevel opens at game over.
	/// </summary>
	public int GAME_OVER_LEVEL				= 1;

	private bool isGameOver;
	private bool isPlayerAlive				= true;
	/// <summary>
	/// This count is only written to the log.
	/// </summary>
	private int enemiesKilled;

	public string GetGameLevel() {
		return gameLevel;
	}

	public Transform GetPlayerTransform() {
		return playerTxf;
	}

	public GenericShooterPlayerScript GetPlayerScript() {
		// The component is looked up on every call; if the player object lacks it, the result is
		// null.
		return (GenericShooterPlayerScript)playerTxf.GetComponent(typeof(GenericShooterPlayerScript));
	}

	public Transform GetPlayerVisionTxf() {
		return playerVisionTxf;
	}

	public float GetVisionDistance() {
		return visionDistance;
	}

	public Transform GetWayPointControllerTxf() {
		return wayPointControllerTxf;
	}

	public bool IsPlayerAlive() {
		return isPlayerAlive;
	}

	public bool GameOver() {
		return isGameOver;
	}

	public void setGameOver(bool gameOver, string reason) {
		Debug.Log("[GAME] Game Over:" + gameOver + " " + reason);
		isGameOver = gameOver;
	}

	// The score goes to the score board, a score point moves to where it was made and a HUD text shows it
	public void AddScore(int points, Vector3 pos) {
		// The message is sent with default options, so Unity logs an error if nothing on the score
		// board receives AddScore.
		scoreBoardTxf.SendMessage("AddScore", points);

		ScorePointControllerScript scorePointScript = (ScorePointControllerScript)scorePointControllerTxf.GetComponent(typeof(ScorePointControllerScript));
		Transform scorePointTxf = scorePointScript.GetScorePointTxf();
		// A score point object from the pool is moved to where the score was made and then shown.
		scorePointTxf.position = pos;
		NGUITools.SetActive(scorePointTxf.gameObject, true);

		HUDTextControllerScript hudTextScript = (HUDTextControllerScript)hudTextControllerTxf.GetComponent(typeof(HUDTextControllerScript));
		Transform hudTextTxf = hudTextScript.GetHudText();
		UILabel label = (UILabel)hudTextTxf.GetComponent(typeof(UILabel));
		label.text = "+" + points;
		NGUITools.SetActive(hudTextTxf.gameObject, true);
	}

	public void EnemyDead(string enemyName) {
		enemiesKilled++;
		Debug.Log("[GAME] Enemy Dead:" + enemyName + " Killed:" + enemiesKilled);
	}

	// No health left (GenericPlayerHealthControllerScript): pause and offer save-me
	public void PlayerDead() {
		isPlayerAlive = false;
		// A time scale of 0 stops anything driven by scaled time until the popup's choice resets
		// it.
		Time.timeScale = 0.0f;
		windowMgrGameTxf.SendMessage("ShowWindow", WindowManagerGame.POPUP_ID_SAVE_ME);
	}

	/// <summary>
	/// This does not touch the time scale, so ResumeGame is still needed to unfreeze the game.
	/// </summary>
	void PlayerAliveOnceAgain() {
		GetPlayerScript().RestoreHealth();
		isPlayerAlive = true;
	}

	void LoadLevel_GameOver() {
		setGameOver(true, "LoadLevel_GameOver");
		// Time.timeScale carries over between scenes, so it is reset before the load.
		Time.timeScale = 1.0f;
		Application.LoadLevel(GAME_OVER_LEVEL);
	}

	void ResumeGame() {
		Time.timeScale = 1.0f;
	}

	void StartTimer() {
		Debug.Log("[GAME] Timer started at:" + Time.time);
	}
}
