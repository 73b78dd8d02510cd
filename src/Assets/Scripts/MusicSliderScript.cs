/*
 * Binds the music slider to the persistent MusicPlayerScript: the slider starts at the stored
 * volume, and each change writes the volume and its percent back.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicSliderScript : MonoBehaviour
{
    [SerializeField] private MusicPlayerScript musicPlayer;

    private Slider slider;

    public float musicValue;

    void Awake()
    {
        musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayerScript>();

        slider = gameObject.GetComponent<Slider>();

        // Set before the listener is added, so this starting value does not trigger
        // ValueChangeCheck.
        slider.value = musicPlayer.musicVolume;

        slider.onValueChanged.AddListener((v) =>
        {
            ValueChangeCheck();
        });
    }

    private void ValueChangeCheck()
    {
        musicPlayer.musicVolume = slider.value;
        musicValue = musicPlayer.musicVolume;
        musicValue *= 100;
        musicPlayer.MusicInt = (int)musicValue;
    }
}
