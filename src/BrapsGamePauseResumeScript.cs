/*
 * Drives the pause and resume buttons and the global time scale for one game session. Each public
 * entry point sets which of the two buttons is visible and updates isPlaying or the shared pause
 * flag held by DalroraGameSettingScript. ResetGame, EndGame, PauseGame and ResumeGame then pass
 * the change on through NotifyPause or NotifyResume. Those helpers set Time.timeScale to 0 or 1
 * and send PauseGame or ResumeGame to every transform in clientsArr, so listeners such as the
 * engine script can stop their own per-frame logic.
 */
using UnityEngine;

public class BrapsGamePauseResumeScript : MonoBehaviour
{
    public Transform pauseButtonTxf;
    public Transform resumeButtonTxf;
    public bool isPlaying = false;
    public Transform[] clientsArr;

    //************************************************
    void NotifyPause()
    {
        // A time scale of 0 stops FixedUpdate calls and makes scaled Time.deltaTime zero, but
        // Update still runs, which is why clients are also messaged.
        Time.timeScale = 0;
        for (int i = 0; i < clientsArr.Length; i++)
        {
            // DontRequireReceiver lets clientsArr hold objects with no PauseGame method without
            // Unity logging an error.
            clientsArr[i].SendMessage("PauseGame",SendMessageOptions.DontRequireReceiver);
        }
    }
    void NotifyResume()
    {
        Time.timeScale = 1;
        for (int i = 0; i < clientsArr.Length; i++)
        {
            clientsArr[i].SendMessage("ResumeGame",SendMessageOptions.DontRequireReceiver);
        }
    }
    void Start()
    {

        pauseButtonTxf.gameObject.SetActive(false);
        resumeButtonTxf.gameObject.SetActive(false);
        DalroraGameSettingScript.ResetGamePause();
        isPlaying = false;
    }
    void OnEnable()
    {
        pauseButtonTxf.gameObject.SetActive(false);
        resumeButtonTxf.gameObject.SetActive(false);
    }
    //================================================
    public void ResetGame()
    {
        pauseButtonTxf.gameObject.SetActive(false);
        resumeButtonTxf.gameObject.SetActive(false);
        DalroraGameSettingScript.ResetGamePause();
        isPlaying = false;
        // Resuming here puts timeScale back to 1 when a reset happens while the game is paused.
        NotifyResume();
    }
    //================================================
    public void PlayGame()
    {
        pauseButtonTxf.gameObject.SetActive(true);
        resumeButtonTxf.gameObject.SetActive(false);
        isPlaying = true;
    }

    //================================================
    public void EndGame()
    {
        pauseButtonTxf.gameObject.SetActive(false);
        resumeButtonTxf.gameObject.SetActive(false);
        isPlaying = false;
        NotifyResume();
    }
    //================================================
    public void PauseGame()
    {
        pauseButtonTxf.gameObject.SetActive(false);
        resumeButtonTxf.gameObject.SetActive(true);
        DalroraGameSettingScript.SetGamePause();
        NotifyPause();
    }
    //================================================
    public void ResumeGame()
    {
        pauseButtonTxf.gameObject.SetActive(true);
        resumeButtonTxf.gameObject.SetActive(false);
        DalroraGameSettingScript.ResetGamePause();
        NotifyResume();
    }
}
