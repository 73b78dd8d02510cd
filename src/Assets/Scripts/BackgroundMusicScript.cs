/*
 * Collects every AudioSource on this object and plays the first one in the main menu scene or the
 * second one in the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackgroundMusicScript : MonoBehaviour
{
    public AudioSource[] Themes;

    void Start()
    {
    }

    void Update()
    {
    }
    void Awake()
    {
        // Component order fixes the indices that GameLogicScript and MusicPlayerScript also use.
        Themes = GetComponents<AudioSource>();
        Scene scene = SceneManager.GetActiveScene(); 
        switch(scene.name)
        {
            case "MainMenu":
                Themes[0].Play();
                break;

            case "Game":
                Themes[1].Play();
                break;
        }
    }
}
