using UnityEngine;

/// <summary>
/// Plays the named clip once when sound is on.
/// </summary>
public class SoundPlayer : MonoBehaviour {
	static SoundPlayer Instance;

	public AudioClip[] clips;
	private AudioSource source;

	void Awake () {
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public static void PlaySound (string name) {
		if(!UserSettings.SoundEnabled){
			return;
		}
		foreach(AudioClip clip in Instance.clips){
			if(clip.name == name){
				Instance.source.PlayOneShot(clip);
			}
		}
	}
}
