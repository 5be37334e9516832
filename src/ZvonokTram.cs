/*
 * Start creates a non-spatial bell audio source only when sound is enabled, and otherwise disables
 * the component. zvonok_Click plays the bell clip unless it is already playing.
 */
using UnityEngine;

public class ZvonokTram: MonoBehaviour
{
    public AudioClip audioZvonok; 
    private AudioSource audioSour;

    private bool soundEnable;
    private float startMusicVolume = 0;
    void  Start (){
        soundEnable = UserSettings.SoundEnabled;
        if ( soundEnable )
        {
            audioSour = RCC_CreateAudioSource.NewAudioSource(gameObject, "Zvonok Sound AudioSource", 5f, 10f, 1f, null, false, false, false);
			
            audioSour.playOnAwake = false;
            audioSour.spatialBlend = 0;
            audioSour.clip = audioZvonok;

            startMusicVolume = PlayerPrefs.GetFloat ("musicVolume");
        }else
            enabled = false;
    }

    public void zvonok_Click() {
        // Checking soundEnable first matters because audioSour exists only when sound was on at
        // Start.
        if(soundEnable && !audioSour.isPlaying) {
            audioSour.PlayOneShot(audioZvonok);
        }
    }
}
