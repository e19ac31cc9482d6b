/*
 * Checks single rules behind the job tests, one case each: the theme chosen by AudioManager.i,
 * warnings for unknown sounds, the life and hit timing, bunker totals, which level unlocks which,
 * and the locks on actions. Static state is set directly where the game would take long to reach
 * it. Every test starts from the fresh boot of the Play constructor.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    [Fact]
    public void ThemesFollowIAndUnknownSoundsWarn()
    {
        AudioManager audio = AudioManager.instance;
        // i selects the theme: 2 police, 0 gameplay, 3 menu. Both 1 and the out-of-range 7 leave
        // no theme playing.
        foreach (var (i, theme) in new[] { (2, "ThemePolice"), (1, "none"), (7, "none"), (0, "ThemeGameplay"), (3, "ThemeMenu") })
        {
            audio.i = i;
            audio.CheckTheme();
            Assert.Equal(theme, Example.Theme());
        }
        Engine.Lines.Clear();
        audio.Play("Klaxon");
        audio.MuteTheme("Klaxon");
        // Play and MuteTheme each print one warning for an unknown name, and nothing else is
        // printed.
        Assert.Equal(new[] { "warning: Sound: Klaxon not found!", "warning: Sound: Klaxon not found!" }, Engine.Lines);
    }

    [Fact]
    public void ALifeAHitTwoSecondsApartAndNoCatchWithoutLife()
    {
        StartLevel(1);
        var stats = Get<PlayerStats>("Joe");
        stats.damageHealth();
        // A second hit at once costs nothing, so life goes from 3 to 2 only. Each later hit lands
        // after waiting 2.1 s.
        stats.damageHealth();
        Assert.Equal(2, stats.playerLife);
        Do("wait 2.1");
        stats.damageHealth();
        Assert.Equal(1, stats.playerLife);
        Do("wait 2.1");
        stats.damageHealth();
        Assert.Equal(0, stats.playerLife);
        Assert.Contains("Lost heart 3: shown", Engine.Lines);

        // With no life left, a catch no longer plays the caught animation.
        stats.isPlayerCaught = true;
        Do("wait 0.5");
        Assert.False(stats.playingCaughtAnim);
    }

    [Fact]
    public void TheLastLifeLostPlaysTheDefeat()
    {
        StartLevel(1);
        // Starting on one life means the next catch is the defeat.
        Get<PlayerStats>("Joe").playerLife = 1;
        GetSeen();
        var lines = Do("wait 10");
        Assert.Contains("Joe animation: isDefeated", lines);
        Assert.Contains("Confusion: shown", lines);
        Assert.Contains("Defeat canvas: shown", lines);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void TotalsFallWhenACrateLeavesAndTheDoorWaitsForTheMinimums()
    {
        StartLevel(1);
        var bunker = Get<BunkerCrateManager>("Bunker");
        TakeFoodCrate();
        Walk("0 -1", "0.5");
        // The food crate's 3 is counted while it is carried inside the bunker. It drops back to 0
        // when the crate is carried out again.
        Assert.Equal(3, bunker.totalFoodStats);
        Walk("0 1", "0.5");
        Assert.Equal(0, bunker.totalFoodStats);
        // The light, once lit, stays lit.
        Assert.True(bunker.jaugesHUD.lightFood.activeSelf);

        Walk("0 -1", "0.7");
        // With the totals unmet, clicking the bunker door only logs the attempt. There is no
        // victory and no unlock.
        var lines = Do("click 1", "wait 2");
        Assert.Contains("log: Player try OpenDoor", lines);
        Assert.DoesNotContain("sound: Victoire", lines);
        Assert.False(GameManager.unlockLevel2);
    }

    [Fact]
    public void OnlyTheMarkedLevelUnlocksTheNext()
    {
        foreach (var (level, unlock3) in new[] { (2, true), (3, false) })
        {
            StartLevel(level);
            // StartLevel sets the flags it needs, so they are cleared here. This way only Victoire
            // decides them: winning level 2 unlocks level 3, and winning level 3 unlocks nothing.
            GameManager.unlockLevel2 = GameManager.unlockLevel3 = false;
            var game = Object.FindObjectOfType<GameManager>();
            game.ReadyForIsolement();
            game.Victoire();
            Assert.False(GameManager.unlockLevel2);
            Assert.Equal(unlock3, GameManager.unlockLevel3);
            // Going back to the main menu lets the next loop's StartLevel begin from there.
            Do("hold escape", "release escape", "button Main menu");
        }
    }

    [Fact]
    public void NoPickUpWhileCrouchingAndNoCrouchOrDoorWhileCarrying()
    {
        StartLevel(1);
        Walk("0 1", "0.4");
        // A crouching player cannot pick up. A carrying player cannot crouch, and the door shows
        // red and stays shut.
        Do("hold left ctrl", "click 1", "wait 1");
        Assert.False(Hands.isHolding);
        Do("release left ctrl", "click 1", "wait 1", "hold left ctrl");
        Assert.True(Hands.isHolding);
        Assert.False(Get<ThirdPersonController>("Joe").isCrouch);

        Do("release left ctrl");
        var lines = Walk("1 0", "1.1");
        Assert.Contains("Garden door outline: red", lines);
        Do("click 0", "wait 1");
        Assert.False(Get<OpenDoor>("Garden door").isOpen);
    }

    [Fact]
    public void TheRemoteSwitchLocksForFiveSeconds()
    {
        StartLevel(1);
        Walk("1 0", "0.55");
        Do("click 0", "wait 4");
        // 4 s after a use the switch still ignores clicks. At 5.1 s it works again.
        Assert.DoesNotContain("sound: Switch click", Do("click 0"));
        Do("wait 1.1");
        Assert.Contains("sound: Switch click", Do("click 0"));
    }

    [Fact]
    public void WalkersStandStillDuringAnActionOrACatch()
    {
        StartLevel(1);
        // While inAction is set, the player neither moves from x = 0 nor crouches.
        Hands.inAction = 1;
        Walk("1 0", "0.5");
        Do("hold left ctrl");
        Assert.Equal(0, Hands.transform.position.x, 3);
        Assert.False(Get<ThirdPersonController>("Joe").isCrouch);

        Do("hold escape", "release escape", "button Main menu", "button Credits");
        var walker = Get<PlayerMouvement>("Walker");
        // The Credits walker also freezes when a PlayerStats on the same object reports the caught
        // animation. The component is disabled so that its Update does not run.
        var stats = walker.gameObject.AddComponent<PlayerStats>();
        stats.enabled = false;
        stats.playingCaughtAnim = true;
        Walk("1 0", "0.5");
        Assert.Equal(0, walker.transform.position.x, 3);
    }

    [Fact]
    public void ACaughtPlayersDoorShuts()
    {
        StartLevel(1);
        Walk("1 0", "0.9");
        Walk("0 1", "0.35");
        Do("click 0", "wait 0.6");
        var door = Get<OpenDoor>("Garden door");
        Assert.True(door.isOpen);
        // Marking the player as caught shuts an open door within 0.1 s.
        Get<PlayerStats>("Joe").isPlayerCaught = true;
        Do("wait 0.1");
        Assert.False(door.isOpen);
    }
}
