/*
 * Drives the level-select map, one regular level and a level finish through key taps, steps and
 * contacts, then checks positions, velocities, sounds, static game state and the save file. Each
 * test first sets the static progress or ground fields it depends on, because static fields keep
 * whatever an earlier test left in them. The step counts in the asserts fix how long each delay in
 * the game lasts.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MapTests : SceneTest
{
    /// <summary>
    /// The map marker is the player object's x position.
    /// </summary>
    static float MarkerX => Find("/Player").transform.position.x;

    /// <summary>
    /// Sets the four completion flags and the last launched level, which the level-select scene is
    /// expected to read when it loads.
    /// </summary>
    static void Progressed(bool l1, bool l2, bool l3, bool l4, int lastLevel)
    {
        (Progress.Level1Completed, Progress.Level2Completed, Progress.Level3Completed, Progress.Level4Completed) = (l1, l2, l3, l4);
        Progress.LastLevelLaunched = lastLevel;
    }

    /// <summary>
    /// With only level 1 done and level 1 last played, the marker starts on slot 1 at x −4. One tap
    /// right reaches slot 2 at x 0; a second tap is refused and plays no move sound, so slots past
    /// the first unfinished level stay locked. Only the medal of the finished level is shown.
    /// </summary>
    [Fact]
    public void MarkerMovesWithinTheUnlockedSlotsAndLaunchesTheLevel()
    {
        Progressed(true, false, false, false, 1);
        Host.Load("LevelSelect");
        Host.Step();
        Assert.Equal(-4f, MarkerX);
        Assert.True(Get<SpriteRenderer>("/Medals/Medal1").enabled);
        Assert.False(Get<SpriteRenderer>("/Medals/Medal2").enabled);

        Host.Tap("right");
        Assert.Equal(0f, MarkerX);
        Host.Tap("right");
        Assert.Equal(0f, MarkerX);
        Assert.Equal(1, Sounds("move"));

        Host.Tap("return");
        Assert.Equal("Level2", Host.SceneName);
    }

    [Fact]
    public void SlotZeroLaunchesNothingTheCostumeSwapsAfterLevelFourAndEscapeLeaves()
    {
        // A last launched level of 0 puts the marker on slot 0, where return keeps the scene; with
        // level 4 unfinished the shift hint is hidden and shift leaves the costume off.
        Progressed(true, true, true, false, 0);
        Host.Load("LevelSelect");
        Host.Tap("return");
        Assert.Equal("LevelSelect", Host.SceneName);
        Assert.False(Get<SpriteRenderer>("/shift").enabled);
        Host.Tap("left shift");
        Assert.False(Progress.EnBedaineActivated);

        // With all four done and level 4 last played, the marker sits at x 8, four units a slot on
        // from slot 2 at x 0; shift then swaps the animator controller and leaves isMoving set.
        Progressed(true, true, true, true, 4);
        Host.Load("LevelSelect");
        Host.Tap("left shift");
        Assert.Equal(8f, MarkerX);
        Assert.True(Progress.EnBedaineActivated);
        Assert.Equal("HeroEnBedaine", Get<Animator>("/Player").runtimeAnimatorController.name);
        Assert.True(Get<Animator>("/Player").GetBool("isMoving"));

        Host.Tap("escape");
        Assert.Equal("TitleScreen", Host.SceneName);
    }
}

public class LevelPlayTests : SceneTest
{
    static GameObject Player => Find("/Player/Character");
    static Rigidbody2D Body => Player.GetComponent<Rigidbody2D>();

    /// <summary>
    /// isGrounded is static, so it is set before loading to make the first jump a ground jump
    /// whatever an earlier test left.
    /// </summary>
    static void StartLevel()
    {
        GroundCheck.isGrounded = true;
        Host.Load("Level1");
        Host.Step();
    }

    [Fact]
    public void PlayerRunsFlipsAndJumpsOnceMoreInTheAir()
    {
        StartLevel();
        // Holding left for one step is enough for the full run speed of 7 and a flipped sprite.
        Host.Press("left");
        Host.Step();
        Host.Release("left");
        Assert.Equal(-7f, Body.velocity.x);
        Assert.True(Player.GetComponent<SpriteRenderer>().flipX);

        Host.Tap("space");
        Assert.Equal(23f, Body.velocity.y);
        Host.Step();
        // Once the ground check leaves the floor, the first tap is the air jump (jump_1) and the
        // second finds none left, so each jump sound plays once.
        Host.Touch(Find("/Player/Character/GroundCheck"), Find("/Floor"), "Exit");
        Host.Tap("space");
        Host.Tap("space");
        Assert.Equal(1, Sounds("jump_0"));
        Assert.Equal(1, Sounds("jump_1"));
    }

    [Fact]
    public void HazardsAndEnemiesHurtAndSoapHeals()
    {
        StartLevel();
        // Half a unit below the player, the spike hits on the next step: knockback of 9 sideways
        // and 20 up.
        Find("/MapObject/Spike").transform.position = Player.transform.position + new Vector3(0, -0.5f, 0);
        Host.Step();
        Assert.Equal(1, Sounds("ouch"));
        Assert.Equal(9f, System.Math.Abs(Body.velocity.x));
        Assert.Equal(20f, Body.velocity.y);
        // Moved out of reach so it cannot hit again while the 26 steps of hurt time pass.
        Find("/MapObject/Spike").transform.position = new Vector3(-50, 0, 0);
        Host.Step(26);
        Assert.Equal(2, Health.HP);
        Assert.True(Movement.playerCanMove);
        Assert.Equal("life_2", Get<Image>("/UI/Health/Image").sprite.name);

        Host.Touch(Player, Find("/MapObject/Enemy"));
        Host.Step(25);
        Assert.Equal(1, Health.HP);

        // The soap heals one point and is parked at x −100 instead of being destroyed, which lets
        // the last assert still find it.
        Host.Touch(Find("/MapObject/LifeSoap"), Player);
        Assert.Equal(2, Health.HP);
        Assert.Equal(1, Sounds("dames"));
        Assert.Equal(-100f, Find("/MapObject/LifeSoap").transform.position.x);
    }

    [Fact]
    public void DeathOpensTheRetryMenuThatWrapsAndReloadsOrLeaves()
    {
        StartLevel();
        Health.HP = 0;
        Host.Step();
        Assert.True(Player.GetComponent<Animator>().GetBool("isDead"));
        Assert.Equal("music_dead", Movement.backgroundMusic.clip.name);
        // The retry entry stays hidden for 60 steps after the death step, then shows selected in
        // cyan.
        Assert.False(Get<Image>("/UI/Menu/Retry").enabled);
        Host.Step(60);
        Assert.True(Get<Image>("/UI/Menu/Retry").enabled);
        Assert.Equal(Color.cyan, Get<Image>("/UI/Menu/Retry").color);

        // Up from Retry wraps to Title; down returns to Retry, whose return reloads, so Level1 has
        // been loaded twice, once by StartLevel.
        Host.Tap("up");
        Assert.Equal(Color.cyan, Get<Image>("/UI/Menu/Title").color);
        Host.Tap("down");
        Host.Tap("return");
        Assert.Equal(2, Host.Log.FindAll(l => l == "load Scenes/Level1").Count);

        Host.Step();
        Health.HP = 0;
        // 61 steps cover the death step plus the 60 before the menu shows.
        Host.Step(61);
        Host.Tap("down");
        Host.Tap("return");
        Assert.Equal("TitleScreen", Host.SceneName);
    }

    [Fact]
    public void GivingUpTimingOutAndFallingKill()
    {
        StartLevel();
        // Escape gives up at once, setting HP to −1.
        Host.Tap("escape");
        Assert.Equal(-1, Health.HP);

        StartLevel();
        var timer = Get<Timer>("/UI/Timer");
        // With 2 left, the timer drops to 1 on the 60th step; the 0 digit shows on step 121 and
        // the player dies on step 122.
        timer.timeRemaining = 2;
        Host.Step(59);
        Assert.Equal(2, timer.timeRemaining);
        Host.Step();
        Assert.Equal(1, timer.timeRemaining);
        Host.Step(60);
        Assert.Equal(1, timer.timeRemaining);
        Host.Step();
        Assert.Equal("0", Get<Image>("/UI/Timer/2").sprite.name);
        Host.Step();
        Assert.Equal(-1, Health.HP);

        StartLevel();
        // At y −20 the camera holds at y −11 although it is a child of the character, the fall
        // kills at once, and the death menu takes input 60 steps later.
        Player.transform.position = new Vector3(0, -20, 0);
        Host.Step();
        Assert.Equal(-11f, Find("/Player/Character/Main Camera").transform.position.y);
        Assert.Equal(-1, Health.HP);
        Host.Step(60);
        Assert.True(Health.deathMenuNavigation);
    }
}

public class LevelCompletionTests : SceneTest
{
    [Fact]
    public void FinishingALevelWalksOffSavesAndTheTitleReadsItBack()
    {
        (Progress.Level1Completed, Progress.Level2Completed, Progress.Level3Completed, Progress.Level4Completed) = (false, false, false, false);
        Host.Load("Level3");
        Host.Step();
        GameObject player = Find("/Player/Character");
        // After touching the goal the character walks on: by step 152 the banner shows with x near
        // 12, and 370 steps later the flag is saved and level select is loaded.
        Host.Touch(Find("/LevelComplete"), player);
        Host.Step(152);
        Assert.True(Get<Image>("/UI/Level/LevelComplete").enabled);
        Assert.InRange(player.transform.position.x, 12f, 12.1f);
        Host.Step(100 + 270);
        Assert.True(Progress.Level3Completed);
        Assert.Equal("LevelSelect", Host.SceneName);
        // The save holds the four flags in level order, joined by #SAVE-VALUE#.
        Assert.Equal("False#SAVE-VALUE#False#SAVE-VALUE#True#SAVE-VALUE#False", File.ReadAllText(Application.dataPath + "/save.dames"));

        // Clearing the flag in memory and loading the title shows that the title screen reads it
        // back from the file.
        Progress.Level3Completed = false;
        Host.Load("TitleScreen");
        Host.Step();
        Assert.True(Progress.Level3Completed);
    }
}
