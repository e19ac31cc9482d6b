/*
 * Plays each feature of the game from a fresh boot through the text commands of the Play base, and
 * checks the scene, static flags, components and printed lines that result. Each test is driven by
 * Do and Walk, which clear and return Engine.Lines. A test therefore asserts on the lines printed
 * by its own last call, unless it gathers them itself. Get finds one component by object name and
 * fails if there are none or several.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job of JOBS.md, played from the start.</summary>
public class JobTests : Play
{
    [Fact]
    public void MenuNavigation()
    {
        // Play opens the level select, and Back returns to the main menu, so Credits can then be
        // reached from there.
        Do("button Play");
        Assert.Equal("LevelSelect", Scene);
        Do("button Back", "button Credits");
        Assert.Equal("Credits", Scene);
        Do("button Back");
        Assert.Equal("MainMenu", Scene);
        // Assert.Contains on the returned list needs a printed line that is exactly "quit", not
        // one that merely contains it.
        Assert.Contains("quit", Do("button Quit"));
        Assert.True(Engine.quitRequested);
    }

    [Fact]
    public void LevelSelectAndUnlocks()
    {
        Do("button Play");
        // Level 2 starts locked, so clicking it only prints this notice. That line does not start
        // with "error", so Do's own check still passes.
        Assert.Contains("no button \"Level 2\" to click", Do("button Level 2"));
        Do("button Level 1");
        Assert.Equal("Test_Level01", Scene);
        Assert.True(MainMenu.isInLevel1);

        GameManager.unlockLevel2 = true;
        // The level select only shows the new unlock after it is entered again. So the tutorial is
        // skipped, the game is paused, and it goes back through the main menu before Play.
        Do("button Skip", "hold escape", "release escape", "button Main menu", "button Play");
        Assert.True(Get<Button>("Level 2").interactable);
        // An unlocked level button is both clickable and tinted white. Level 3 stays locked
        // because only the level 2 flag was set.
        Assert.Equal(Color.white.ToString(), Get<Image>("Level 2").color.ToString());
        Assert.False(Get<Button>("Level 3").interactable);
        Do("button Level 2");
        Assert.Equal("Test_Level02", Scene);
        Assert.True(MainMenu.isInLevel2 && !MainMenu.isInLevel1);
    }

    [Fact]
    public void DeveloperCheat()
    {
        // From the main menu, key 9 unlocks both later levels. Inside a level the same key opens
        // the level select instead, as DeveloperKeys shows.
        Do("press 9");
        Assert.True(GameManager.unlockLevel2 && GameManager.unlockLevel3);
    }

    [Fact]
    public void MusicAndSounds()
    {
        AudioManager first = AudioManager.instance;
        Assert.Equal("ThemeMenu", Example.Theme());
        StartLevel(1);
        // The AudioManager survives the scene change as the same object, and no second copy is
        // left behind. The theme still switches from menu to gameplay.
        Assert.Same(first, AudioManager.instance);
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Equal("ThemeGameplay", Example.Theme());
        first.Play("Victoire");
        Assert.Contains("sound: Victoire", Engine.Lines);
    }

    [Fact]
    public void ThirdPersonWalkingAndCrouch()
    {
        StartLevel(1);
        // The player starts at x = 0, so 0.5 s along x ending between 4 and 6 means roughly 8 to
        // 12 units per second. z stays at about 5 to one decimal.
        Walk("1 0", "0.5");
        Vector3 p = Hands.transform.position;
        Assert.InRange(p.x, 4, 6);
        Assert.Equal(5, p.z, 1);

        // Turned a quarter, the camera makes "forward" run along x.
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        Walk("0 1", "0.5");
        // After the 90° yaw, the same 0.5 s moves x forward by another 4 to 6 units from p.
        Assert.InRange(Hands.transform.position.x, p.x + 4, p.x + 6);

        Assert.Contains("Joe animation: isCrouch", Do("hold left ctrl"));
        var controller = Get<ThirdPersonController>("Joe");
        Assert.True(controller.isCrouch);
        // Holding left ctrl sets the crouch flag and drops walkSpeed to 5. Releasing it clears the
        // flag.
        Assert.Equal(5, controller.walkSpeed);
        Do("release left ctrl");
        Assert.False(controller.isCrouch);
    }

    [Fact]
    public void RigidbodyWalkingAndCrouch()
    {
        // The Credits scene holds a separate Rigidbody walker, which is tested here apart from the
        // level's player.
        Do("button Credits");
        var walker = Get<PlayerMouvement>("Walker");
        Walk("1 0", "0.5");
        // In 0.5 s the walker covers 3.5 to 4.5 units, so about 7 to 9 units per second.
        Assert.InRange(walker.transform.position.x, 3.5f, 4.5f);
        Do("hold left ctrl");
        Assert.True(walker.isCrouch);
        // Crouching shrinks the capsule collider to height 1 and the speed to 5.
        Assert.Equal(1, walker.GetComponent<CapsuleCollider>().height);
        Assert.Equal(5, walker.speed);
    }

    [Fact]
    public void CratesHighlightPickUpAndDrop()
    {
        StartLevel(1);
        // 0.4 s forward brings the food crate into reach, so it gets a green outline and its icon.
        var lines = Walk("0 1", "0.4");
        Assert.Contains("Food crate outline: green", lines);
        Assert.Contains("Food crate icon: shown", lines);
        Do("click 1", "wait 1");
        Assert.True(Hands.isHolding);
        GameObject crate = Hands.selectedObject;
        Assert.Equal("Food crate", crate.name);
        Walk("0 1", "0.1");
        // While held, the crate follows the hold point, matching its z to three decimals after a
        // short step.
        Assert.Equal(Hands.objectPos.position.z, crate.transform.position.z, 3);
        // A drop needs a longer wait than a pick-up. Afterwards the crate is unparented and rests
        // at y = 0.
        Do("click 1", "wait 1.5");
        Assert.False(Hands.isHolding);
        Assert.Null(crate.transform.parent);
        Assert.Equal(0, crate.transform.position.y, 3);

        // Dropped beside the drink crate: leaving it for the drink crate keeps that one selected.
        Walk("0 1", "0.25");
        Do("click 1", "wait 1");
        Assert.True(Hands.isHolding);
        Assert.Equal("Drink crate", Hands.selectedObject.name);
    }

    [Fact]
    public void BunkerSuppliesAndGauges()
    {
        StartLevel(1);
        var lines = FillBunker();
        var bunker = Get<BunkerCrateManager>("Bunker");
        // FillBunker carries all three crates in, and each total ends at 3. The fuel gauge slider
        // mirrors the fuel total.
        Assert.Equal((3, 3, 3), (bunker.totalFoodStats, bunker.totalDrinkStats, bunker.totalFuelStats));
        Assert.Equal(3, Get<Slider>("Fuel gauge").value);
        Assert.True(Get<JaugeManager>("Gauges").lightFood.activeSelf && bunker.jaugesHUD.lightRess.activeSelf);
        Assert.Contains("Bunker door animation: isOpening", lines);
        Assert.Contains("sound: Ressource", lines);
    }

    [Fact]
    public void WinALevel()
    {
        StartLevel(1);
        FillBunker();
        // After the third trip, 0.3 s back brings the player to the bunker door. Clicking it with
        // every total met wins the level.
        Walk("0 -1", "0.3");
        var lines = Do("click 1", "wait 2");
        Assert.Contains("sound: Victoire", lines);
        Assert.Contains("Joe model: hidden", lines);
        Assert.Contains("Victory canvas: shown", lines);
        // Winning hides the player, shows the victory canvas and freezes time. Going back to the
        // level select shows that level 2 is now unlocked.
        Assert.Equal(0, Time.timeScale);
        Do("button Main menu", "button Play");
        Assert.True(Get<Button>("Level 2").interactable);
    }

    [Fact]
    public void ResidentsPanicAndPutOutDistractions()
    {
        StartLevel(1);
        var resident = Get<Habitant>("Resident");
        var mower = Get<LawnMoerBehavior>("Lawnmower");
        // 0.65 s diagonally reaches the lawnmower, which click 0 switches on. It is off again
        // within 2 s.
        Walk("1 -1", "0.65");
        Do("click 0");
        Assert.True(mower.isActivated);
        Do("wait 2");
        Assert.False(mower.isActivated);
        Do("wait 2");
        // These two walks bring the player to the resident, who is panicking by then.
        Walk("-1 0", "1");
        Walk("0 1", "1");
        Assert.True(resident.isPanicking);
    }

    [Fact]
    public void PoliceChaseCountDownWalkHomeAndLeave()
    {
        StartLevel(1);
        // Being seen by the resident brings the police and their theme.
        GetSeen();
        Assert.Equal("ThemePolice", Example.Theme());
        var police = Get<PoliceBehavior>("Police");
        // Lines from both walks and the wait are joined, because each Do call clears Engine.Lines.
        // Either timer flag is accepted because the chase may already be over.
        var lines = Walk("0 -1", "1.2").Concat(Walk("1 0", "0.5")).Concat(Do("wait 8")).ToList();
        Assert.True(police.chaseTimerStarted || police.chaseOver);
        Assert.Contains("Chase slider: 2/5", lines);
        Assert.Contains("Garden door animation: IsOpening True", lines);
        Do("wait 8");
        // Unity's bool conversion is false for a destroyed object, so this checks that the police
        // were removed. The station flag and the theme are reset as well.
        Assert.False(police);
        Assert.False(Get<PoliceManager>("Police station").hasSpawnPolice);
        Assert.Equal("ThemeGameplay", Example.Theme());
    }

    [Fact]
    public void CaughtLosesOneHeartAndTheCrate()
    {
        StartLevel(1);
        TakeFoodCrate();
        // Carrying the food crate, 0.6 s left puts the player in the resident's view.
        Walk("-1 0", "0.6");
        var lines = Do("wait 10");
        // The whistle plays to its end, then again while the player stays in view.
        Assert.Equal(2, lines.Count(line => line == "sound: Whistle"));
        Assert.False(Hands.isHolding);
        Assert.Contains("Lost heart 1: shown", lines);
        Assert.Contains("Fade out: shown", lines);
        Assert.DoesNotContain("Lost heart 2: shown", lines);
        Assert.Equal("ThemeGameplay", Example.Theme());
        // Only the first of the three hearts is lost. The crate is dropped, and the player is put
        // back at the bunker position in z.
        Assert.Equal(2, Get<PlayerStats>("Joe").playerLife);
        Assert.Equal(Get<PlayerStats>("Joe").playerBunkerPos.position.z, Hands.transform.position.z, 1);
    }

    [Fact]
    public void DistractionsByHand()
    {
        StartLevel(1);
        // 1.6 s left, then 0.35 s forward, brings the barbecue into reach with a green outline.
        Walk("-1 0", "1.6");
        var lines = Walk("0 1", "0.35");
        Assert.Contains("BBQ outline: green", lines);
        lines = Do("click 0");
        Assert.Contains("Smoke: shown", lines);
        Assert.Contains("BBQ sizzle: heard", lines);
    }

    [Fact]
    public void RemoteSwitchTurnsOnTheLampPost()
    {
        StartLevel(1);
        // 0.55 s along x reaches the lamp switch. Its outline turns red while the lamp post is on.
        Walk("1 0", "0.55");
        var lines = Do("click 0", "wait 0.1");
        Assert.Contains("sound: Switch click", lines);
        Assert.Contains("Lamp switch outline: red", lines);
        Assert.Contains("Lamp post light: on", lines);
        // The resident walks there and puts it out, which frees the switch.
        lines = Do("wait 4");
        Assert.Contains("Lamp post light: off", lines);
        Assert.Contains("Lamp switch outline: green", lines);
    }

    [Fact]
    public void DoorsOpenAndClose()
    {
        StartLevel(1);
        // 0.9 s along x, then 0.35 s forward, reaches the garden door. Each toggle is given 0.6 s.
        Walk("1 0", "0.9");
        var lines = Walk("0 1", "0.35");
        Assert.Contains("Garden door outline: green", lines);
        var door = Get<OpenDoor>("Garden door");
        Do("click 0", "wait 0.6");
        Assert.True(door.isOpen);
        Do("click 0", "wait 0.6");
        Assert.False(door.isOpen);
        // Opened again after a close.
        lines = Do("click 0", "wait 0.6");
        Assert.True(door.isOpen);
        // Reopening after a close does not print the closing animation state again.
        Assert.DoesNotContain("Garden door animation: IsOpening False", lines);
    }

    [Fact]
    public void TutorialsAndHints()
    {
        // Entering level 1 by its button, not through StartLevel, leaves the tutorial up. Time is
        // frozen and the cursor is free until Skip.
        Do("button Play", "button Level 1");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Assert.Contains("Neighbour panel: shown", Do("button Goal next"));
        Assert.Contains("Police panel: shown", Do("button Neighbour next"));
        Do("button Skip");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);

        // Walking left shows the crouch hint and hides the bunker hint. Walking back hides the
        // crouch hint again, and walking forward hides the crates arrow.
        var lines = Walk("-1 0", "0.5");
        Assert.Contains("Crouch hint: shown", lines);
        Assert.Contains("Bunker hint: hidden", lines);
        Assert.Contains("Crouch hint: hidden", Walk("1 0", "0.5"));
        Assert.Contains("Crates arrow: hidden", Walk("0 1", "0.4"));

        // Once a session: level 1 again starts at once; level 2 has its own tutorial.
        Do("hold escape", "release escape", "button Retry 1");
        Assert.Equal(1, Time.timeScale);
        Do("hold escape", "release escape", "button Retry 2");
        // Retry 2 opens level 2 with its own tutorial, so time stops again. The Play constructor
        // clears both tutorial flags before every test.
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("Distractions panel: shown", Do("button Switch next"));
        Do("button Skip");
        Assert.True(TutoNiveau2.tutorielDone2);
    }

    [Fact]
    public void PauseMenu()
    {
        StartLevel(1);
        Assert.Contains("Pause menu: shown", Do("hold escape", "release escape"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        Do("button Resume");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
        // Retry 3 loads level 3 even though it was never unlocked. Both level flags are cleared
        // there.
        Do("hold escape", "release escape", "button Retry 3");
        Assert.Equal("Test_Level03", Scene);
        Assert.False(MainMenu.isInLevel1 || MainMenu.isInLevel2);
        Do("hold escape", "release escape", "button Main menu");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("ThemeMenu", Example.Theme());
    }

    [Fact]
    public void WinAndLoseScreens()
    {
        StartLevel(2);
        // Defaite is called directly to reach the defeat canvas. Retry then reloads the same level
        // and keeps the level 2 flag.
        Object.FindObjectOfType<GameManager>().Defaite();
        Assert.Contains("Defeat canvas: shown", Engine.Lines);
        Do("button Retry");
        Assert.Equal("Test_Level02", Scene);
        Assert.True(MainMenu.isInLevel2);
        Object.FindObjectOfType<GameManager>().FinishGame();
        Do("button End scene");
        Assert.Equal("EndScene", Scene);
        Do("button Main menu");
        Assert.Equal("MainMenu", Scene);
    }

    [Fact]
    public void DeveloperKeys()
    {
        StartLevel(1);
        // Key 5 moves the police under the dev spot. Keys 1, 2 and 3 spawn food, fuel and drink
        // crates, which are the only boxes with a parent, and the test expects them in that order.
        Do("press 5", "press 1", "press 2", "press 3");
        Assert.Equal("Dev police spot", GameObject.FindGameObjectWithTag("Police").transform.parent.gameObject.name);
        var spawned = GameObject.FindGameObjectsWithTag("Box").Where(box => box.transform.parent != null).Select(box => box.name);
        Assert.Equal(new[] { "Food crate", "Fuel crate", "Drink crate" }, spawned);
        Do("press 0");
        Assert.Equal("MainMenu", Scene);
        Assert.Equal("ThemeMenu", Example.Theme());
        StartLevel(1);
        Do("press 9");
        Assert.Equal("LevelSelect", Scene);
    }

    [Fact]
    public void SceneDressing()
    {
        // Level 3 has no tutorial to skip, so StartLevel goes straight in.
        StartLevel(3);
        GameObject.FindGameObjectWithTag("MainCamera").transform.rotation = Quaternion.Euler(0, 90, 0);
        // Pausing and resuming after the yaw lets the game run frames. After that, the bunker
        // label faces along x.
        Do("hold escape", "release escape");
        Do("button Resume");
        Assert.Equal(1, Get<Billboard>("Bunker label").transform.forward.x, 3);
        Object.FindObjectOfType<GameManager>().FinishGame();
        var lines = Do("button End scene");
        Assert.Contains("Joe animation: isDancing", lines);
        Assert.Contains("Police officer animation: isSad", lines);
        // After FinishGame, the end scene runs with time at normal speed.
        Assert.Equal(1, Time.timeScale);
    }
}
