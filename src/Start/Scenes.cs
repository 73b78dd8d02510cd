/*
 * Builds the MainMenu and Game scenes in code. Open resets the engine, registers both builders and
 * loads MainMenu, and the engine's EndFrame calls a builder whenever a scene load is pending. Each
 * builder creates objects, adds components, then fills the scripts' fields by name through Set,
 * the way Unity's loader fills serialized fields. Builders run while the engine holds back Awake,
 * so the fields set here are already in place when the scripts' Awake runs after the build. Prefab
 * takes an object out of the scene list so that only its copies take part in play.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Lays out in code the objects that the MainMenu and Game scenes and the prefabs hold,
// with the scripts' fields set by name as Unity's loader sets them.
public static class Scenes
{
    public static void Open()
    {
        // Clears the objects, input, time scale and the scripts' static fields, so a second Open,
        // as each test does, starts from nothing.
        Engine.Reset();
        SceneManager.sceneBuilders["MainMenu"] = MainMenu;
        SceneManager.sceneBuilders["Game"] = Game;
        // LoadScene only marks MainMenu as pending; EndFrame runs the builder, with Awake held
        // back until the whole scene is laid out.
        SceneManager.LoadScene("MainMenu");
        Engine.EndFrame();
    }

    static void MainMenu()
    {
        // BGM holds two AudioSources and is a prefab tagged MusicPlay, so a tag lookup can only
        // ever find a copy of it, which keeps the tag.
        var bgm = Prefab(new GameObject("BGM"), "MusicPlay");
        bgm.AddComponent<AudioSource>();
        bgm.AddComponent<AudioSource>();
        var canvas = new GameObject("MainMenuCanvas");
        var controls = new GameObject("Controls");
        controls.AddComponent<Text>().text = "Jump: Space, W, Up arrow or left mouse button. Pause: Escape. Restart: R.";
        controls.SetActive(false);
        var square = new GameObject("Square");
        square.SetActive(false);
        var options = Options();
        options.AddComponent<OptionsScript>();
        Set(new GameObject("MainMenu").AddComponent<MainMenuScript>(), "MainMenuCanvas", canvas, "Options", options, "Controls", controls, "Square", square);
        Set(new GameObject("MusicPlayer").AddComponent<MusicPlayerScript>(), "BGM", bgm);
    }

    static void Game()
    {
        var grounds = new[] { Box("GroundTypeOne", 0, 0, 4, 1), Box("GroundTypeTwo", 0, 0, 6, 1), Box("GroundTypeThree", 0, 0, 8, 1) };
        var coin = Prefab(Box("Coin", 0, 0, 0.5f, 0.5f, true), "Coin");
        coin.AddComponent<CoinCollectionScript>();
        // The three grounds come first and the coin last, so moves[0] to moves[2] move the grounds
        // and moves[3] the coin, which is how the GameLogic fields below pick them.
        var moves = grounds.Select(o => Prefab(o, "Floor")).Append(coin).Select(o => o.AddComponent<LevelMovement>()).ToArray();

        var logic = new GameObject("GameLogic");
        var logicScript = logic.AddComponent<GameLogicScript>();
        var player = Box("Player", -4, 0, 1, 1);
        player.tag = "Player";
        var body = player.AddComponent<Rigidbody2D>();
        // With the stub's gravity of 9.81, a scale of 4 speeds the player's fall by 39.24 units
        // per second every second.
        body.gravityScale = 4;
        // Its offset is local to the player: the box centres at (-4, -0.55) in the world and spans
        // y -0.65 to -0.45, just past the player's bottom edge at -0.5.
        var floorDetection = Box("FloorDetection", 0, -0.55f, 0.9f, 0.2f, true, player);
        var coinCollector = Box("CoinCollector", 0, 0, 1, 1, true, player);
        var playerScript = player.AddComponent<PlayerScript>();
        // The ground's top is at -0.5, exactly where the player's box ends, so the two start with
        // zero overlap and the player is not pushed.
        var ground = Box("Ground", 0, -1, 30, 1);
        ground.tag = "Floor";
        ground.AddComponent<LevelMovement>();
        var spawner = new GameObject("GroundSpawner");
        spawner.transform.position = new Vector3(10, 0);
        var particles = new GameObject("Particle System");
        particles.AddComponent<ParticleSystem>();
        var background = new GameObject("Background");
        background.transform.position = new Vector3(1, 0, 3);
        background.AddComponent<BackgroundMoveScript>();
        var camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        var points = new GameObject("Points");
        var pause = new GameObject("PauseButton");
        var pauseScript = pause.AddComponent<PauseButtonScript>();
        var options = Options();
        Set(options.AddComponent<OptionsScript>(), "pauseButton", pause, "pauseButtonScript", pauseScript);
        var gameOverScreen = new GameObject("GameOverScreen");
        var score = Child(gameOverScreen, "Score").AddComponent<Text>();
        Child(gameOverScreen, "Record").AddComponent<Text>();
        Set(gameOverScreen.AddComponent<GameOver>(), "pointsText", score);
        gameOverScreen.SetActive(false);
        new GameObject("RecordKeeper").AddComponent<RecordKeeperScript>();

        var coinCollectorScript = Set(coinCollector.AddComponent<CoinCollectorScript>(), "coinCollected", coinCollector.AddComponent<AudioSource>());
        var floorScript = Set(floorDetection.AddComponent<FloorDetectionScript>(), "Player", player, "playerScript", playerScript);
        Set(playerScript, "floorScript", floorScript, "rb", body, "logicScript", logicScript,
            "playerJump", player.AddComponent<AudioSource>(), "pauseButtonScript", pauseScript, "animator", player.AddComponent<Animator>());
        Set(logicScript, "myText", points.AddComponent<Text>(), "Player", player, "bestScore", score, "groundSpawner", spawner,
            "script", playerScript, "coinCollector", coinCollectorScript, "coinMoveScript", moves[3], "Ground1MoveScript", moves[0],
            "Ground2MoveScript", moves[1], "Ground3MoveScript", moves[2], "ParticleSystem", particles.AddComponent<CoinParticleScript>(),
            "GameOverScreen", gameOverScreen, "Points", points, "playerDeath", logic.AddComponent<AudioSource>());
        Set(spawner.AddComponent<GroundSpawnScript>(), "logicScript", logicScript, "GroundTypeOne", grounds[0], "GroundTypeTwo", grounds[1],
            "GroundTypeThree", grounds[2], "Coin", coin);
        Set(camera.AddComponent<CameraScript>(), "player", player, "background", background);
        Set(pauseScript, "options", options, "gameLogicScript", logicScript, "playerRb", body);
    }

    // The options panel, inactive until it is opened.
    static GameObject Options()
    {
        var options = new GameObject("Options");
        Child(options, "Music Volume Text").AddComponent<Text>();
        Child(options, "SFX Volume Text").AddComponent<Text>();
        var music = Child(options, "Music Slider");
        music.AddComponent<Slider>();
        music.AddComponent<MusicSliderScript>();
        var sfx = Child(options, "SFX Slider");
        sfx.AddComponent<Slider>();
        sfx.AddComponent<SFXSliderScript>();
        options.SetActive(false);
        return options;
    }

    static GameObject Child(GameObject parent, string name)
    {
        var child = new GameObject(name);
        child.transform.parent = parent.transform;
        return child;
    }

    static GameObject Box(string name, float x, float y, float width, float height, bool isTrigger = false, GameObject parent = null)
    {
        var box = new GameObject(name);
        // The parent is set before the position, so x and y are local to the parent when there is
        // one and are world values when parent is null.
        box.transform.parent = parent?.transform;
        box.transform.localPosition = new Vector3(x, y);
        var collider = box.AddComponent<Collider2D>();
        collider.size = new Vector2(width, height);
        collider.isTrigger = isTrigger;
        return box;
    }

    // A prefab is kept out of the scene: only its copies are found, updated and removed.
    static GameObject Prefab(GameObject prefab, string tag)
    {
        prefab.tag = tag;
        // Out of Engine.objects, the prefab gets no Awake, Start, Update or physics, yet
        // Instantiate still copies its components.
        Engine.objects.Remove(prefab);
        return prefab;
    }

    static T Set<T>(T script, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2)
        {
            // The array runs in name and value pairs; a name that is not a field of T gives a null
            // FieldInfo and so a NullReferenceException, and an odd count ends in an index error
            // at fields[i + 1].
            typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(script, fields[i + 1]);
        }
        return script;
    }
}
