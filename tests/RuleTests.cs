/*
 * Each test reuses GameTest's command helpers. FlapRules starts every test in Hawk Sample after
 * one 0.1 s wait, while SoundRules stays on the main menu.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the flap, coin, pause and sound jobs rest on.
public class FlapRules : GameTest
{
    public FlapRules() => Do("click Start", "wait 0.1");

    [Fact]
    public void AFlapUnder60PercentScoresNothingAndResetsTheStreak()
    {
        for (int i = 0; i < 4; i++) Flap(0.8f);
        Flap(0.55f);
        for (int i = 0; i < 4; i++) Flap(0.8f);
        // 4 + 0 + 4 = 8 points: the weak fifth flap breaks the run, and neither run of four
        // reaches the fifth goal flap that drops a coin.
        Assert.Equal("Score: 8", Score);
        Assert.Empty(All("Coin(Clone)"));
    }

    [Fact]
    public void TheGoalSoundPlaysOnceAFlapHoweverLongItIsHeld()
    {
        // Raising the trigger further while it is held does not count as a new flap.
        Do("trigger 0.7 0", "wait 1", "trigger 1 0", "wait 1");
        Assert.Equal(1, Plays("goal"));
    }

    [Fact]
    public void AFlapCountsAgainOnlyAfterTheTriggerFellUnder30Percent()
    {
        // The trigger falls only to 0.45, not under 0.3, so the next rise to 0.8 must not score.
        Do("trigger 0.8 0", "wait 0.1", "trigger 0.45 0", "wait 0.1");
        Assert.Equal("Score: 1", Score);
        Do("trigger 0.8 0", "wait 0.1", "trigger 0.35 0", "wait 0.1");
        Assert.Equal("Score: 1", Score);
        // Dropping to 0.2 rearms the flap, so the next full flap scores the second point.
        Do("trigger 0.2 0", "wait 0.1");
        Flap(0.8f);
        Assert.Equal("Score: 2", Score);
    }

    [Fact]
    public void ACoinNotTakenIsGoneAfter10Seconds()
    {
        for (int i = 0; i < 5; i++) Flap(0.8f);
        // At 9.8 s the coin is still there, and by 10.1 s it is gone. The score stays at 5, one
        // point for each flap with no coin bonus.
        Do("wait 9.8");
        Assert.Single(All("Coin(Clone)"));
        Do("wait 0.3");
        Assert.Empty(All("Coin(Clone)"));
        Assert.Equal("Score: 5", Score);
    }

    [Fact]
    public void ASecondEscapeHidesThePauseMenu()
    {
        Do("key Escape", "key Escape");
        Assert.Null(Find("Pause Menu"));
        // Once hidden, the pause menu's Resume button is no longer found as an active object.
        Do("click Resume");
        Assert.Null(Find("Resume"));
    }

    [Fact]
    public void WithNoGamepadTheHawkStaysWhereItIs()
    {
        // No trigger command is given, so the hawk does not leave its starting spot.
        Do("wait 2");
        Assert.Equal(new Vector3(0, Scenes.HawkStartY, 0), Find("Hawk").transform.position);
        Assert.Equal("Score: 0", Score);
    }
}

public class SoundRules : GameTest
{
    [Fact]
    public void MainMuteSilencesBothSourcesAndItsUnmuteKeepsTheirOwnMutes()
    {
        AudioManagerScript audio = AudioManagerScript.Instance;
        // Muting Main after Music mutes both sources. Unmuting Main then brings back each source's
        // own mute: the music stays muted and the sound plays.
        Do("wait 0.1", "click Music", "click Main");
        Assert.True(audio.musicSource.mute && audio.soundSource.mute);
        Assert.Equal("sound on", Find("Sound").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("click Main");
        Assert.True(audio.musicSource.mute);
        Assert.False(audio.soundSource.mute);
    }
}
