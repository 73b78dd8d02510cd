/*
 * Keeps a single persistent audio settings object across scenes and applies its music and effect
 * volumes every frame. It recreates the background music object when none tagged MusicPlay exists
 * and sets both themes to musicVolume. Only while a GameLogic object is in the scene does it also
 * set the death, jump and coin sounds to sfxVolume. The sliders write the volumes and their
 * percent values into it.
 */
using Unity.VisualScripting;
using UnityEngine;
using UnityEngine.UI;

public class MusicPlayerScript : MonoBehaviour
{
    [SerializeField] private GameLogicScript logicScript;
    [SerializeField] private PlayerScript playerScript;
    [SerializeField] private CoinCollectorScript coinCollectorScript;

    [SerializeField] private BackgroundMusicScript script;

    [SerializeField] private GameObject BGM;

    public float musicVolume = .5f;
    public float sfxVolume = .5f;

    /// <summary>
    /// Percent values that OptionsScript shows as text.
    /// </summary>
    [DoNotSerialize] public int MusicInt = 50;
    [DoNotSerialize] public int SFXInt = 50; 

    private static MusicPlayerScript instance;

    void Start()
    {
        
    }

    void Awake()
    {
        Singleton();
    }

    void Update()
    {
        if(GameObject.FindGameObjectWithTag("MusicPlay") == null)
        {
            Instantiate(BGM);

            // Adding the component runs its Awake, which fills Themes and starts the theme for the
            // current scene.
            script = GameObject.FindGameObjectWithTag("MusicPlay").AddComponent<BackgroundMusicScript>();
        }


        script.Themes[0].volume = musicVolume;
        script.Themes[1].volume = musicVolume;

        GameObject logic = GameObject.Find("GameLogic");

        // Menu scenes have no game sounds, so only the music volume is set there.
        if (logic == null)
        {
            return;
        }

        // Looked up again each frame because this object outlives the scene objects, which are
        // replaced on each load.
        logicScript = logic.GetComponent<GameLogicScript>();
        playerScript = GameObject.Find("Player").GetComponent<PlayerScript>();
        coinCollectorScript = GameObject.Find("CoinCollector").GetComponent<CoinCollectorScript>();

        logicScript.playerDeath.volume = sfxVolume;
        playerScript.playerJump.volume = sfxVolume;
        coinCollectorScript.coinCollected.volume = sfxVolume;
    }

    public void Singleton()
    {
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            // A second copy, such as one from a reloaded scene, destroys itself so the first keeps
            // its settings.
            Destroy(gameObject);
        }

        DontDestroyOnLoad(gameObject);
    }

    public void UpdateMusicVolume(float volume)
    {
        musicVolume = volume;

        // Example: 0.257 becomes 25 because the cast truncates.
        MusicInt = (int)(100 * volume);
    }

    public void UpdateSFXVolume(float volume)
    {
        sfxVolume = volume;

        SFXInt = (int)(100 * volume);
    }

}
