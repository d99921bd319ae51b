/*
 * Tests that drive the game by text commands through Program.Run and then inspect the engine's
 * live objects, the active scene, Time and the captured console output. Every test runs in a fresh
 * fixture whose constructor redirects the console and then calls Scenes.Start. Sounds are counted
 * from the "[sound] … plays" lines that AudioSource.Play writes. Parallel runs are turned off
 * because Engine, Time, Input and PlayerPrefs are static and shared by every test in the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does and types its commands; the engine is one per process.
public abstract class GameTest
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test has its own buffer and Plays counts
    /// only that test's sounds.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        // Redirected before Scenes.Start, so a sound played during start-up, such as the menu
        // music that Job1 counts once, is captured.
        Console.SetOut(output);
        Scenes.Start();
    }

    protected static void Do(params string[] commands) => Array.ForEach(commands, Program.Run);

    /// <summary>
    /// Only active objects match, and a miss gives null, so helpers that call GetComponent on the
    /// result throw when the object is hidden or absent.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    /// <summary>
    /// Unlike Find, inactive objects are included, in the order the engine made them.
    /// </summary>
    protected static GameObject[] All(string name) => Engine.Objects.Where(o => o.name == name).ToArray();

    protected static string SpriteOf(string name) => Find(name).GetComponent<SpriteRenderer>().sprite?.name;

    protected static string Score => Find("Score").GetComponent<Text>().text;

    protected int Plays(string clip) => Regex.Matches(output.ToString(), $@"\[sound\] {clip} plays").Count;

    /// <summary>
    /// One press and release: the trigger is held at the peak for 0.2 s, then set to 0 for another
    /// 0.2 s.
    /// </summary>
    protected static void Flap(float peak) => Do($"trigger {peak} 0", "wait 0.2", "trigger 0 0", "wait 0.2");

    // The sprites shown frame by frame for that many frames, each change once.
    protected static string[] SpritesOver(string name, int frames) => Enumerable.Range(0, frames)
        .Select(_ => { Do("wait 0.0167"); return SpriteOf(name); }).Aggregate(new string[0],
            (shown, sprite) => shown.LastOrDefault() == sprite ? shown : shown.Append(sprite).ToArray());

    /// <summary>
    /// The SpriteRenderer is added ahead of T, so a renderer already exists if T looks for one when
    /// it wakes; callers then wait a frame so Start runs.
    /// </summary>
    protected static T Attach<T>() where T : Component, new()
    {
        GameObject gameObject = new GameObject("Attached");
        gameObject.AddComponent<SpriteRenderer>();
        T component = gameObject.AddComponent<T>();
        return component;
    }
}

public class MainMenuJobs : GameTest
{
    [Fact]
    public void Job1_MenuSceneScrollsMovesSpawnsTreesAndPlaysMusic()
    {
        Assert.Equal(1, Plays("main-menu music"));
        // The hawk frames run up from 1 to 4 and back down again.
        Assert.Equal(new[] { "menu hawk 1", "menu hawk 2", "menu hawk 3", "menu hawk 4", "menu hawk 3", "menu hawk 2", "menu hawk 1" },
            SpritesOver("Hawk", 60).Take(7));
        // Clones are gathered after each of 30 one-second waits, so the array can hold the same
        // tree more than once.
        GameObject[] trees = Enumerable.Range(0, 30).SelectMany(_ => { Do("wait 1"); return All("Tree(Clone)"); }).ToArray();
        // The background scrolls 0.15 a second over about 31 s of waits (60 × 0.0167 s plus 30 × 1
        // s), compared after rounding to one decimal place.
        Assert.Equal(0.15f * 31.2f, Find("Background").GetComponent<SpriteRenderer>().material.mainTextureOffset.x, 1);
        Assert.NotEqual(Vector3.zero, Find("Hawk").transform.position);
        Assert.NotEmpty(trees);
        Assert.All(trees, t => Assert.InRange(t.transform.position.x, -10.1f, 10));
        Assert.All(trees, t => Assert.Equal(-2.25f, t.transform.position.y));
        // Trees are removed as well as spawned, so at most 8 exist at the end.
        Assert.InRange(All("Tree(Clone)").Length, 0, 8);
    }

    [Fact]
    public void Job2_StartLoadsHawkSampleWithGameplayMusicAndKeepsTheAudioManager()
    {
        // Captured before the load, so Assert.Same can show that the load keeps the same instance;
        // Assert.Contains shows its object was kept rather than doomed at the end of the frame.
        AudioManagerScript audio = AudioManagerScript.Instance;
        Do("click Start");
        Assert.Equal("Hawk Sample", SceneManager.GetActiveScene().name);
        Assert.Equal(1, Plays("gameplay music"));
        Assert.Same(audio, AudioManagerScript.Instance);
        Assert.Contains(audio.gameObject, Engine.Objects);
    }

    [Fact]
    public void Job3_MenuExitQuitsTheProgram()
    {
        // Main reads its commands from standard input. Time.time of 1/60 means only one frame ran
        // after Exit, so the later commands did not advance time.
        Console.SetIn(new StringReader("click Exit\nwait 1\nshow\n"));
        Program.Main();
        Assert.True(Engine.QuitRequested);
        Assert.Equal(1 / 60f, Time.time);
    }

    [Fact]
    public void Job4_SoundButtonsMuteAndSlidersSetVolumesThatStaySaved()
    {
        AudioManagerScript audio = AudioManagerScript.Instance;
        // The 0.1 s wait lets the menu wake before the first click.
        Do("wait 0.1", "click Music");
        Assert.True(audio.musicSource.mute);
        Assert.Equal("sound on", Find("Music").GetComponent<Image>().sprite.name);
        Do("click Music", "click Sound");
        Assert.False(audio.musicSource.mute);
        Assert.True(audio.soundSource.mute);
        Assert.Equal("sound off", Find("Music").GetComponent<Image>().sprite.name);

        Do("slide Music 0.5", "slide Main 0.4");
        // The music volume is its slider times the main slider: 0.5 × 0.4 = 0.2. The sound volume
        // is 1 × 0.4 = 0.4, compared to four decimal places.
        Assert.Equal(0.2f, audio.musicSource.volume, 4);
        Assert.Equal(0.4f, audio.soundSource.volume, 4);

        // Escape opens the pause menu in Hawk Sample and its Exit returns to Main Menu, whose
        // sliders must show the saved values again.
        Do("click Start", "key Escape", "click Exit", "wait 0.1");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        Assert.Equal(0.5f, Find("Music").GetComponent<Slider>().value);
        Assert.Equal(0.4f, Find("Main").GetComponent<Slider>().value);
        Assert.Equal(1f, Find("Sound").GetComponent<Slider>().value);

        // A new launch: a new audio manager wakes to the saved settings.
        UnityEngine.Object.Destroy(audio.gameObject);
        // The Destroy and the load both take effect at the end of the next frame. PlayerPrefs is
        // not cleared here, so the new manager reads the saved mutes and volumes.
        SceneManager.LoadScene("Main Menu");
        Do("wait 0.1");
        Assert.True(AudioManagerScript.Instance.soundSource.mute);
        Assert.Equal(0.2f, AudioManagerScript.Instance.musicSource.volume, 4);
        Assert.Equal(0.4f, Find("Main").GetComponent<Slider>().value);
    }
}

public class HawkSampleJobs : GameTest
{
    /// <summary>
    /// Each test here begins in Hawk Sample, one 0.1 s wait after Start is clicked.
    /// </summary>
    public HawkSampleJobs() => Do("click Start", "wait 0.1");

    static float HawkY => Find("Hawk").transform.position.y;

    [Fact]
    public void Job5_TriggerLiftsTheHawkAndAGoalFlapScores()
    {
        Do("trigger 0.2 0.6", "wait 0.1");
        Assert.Equal(Scenes.HawkStartY + 3, HawkY, 4);
        Assert.Equal("goal line met", SpriteOf("Goal"));
        Assert.Equal(1, Plays("goal"));
        Do("trigger 0 0", "wait 0.1");
        Assert.Equal("Score: 1", Score);
        // With both triggers at 0 the hawk returns exactly to its starting height.
        Assert.Equal(Scenes.HawkStartY, HawkY);
        Assert.Equal("goal line", SpriteOf("Goal"));
    }

    [Fact]
    public void Job6_FiveGoalFlapsDropACoinThatTheHawkTakes()
    {
        for (int i = 0; i < 5; i++) Flap(0.8f);
        GameObject coin = Assert.Single(All("Coin(Clone)"));
        // Precision 0 rounds to a whole number, so the coin only has to start near y 5.
        Assert.Equal(5, coin.transform.position.y, 0);
        Assert.Equal(new[] { "coin 2", "coin 3", "coin 4", "coin 1", "coin 2" }, SpritesOver("Coin(Clone)", 40).Take(5));
        Do("wait 3");
        // Three seconds later the coin has fallen to between 0.7 and 0.75.
        Assert.InRange(coin.transform.position.y, 0.7f, 0.75f);
        Do("trigger 1 0", "wait 0.1");
        Assert.Equal("Score: 10", Score);
        Assert.Equal(1, Plays("coin"));
        Assert.Empty(All("Coin(Clone)"));
    }

    [Fact]
    public void Job7_CloudsFillTheSkyDriftLeftAndGoPastTheEdge()
    {
        // A new load's first frame holds the clouds across the screen and the first batch, and no later one.
        SceneManager.LoadScene("Hawk Sample");
        // After the new load, the clone count must fit one batch of clouds across the screen and
        // the first spawned batch, between 4 and 13.
        Do("wait 0.0334");
        GameObject[] clouds = All("Cloud(Clone)");
        Assert.InRange(clouds.Length, 3 + 1, 9 + 4);
        Do("wait 0.0167");
        Assert.All(clouds, c => Assert.Matches("cloud [123]", c.GetComponent<SpriteRenderer>().sprite.name));
        Assert.Contains(clouds, c => c.transform.position.x < 8.8f);
        float x = clouds[0].transform.position.x;
        Do("wait 1");
        // Clouds drift left at about 2 units a second, checked to one decimal place.
        Assert.Equal(x - 2, clouds[0].transform.position.x, 1);
        Do("wait 11");
        Assert.NotEmpty(All("Cloud(Clone)"));
        Assert.All(All("Cloud(Clone)"), c => Assert.InRange(c.transform.position.x, -10.95f, 10.9f));
        // The background made by this reload has scrolled 0.1 a second over the roughly 12 s of
        // waits since, compared to two decimals.
        Assert.Equal(0.1f * 12.03f, Find("Background").GetComponent<SpriteRenderer>().material.mainTextureOffset.x, 2);
    }

    [Fact]
    public void Job8_HawkAnimatesLeavesATrailAndTheGoalSpansTheScreen()
    {
        Assert.Equal(new[] { "hawk 1", "hawk 2", "hawk 3", "hawk 4", "hawk 3", "hawk 2", "hawk 1" },
            SpritesOver("Hawk", 80).SkipWhile(s => s != "hawk 1").Take(7));
        Do("wait 3");
        GameObject[] trail = All("Trail(Clone)");
        Assert.InRange(trail.Length, 38, 42);
        Assert.All(trail, t => Assert.InRange(t.transform.position.x, -10, 0));
        int[] orders = trail.Select(t => t.GetComponent<SpriteRenderer>().sortingOrder).ToArray();
        // All lists the trail in the order the pieces were made, so each newer piece must have an
        // equal or lower sortingOrder than the one made before it.
        Assert.Equal(orders.OrderByDescending(o => o), orders);
        // 5 × 2 × 16/9 ≈ 17.778, compared to three decimals.
        Assert.Equal(5 * 2 * 16 / 9f, Find("Goal").transform.localScale.x, 3);
    }

    [Fact]
    public void Job9_PauseMenuStopsTimeRestartsAndExitsToTheMenu()
    {
        Flap(0.8f);
        Do("key Escape");
        Assert.NotNull(Find("Resume"));
        float time = Time.time;
        // While paused, Time.Advance scales each frame by a timeScale of 0, so Time.time does not
        // move.
        Do("click Pause", "wait 1");
        Assert.Equal(time, Time.time);
        Do("click Resume", "wait 1");
        Assert.True(Time.time > time + 0.9f);
        Do("click Restart", "wait 0.1");
        Assert.Equal("Score: 0", Score);
        Assert.Null(Find("Resume"));
        Do("key Escape", "click Exit");
        Assert.Equal("Main Menu", SceneManager.GetActiveScene().name);
        // Two plays: one at start-up and one on returning to the menu.
        Assert.Equal(2, Plays("main-menu music"));
    }
}

public class ComponentJobs : GameTest
{
    [Fact]
    public void Job10_AspectRatioMaintainerSizesTheCameraAndTheScreen()
    {
        Screen.SetResolution(640, 400, false);
        new GameObject("Narrow").AddComponent<AspectRatioMaintainer>();
        Do("wait 0.02");
        // A new maintainer is added for each resolution, and the test waits one frame for it to
        // act.
        Assert.Equal(240, Camera.main.orthographicSize);
        Assert.Equal((720, 480, true), (Screen.width, Screen.height, Screen.fullScreen));

        Screen.SetResolution(1280, 720, false);
        new GameObject("Wide").AddComponent<AspectRatioMaintainer>();
        Do("wait 0.02");
        Assert.Equal(202.5f, Camera.main.orthographicSize);
    }

    [Fact]
    public void Job11_ScrollingBackgroundMovesTheOffsetSmoothlyOverASecond()
    {
        ScrollingBackground background = Attach<ScrollingBackground>();
        Do("wait 0.02");
        background.MoveBackground(150.5f);
        Do("wait 0.5");
        // Halfway through the second, the offset is about 25.25; precision 0 compares whole
        // numbers only. By 1.1 s it has settled at exactly 50.5.
        Assert.Equal(25.25f, background.GetComponent<Renderer>().material.mainTextureOffset.x, 0);
        Do("wait 0.6");
        Assert.Equal(50.5f, background.GetComponent<Renderer>().material.mainTextureOffset.x);
    }

    [Fact]
    public void Job12_MCMovementShowsFpsFramesASecondAndANewCallStopsTheLast()
    {
        MCMovement movement = Attach<MCMovement>();
        movement.sprites = Enumerable.Range(0, 10).Select(i => new Sprite("mc " + i, 1, 1)).ToArray();
        Do("wait 0.02");
        movement.StartAnimation(4);
        // At 4 frames a second, the first change comes at 0.25 s, so after 0.3 s the sprite is "mc
        // 1".
        Do("wait 0.3");
        Assert.Equal("mc 1", movement.GetComponent<SpriteRenderer>().sprite.name);
        movement.StartAnimation(10);
        // The new call shows "mc 2" at once, with no frame run in between.
        Assert.Equal("mc 2", movement.GetComponent<SpriteRenderer>().sprite.name);
        Do("wait 2");
        Assert.Equal("mc 1", movement.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void Job13_TESTDrawsACheckerboardOverTheCameraView()
    {
        TEST test = Attach<TEST>();
        Do("wait 0.02");
        Material material = test.GetComponent<Renderer>().material;
        Assert.Equal("Unlit/Texture", material.shader.name);
        Texture2D texture = Assert.IsType<Texture2D>(material.mainTexture);
        Assert.Equal((512, 512, TextureWrapMode.Repeat, FilterMode.Point), (texture.width, texture.height, texture.wrapMode, texture.filterMode));
        // Squares are 32 pixels: (31,31) lies in square (0,0), which is yellow; (32,0) is in
        // square (1,0), black. At 511, 511 / 32 = 15, so (0,511) lies in square (0,15), black, and
        // (511,511) in (15,15), yellow.
        Assert.Equal(Color.yellow, texture.GetPixel(31, 31));
        Assert.Equal(Color.black, texture.GetPixel(32, 0));
        Assert.Equal(Color.black, texture.GetPixel(0, 511));
        Assert.Equal(Color.yellow, texture.GetPixel(511, 511));
        Assert.Equal(new Vector3(10 * 16 / 9f, 10, 1), test.transform.localScale);
    }
}
