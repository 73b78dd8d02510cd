/*
 * Runs a game round by keeping a one-second tick in Timer, adding time and coin points into the
 * shown score, and speeding up coins, platforms and the particle effect once the score reaches 50.
 * A fall below y = -5 ends the round: it shows the game-over screen, stops the spawner and the
 * game theme, and sets playerDead. Other scripts read Timer == 0 as their tick and check
 * playerDead before acting.
 */
using UnityEngine.SceneManagement;
using UnityEngine;
using UnityEngine.UI;

public class GameLogicScript : MonoBehaviour
{
    [SerializeField] private Text myText;
    [SerializeField] private GameObject Player;

    [SerializeField] private Text bestScore;


    public GameObject groundSpawner;
    public PlayerScript script;
    public CoinCollectorScript coinCollector;
    public BackgroundMusicScript backgroundMusic;

    public LevelMovement coinMoveScript;
    public LevelMovement Ground1MoveScript;
    public LevelMovement Ground2MoveScript;
    public LevelMovement Ground3MoveScript;
    public CoinParticleScript ParticleSystem;

    public GameObject GameOverScreen;
    public GameObject Points;

    [SerializeField] public AudioSource playerDeath;

    public bool playerDead = false;
    /// <summary>
    /// Counts up by frame time and is reset to 0 on reaching 1, so a value of exactly 0 marks the
    /// tick that PlayerScript and GroundSpawnScript wait for.
    /// </summary>
    public float Timer = 0.01f;
    public float Score;


    /// <summary>
    /// Fraction added on top of the base speed of 6; it grows by 0.01 per tick up to about 0.75.
    /// </summary>
    private float speedIncrease;

    // Update is called once per frame
    void Update()
    {
        //#########################Score
        Scene scene = SceneManager.GetActiveScene();

        Timer += Time.deltaTime;
        // Truncation makes this true once Timer is in [1, 2); the reset leaves 0 until the next
        // frame adds time.
        if ((int)Timer == 1)
        {
            Timer = 0;
        }

        Score = script.playerScore + coinCollector.coinScore;

        myText.text = Score.ToString();
        //#########################END



        //#########################Platform Speed up based on score
        if (Player.transform.position.y <= -5 && playerDead == false)
        {
            // The playerDead check keeps this from running again on later frames while the body
            // keeps falling.
            GameOver();
        }

        if (playerDead == false && Score < 50)
        {
            coinMoveScript.moveSpeed = 6;
            Ground1MoveScript.moveSpeed = 6;
            Ground2MoveScript.moveSpeed = 6;
            Ground3MoveScript.moveSpeed = 6;
            ParticleSystem.moveSpeed = 6;
        }

        if (playerDead == false && Score >= 50)
        {
            // Example: after 10 ticks at 50 or more points, speedIncrease is 0.1 and every mover
            // runs at 6.6; the cap stops growth near 6 * 1.75 = 10.5.
            if (Timer == 0 && speedIncrease < .75f)
            {
                speedIncrease += .01f;
                coinMoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground1MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground2MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground3MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                ParticleSystem.moveSpeed = 6 * (1 + speedIncrease);
            }
            else
            {
                coinMoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground1MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground2MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                Ground3MoveScript.moveSpeed = 6 * (1 + speedIncrease);
                ParticleSystem.moveSpeed = 6 * (1 + speedIncrease);
            }
            
        }
        //#########################END

        if (Input.GetKeyDown(KeyCode.R) || Input.GetKeyDown(KeyCode.Space) && scene.name == "Game" && playerDead == true)
        {
            // && binds tighter than ||, so R restarts at any time, while Space restarts only in
            // the Game scene after death.
            Restart();
        }
    }

    public void GameOver()
    {
        playerDead = true;

        playerDeath.Play();

        //#########################Assigns and displays the score to the final score UI
        bestScore.text = "Your Score is: " + Score.ToString();
        //#########################END

        groundSpawner.SetActive(false);

        GameOverScreen.SetActive(true);

        Points.SetActive(false);

        // AddComponent runs the new component's Awake, which fills Themes from that object's
        // AudioSources, so index 1 can be stopped right after.
        backgroundMusic = GameObject.FindGameObjectWithTag("MusicPlay").AddComponent<BackgroundMusicScript>();
        backgroundMusic.Themes[1].Stop();
    }

    public void Exit()
    {
        SceneManager.LoadScene("MainMenu");
    }

    public void Restart()
    {
        SceneManager.LoadScene("Game");
    }
}
