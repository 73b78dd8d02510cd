/*
 * Drives the game as the command loop would, feeding Program.Run the same lines and then checking
 * the stub engine's state: active objects, components, text, audio counters, time scale and the
 * active scene. Every test begins from a freshly built main menu. Play moves into the Game scene
 * and runs one frame, and Fly and Die move the player by hand to keep the game going or end it.
 * Frame counts stand for time at 60 frames a second, so 70 frames is a little over one second.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// One test a job of shared/jobs.md, each through the scenes as the start lays them out,
// with the rules that the job rests on beside it.
public class JobTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this reset runs before every one of them.
    /// </summary>
    public JobTests()
    {
        Scenes.Open();
    }

    static void Run(params string[] lines)
    {
        foreach (var line in lines)
        {
            Program.Run(line);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name);
    static T Get<T>(string name) => Find(name).GetComponent<T>();
    static string Shown(string name) => Get<Text>(name).text;
    static AudioSource[] Themes() => GameObject.FindGameObjectWithTag("MusicPlay").GetComponents<AudioSource>();
    /// <summary>
    /// Prefabs are outside Engine.objects, so a name prefix here counts only their copies, such as
    /// GroundTypeOne(Clone).
    /// </summary>
    static GameObject[] Spawned(string name) => Engine.objects.Where(o => o.name.StartsWith(name)).ToArray();

    static void Play()
    {
        // The click's EndFrame builds the Game scene and runs Awake; the following frame gives its
        // scripts Start and a first Update.
        Run("click MainMenu GameStart", "1");
    }

    // Keeps the player up and out of the platforms' way, so the game goes on.
    static void Fly()
    {
        Get<Rigidbody2D>("Player").gravityScale = 0;
        Find("Player").transform.position = new Vector3(-4, 100);
    }

    static void Die()
    {
        // Six units down, below the ground at -1, then one frame for the scripts to react to the
        // fall.
        Find("Player").transform.position = new Vector3(-4, -6);
        Run("1");
    }

    [Fact]
    public void MainMenuOpensPanelsAndQuits()
    {
        Run("click MainMenu GameControls");
        Assert.Null(Find("MainMenuCanvas"));
        Assert.NotNull(Find("Square"));
        Assert.NotNull(Find("Controls"));
        Run("click MainMenu BackToMenu", "click MainMenu GameOptions");
        Assert.Null(Find("Controls"));
        Assert.NotNull(Find("Options"));
        Run("click MainMenu BackToMenu");
        Assert.NotNull(Find("MainMenuCanvas"));
        Assert.Null(Find("Options"));
        Assert.Null(Find("Square"));
        Run("click MainMenu GameExit");
        Assert.True(Application.quit);
    }

    [Fact]
    public void StartLoadsTheGame()
    {
        Run("click MainMenu GameStart");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.NotNull(Find("Player"));
    }

    [Fact]
    public void EachSceneGetsItsThemeFromTheKeptMusicPlayer()
    {
        // Engine.Send writes any exception thrown by a script to standard error, so capturing it
        // shows whether a scene switch broke a script.
        var stderr = System.Console.Error;
        var errors = new System.IO.StringWriter();
        System.Console.SetError(errors);
        try
        {
            Run("1");
            var musicPlayer = Find("MusicPlayer");
            Assert.True(Themes()[0].isPlaying);
            Play();
            Assert.Same(musicPlayer, Find("MusicPlayer"));
            Assert.Equal(new[] { false, true }, Themes().Select(t => t.isPlaying));
            Run("click GameLogic Exit", "1");
            Assert.Equal(new[] { true, false }, Themes().Select(t => t.isPlaying));
        }
        finally
        {
            System.Console.SetError(stderr);
        }
        Assert.Empty(errors.ToString());
    }

    [Fact]
    public void SlidersSetTheVolumesAndTheirNumbers()
    {
        Run("click MainMenu GameOptions", "slide Music Slider 0.3", "slide SFX Slider 0.2", "1");
        Assert.Equal("30", Shown("Music Volume Text"));
        Assert.Equal("20", Shown("SFX Volume Text"));
        Assert.All(Themes(), t => Assert.Equal(0.3f, t.volume));
        Play();
        Assert.All(Themes(), t => Assert.Equal(0.3f, t.volume));
        // The 0.2 sound volume reaches the jump, coin and death sources, which are made when the
        // Game scene is built after the slide.
        Assert.All(new[] { "Player", "CoinCollector", "GameLogic" }, n => Assert.Equal(0.2f, Get<AudioSource>(n).volume));
    }

    [Fact]
    public void SpaceJumpsOnlyFromAPlatformAndLettingGoHalvesTheRise()
    {
        Play();
        var body = Get<Rigidbody2D>("Player");
        var jump = Get<AudioSource>("Player");
        Run("1 Space");
        // One frame with Space from the ground sets the upward speed to exactly 24 and plays the
        // jump sound once.
        Assert.Equal(24, body.velocity.y);
        Assert.Equal(1, jump.playCount);
        Run("10 Space");
        Assert.Equal(body.velocity.y, Get<Animator>("Player").parameters["Velocity"]);
        float rising = body.velocity.y;
        Run("1");
        // Releasing Space while still rising leaves less than half of the last rising speed after
        // one frame.
        Assert.True(body.velocity.y < rising / 2);
        Run("1 W", "1 Mouse0");
        Assert.Equal(1, jump.playCount);
        Assert.True(body.velocity.y < rising / 2);
    }

    [Fact]
    public void PlatformsAndCoinsSpawnMoveAndGoWhileTheViewFollows()
    {
        Play();
        Fly();
        Run("60");
        var first = Spawned("GroundType").Single();
        Assert.InRange(first.transform.position.y, -4, 3);
        Assert.Equal(97.2f, Find("Main Camera").transform.position.y, 3);
        var coins = Enumerable.Empty<GameObject>();
        for (int second = 0; second < 100; second++)
        {
            Run("60");
            foreach (var coin in Spawned("Coin(Clone)"))
            {
                var c = coin.transform.position;
                // Each coin sits at its platform's x and 1.2 above it; Near allows for float
                // rounding in that sum.
                Assert.Contains(Spawned("GroundType"), g => g.transform.position.x == c.x && Near(g.transform.position.y + 1.2f, c.y));
            }
            coins = coins.Union(Spawned("Coin(Clone)"));
        }
        Assert.DoesNotContain(first, Engine.objects);
        Assert.InRange(coins.Count(), 1, 50);
        Assert.InRange(Find("Background").transform.position.x, -21, 1);
        Assert.True(Find("Particle System").transform.position.x < -100);
    }

    [Fact]
    public void SecondsAndCoinsScore()
    {
        Play();
        Run("70");
        Assert.Equal("1", Shown("Points"));
        var logic = Get<GameLogicScript>("GameLogic");
        // A coin copied at the player's position overlaps the CoinCollector trigger in the next
        // frame.
        var coin = GameObject.Instantiate(logic.coinMoveScript.gameObject, Find("Player").transform.position, Quaternion.identity);
        Run("1");
        // One point from time plus five from the coin gives 6.
        Assert.Equal("6", Shown("Points"));
        Assert.DoesNotContain(coin, Engine.objects);
        Assert.Equal(1, Get<AudioSource>("CoinCollector").playCount);
        Assert.True(Get<ParticleSystem>("Particle System").isPlaying);
        Assert.Equal(coin.transform.position.y, Find("Particle System").transform.position.y);
    }

    [Fact]
    public void SpeedUpStartsAtFiftyPointsAndStopsAtThreeQuarters()
    {
        Play();
        Fly();
        var logic = Get<GameLogicScript>("GameLogic");
        // With the coins at 48, one second of play brings the score to 49, still under 50, so the
        // speed stays at its base of 6.
        logic.coinCollector.coinScore = 48;
        Run("70");
        Assert.Equal(6, logic.Ground1MoveScript.moveSpeed);
        Run("120");
        Assert.Equal(6 * 1.01f, logic.Ground1MoveScript.moveSpeed, 3);
        Run("6000");
        var top = logic.Ground1MoveScript.moveSpeed;
        // The top speed lies between 1.75 and 1.76 times the base 6, that is 10.5 to 10.56, and
        // the next 600 frames leave it there.
        Assert.InRange(top, 6 * 1.75f, 6 * 1.76f);
        Run("600");
        Assert.Equal(top, logic.Ground1MoveScript.moveSpeed);
        Assert.All(Spawned("GroundType"), g => Assert.Equal(top, g.GetComponent<LevelMovement>().moveSpeed));
    }

    [Fact]
    public void FallingEndsTheGameAndTheRecordIsKept()
    {
        Play();
        Run("70");
        Die();
        Assert.True(Get<AudioSource>("GameLogic").isPlaying);
        Assert.Null(Find("GroundSpawner"));
        Assert.Null(Find("Points"));
        Assert.False(Themes()[1].isPlaying);
        // With the record cleared by the reset, the first score of 1 counts as a new record.
        Assert.Equal("Your Score is: 1", Shown("Score"));
        Assert.Equal("New Record!", Shown("Record"));
        Run("click GameLogic Restart", "1");
        Die();
        // Dying at once after the restart scores 0, and the record of 1 survives the scene reload.
        Assert.Equal("Your Score is: 0", Shown("Score"));
        Assert.Equal("Current Record: 1", Shown("Record"));
    }

    [Fact]
    public void RKeySpaceAfterGameOverAndButtonsRestartOrLeave()
    {
        Play();
        var logic = Find("GameLogic");
        Run("1 Space");
        // Space while alive only jumps: the scene is not reloaded, so GameLogic is the same
        // object.
        Assert.Same(logic, Find("GameLogic"));
        Run("1 R");
        Assert.NotSame(logic, logic = Find("GameLogic"));
        Die();
        Run("1 Space");
        Assert.NotSame(logic, logic = Find("GameLogic"));
        Run("click GameLogic Restart");
        Assert.NotSame(logic, Find("GameLogic"));
        Run("click GameLogic Exit");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void PauseFreezesTimeAndSpawnsUntilResumed()
    {
        Play();
        Run("58", "1 Escape");
        // Escape after 58 frames pauses: a time scale of 0 makes deltaTime 0, so the 120 frames
        // below change neither spawns, score nor ground position.
        Assert.Equal(0, Time.timeScale);
        Assert.Null(Find("PauseButton"));
        Assert.NotNull(Find("Options"));
        var spawned = Spawned("GroundType").Length;
        var score = Get<PlayerScript>("Player").timeScore;
        var ground = Find("Ground").transform.position;
        Run("120");
        Assert.Equal(spawned, Spawned("GroundType").Length);
        Assert.Equal(score, Get<PlayerScript>("Player").timeScore);
        Assert.Equal(ground, Find("Ground").transform.position);
        Run("1 Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.Null(Find("Options"));
        // Continue from the options panel resumes at full speed, and ToMainMenu leaves the time
        // scale at 1 as it returns to the menu.
        Run("click PauseButton OnPause", "click Options Continue");
        Assert.Equal(1, Time.timeScale);
        Run("click PauseButton OnPause", "click Options ToMainMenu");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    static bool Near(float a, float b) => System.Math.Abs(a - b) < 1e-4;
}
