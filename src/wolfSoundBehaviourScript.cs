using UnityEngine;

public class wolfSoundBehaviourScript : MonoBehaviour
{
	/// <summary>
	/// This field is private and not serialized, so the Inspector cannot set it.
	/// </summary>
	Transform mixTransform;

	public AudioClip hitSound;
	public AudioClip roarSound;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		
	}

	void AudioPlayHit ()
	{
		this.audio.PlayOneShot(hitSound);
	}

	void AudioPlayRoar ()
	{
		this.audio.PlayOneShot(roarSound);
	}
}
