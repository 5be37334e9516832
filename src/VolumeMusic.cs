/*
 * Ties a scroll bar to the music volume: the saved value sets the bar at start, and while in
 * Settings each frame copies the bar to the music source and saves it.
 */
using UnityEngine;

public class VolumeMusic : MonoBehaviour
{
    public AudioSource sourceMainMusic;
    private UIScrollBar uiscrbar;
    private float startMusicVolume = 0.5f;

    void Start()
    {
        uiscrbar = gameObject.GetComponent<UIScrollBar>();
        // A missing key keeps the 0.5 default.
        startMusicVolume = PlayerPrefs.GetFloat("musicVolume", startMusicVolume);
        uiscrbar.value = startMusicVolume;
    }

    void Update()
    {
        if (NMenu.Instance.State == NMenu.NMenuState.Settings)
        {
            uiscrbar.alpha = 1;
            uiscrbar.enabled = true;
            sourceMainMusic.volume = uiscrbar.value;
            PlayerPrefs.SetFloat("musicVolume", uiscrbar.value);
        }
        else
        {
            // Outside Settings the bar is hidden and disabled, and the volume keeps its last
            // value.
            uiscrbar.alpha = 0;
            uiscrbar.enabled = false;
        }
    }
}
