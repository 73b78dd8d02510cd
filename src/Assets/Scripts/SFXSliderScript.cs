/*
 * Binds the effects slider to the persistent MusicPlayerScript, starting at the stored volume and
 * writing each change and its percent back.
 */
using UnityEngine;
using UnityEngine.UI;
public class SFXSliderScript : MonoBehaviour
{
    [SerializeField] private MusicPlayerScript musicPlayer;

    private Slider slider;

    public float sfxValue;

    void Awake()
    {
        musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayerScript>();

        slider = gameObject.GetComponent<Slider>();

        slider.value = musicPlayer.sfxVolume;

        slider.onValueChanged.AddListener((v) =>
        {
            ValueChangeCheck();
        });
    }

    private void ValueChangeCheck()
    {
        musicPlayer.sfxVolume = slider.value;
        sfxValue = musicPlayer.sfxVolume;
        sfxValue *= 100;
        // Example: a slider value of 0.5 gives 50 in the options text.
        musicPlayer.SFXInt = (int)sfxValue;
    }
}
