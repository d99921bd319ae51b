// The two scenes of the game, built in code from the real scripts: what Unity's scene files would hold.
// The art is blank placeholder sprites with a name and a size; the clips are named placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Registers one builder per scene, and each builder wires its scene's objects by hand: the camera,
/// sprites, prefabs and the public fields of the scripts. MainMenu and HawkSample only construct
/// objects and set references; the scripts act once Engine loads the scene. Prefabs come from
/// Engine.Prefab and are handed to the scripts as templates. Art comes from Art as numbered 1 x 1
/// placeholder sprites. The object names given here are the ones that Program's click, slide and
/// show commands look up.
/// </summary>
public static class Scenes
{
    // The hawk starts low enough that 60% of a squeeze reaches the goal line and a full one the coin's height.
    public const float HawkStartY = -4.25f;

    // Registers both scenes on a 1280 x 720 screen and loads "Main Menu", forgetting any earlier run.
    public static void Start()
    {
        // At 1280 x 720 the camera's aspect is 1.78, so orthographic size 5 shows 10 units high
        // and about 17.8 wide, which the 20 x 10 backgrounds cover.
        Screen.SetResolution(1280, 720, false);
        // Register replaces any scene with the same build index, so a second Start overwrites
        // these builders instead of adding more.
        SceneManager.Register("Main Menu", 0, MainMenu);
        SceneManager.Register("Hawk Sample", 1, HawkSample);
        Engine.Boot("Main Menu");
    }

    static void MainMenu()
    {
        MainCamera();
        Sprite("Background", new Vector3(0, 0, 10), new Sprite("menu background", 20, 10)).AddComponent<MainMenuBGScript>();
        // The renderer starts with no sprite, and the script receives "menu hawk 1" to "menu hawk
        // 4".
        Sprite("Hawk", Vector3.zero, null).AddComponent<MainMenuHawkScript>().animateSprites = Art("menu hawk", 4).ToList();

        GameObject tree = Engine.Prefab("Tree");
        tree.AddComponent<SpriteRenderer>().sprite = new Sprite("tree", 2, 3);
        tree.AddComponent<TreeScript>();
        new GameObject("Tree Spawner").AddComponent<MainMenuTreeSpawnerScript>().treePrefab = tree;

        AudioManagerScript audio = new GameObject("Audio Manager").AddComponent<AudioManagerScript>();
        // Both sources sit on one object, so GetComponent<AudioSource> there returns musicSource,
        // the first one added.
        audio.musicSource = audio.gameObject.AddComponent<AudioSource>();
        audio.soundSource = audio.gameObject.AddComponent<AudioSource>();
        audio.mainMenuMusic = new AudioClip("main-menu music");
        audio.gameplayMusic = new AudioClip("gameplay music");
        audio.coinSound = new AudioClip("coin");
        audio.goalSound = new AudioClip("goal");

        new GameObject("Start").AddComponent<StartButtonScript>();
        new GameObject("Exit").AddComponent<MenuExitButtonScript>();
        // These object names are what click and slide take. Music is clicked through
        // OnButtonClickMusic and slid through SetMusicVolumeFromSlider, and each button gets its
        // own Image and Slider.
        foreach (string name in new[] { "Music", "Sound", "Main" })
        {
            SoundButton button = new GameObject(name).AddComponent<SoundButton>();
            button.Name = name.ToLowerInvariant();
            button.soundButtonImage = button.gameObject.AddComponent<Image>();
            button.volumeSlider = button.gameObject.AddComponent<Slider>();
            button.soundOnSprite = new Sprite("sound on", 1, 1);
            button.soundOffSprite = new Sprite("sound off", 1, 1);
        }
    }

    static void HawkSample()
    {
        MainCamera();
        GameObject hawk = Sprite("Hawk", new Vector3(0, HawkStartY, 0), null);
        hawk.AddComponent<EnemyMovement>().animateSprites = Art("hawk", 4).ToList();
        GameObject trail = Engine.Prefab("Trail");
        trail.AddComponent<SpriteRenderer>().sprite = new Sprite("trail", 0.25f, 0.25f);
        TrailManager trails = hawk.AddComponent<TrailManager>();
        trails.trailPrefab = trail;
        trails.trailHead = hawk.transform;

        // The goal height is HawkStartY plus 60% of 5 units: -4.25 + 3 = -1.25. A full 5 units
        // reaches 0.75, the height HawkStartY's note gives the coin.
        GoalScript goal = Sprite("Goal", new Vector3(0, HawkStartY + 0.6f * 5, 1), null).AddComponent<GoalScript>();
        goal.notMetSprite = new Sprite("goal line", 1, 1);
        goal.metSprite = new Sprite("goal line met", 1, 1);

        Text score = new GameObject("Score").AddComponent<Text>();
        new GameObject("Pause").AddComponent<PauseButtonScript>();
        GameObject pauseMenu = new GameObject("Pause Menu");
        // The three buttons are children of Pause Menu, so making it inactive hides them from Find
        // and Show through activeInHierarchy.
        Button<ResumeButtonScript>("Resume", pauseMenu);
        Button<RestartButtonScript>("Restart", pauseMenu);
        Button<ExitButtonScript>("Exit", pauseMenu);

        GameObject coin = Engine.Prefab("Coin");
        coin.AddComponent<SpriteRenderer>();
        coin.AddComponent<CoinScript>().spriteAnimation = Art("coin", 4).ToList();
        GameObject cloud = Engine.Prefab("Cloud");
        cloud.AddComponent<SpriteRenderer>();
        // cloudSprites takes the array as it is, while the other animations are converted to
        // lists.
        cloud.AddComponent<CloudScript>().cloudSprites = Art("cloud", 3);

        // The controller sits on the background object and receives every other piece of the scene
        // through these fields.
        HawkGameController game = Sprite("Background", new Vector3(0, 0, 10), new Sprite("sky", 20, 10)).AddComponent<HawkGameController>();
        game.enemy = hawk;
        game.Goal = goal.gameObject;
        game.scoreText = score;
        game.PauseMenu = pauseMenu;
        game.coinPrefab = coin;
        game.cloudPrefab = cloud;
    }

    static void MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.transform.position = new Vector3(0, 0, -10);
        // Size 5 is half the view's height, giving the 10 units the backgrounds span.
        camera.AddComponent<Camera>().orthographicSize = 5;
    }

    static GameObject Sprite(string name, Vector3 position, Sprite sprite)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.transform.position = position;
        gameObject.AddComponent<SpriteRenderer>().sprite = sprite;
        return gameObject;
    }

    static void Button<T>(string name, GameObject parent) where T : Component, new() =>
        new GameObject(name) { transform = { parent = parent.transform } }.AddComponent<T>();

    static Sprite[] Art(string name, int count) =>
        Enumerable.Range(1, count).Select(i => new Sprite($"{name} {i}", 1, 1)).ToArray();
}
