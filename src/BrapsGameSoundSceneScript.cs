using UnityEngine;

/// <summary>
/// Plays the music of the scene the player rides in; sceneMusicArr is indexed by the scene id.
/// </summary>
public class BrapsGameSoundSceneScript : MonoBehaviour {

	public AudioClip[] sceneMusicArr;
	public bool debug = false;

	public void NotifyScenarioChangeGameSound(int sceneId) {
		if(debug)
			Debug.Log(name + " NotifyScenarioChangeGameSound():" + sceneId);
		// The same scene keeps its music playing
		if(audio.clip == sceneMusicArr[sceneId])
			return;
		audio.clip = sceneMusicArr[sceneId];
		audio.Play();
	}
}
