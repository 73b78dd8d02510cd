/*
 * Drives the pause options panel. It finds its texts, sliders and the persistent MusicPlayerScript
 * by object name, shows the music and effect percentages each frame, and resumes play on Escape or
 * the continue button. Resuming shows the pause button again, hides this panel, restores the time
 * scale and clears PauseButtonScript's pause flag.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class OptionsScript : MonoBehaviour
{
    [SerializeField] private Text MusicText;
    [SerializeField] private Text SFXText;

    [SerializeField] private Slider MusicSlider;
    [SerializeField] private Slider SFXSlider;

    [SerializeField]  private MusicPlayerScript musicPlayer;
    [SerializeField] private MusicSliderScript musicSlider;

    [SerializeField] private GameObject pauseButton;
    [SerializeField] private PauseButtonScript pauseButtonScript;

    private static OptionsScript instance;

    void Awake()
    {
        // These lookups need exactly these object names in the loaded scene.
        MusicText = GameObject.Find("Music Volume Text").GetComponent<Text>();
        SFXText = GameObject.Find("SFX Volume Text").GetComponent<Text>();

        MusicSlider = GameObject.Find("Music Slider").GetComponent<Slider>();
        SFXSlider = GameObject.Find("SFX Slider").GetComponent<Slider>();

        musicPlayer = GameObject.Find("MusicPlayer").GetComponent<MusicPlayerScript>();
        musicSlider = GameObject.Find("Music Slider").GetComponent<MusicSliderScript>();
    }

    void Update()
    {
        MusicText.text = musicPlayer.MusicInt.ToString();
        SFXText.text = musicPlayer.SFXInt.ToString();

        // Runs only while this panel is active; the pause button is hidden then, so Escape here
        // only resumes.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Continue();
        }
    }

    private void Singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void Continue()
    {
        pauseButton.SetActive(true);
        gameObject.SetActive(false);

        Time.timeScale = 1;
        pauseButtonScript.isPaused = false;
    }

    public void ToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");

        // Time.timeScale is global and survives the scene load, so it is reset here so the menu is
        // not left frozen.
        Time.timeScale = 1;
    }
}
