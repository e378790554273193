/*
 * Plays the home-run mode: stage select, a timed run against the dummy, the flag launch, the
 * distance display, posting a score to the leaderboard server, and the quit of a run that never
 * ends. Board reads a leaderboard back as rank|name|score entries, each ended by a backslash.
 */
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HomeRunTests : SceneTest
{
    static GameObject Player => Find("/Player/Character");

    static string Board(int n) => Fetch("game_HomeRun_Leaderboard.php?obtain=1&homerun=" + n);

    /// <summary>Runs a stage: 20 steps right, 10 steps against the dummy, then the time runs out.</summary>
    static void RunUntilTheTimeIsOut(string stage)
    {
        Host.Load(stage);
        Host.Press("right");
        Host.Step(20);
        Host.Release("right");
        Host.Touch(Player, Find("/MapObject/Dummy"));
        Host.Step(10);
        Host.Touch(Player, Find("/MapObject/Dummy"), "Exit");
        // Ten steps against the dummy give 10 damage, one a step.
        Assert.Equal(10, HomeRunManager.damageReceived);
        Host.Step(600);
        Assert.True(HomeRunManager.HomeRunOver);
    }

    [Fact]
    public void StageSelectCyclesWithWrapAndLoadsTheStage()
    {
        LevelSelection.currentStage = 1;
        Host.Load("HomeRunLevelSelect");
        // From stage 1, left wraps to 3; the picture is hidden on the next step and back three
        // steps later. Two rights go 3 → 1 → 2, every tap playing a sound, so return loads
        // HomeRun2.
        Host.Tap("left");
        Assert.Equal(3, LevelSelection.currentStage);
        Host.Step();
        Assert.Equal("stage3", Get<SpriteRenderer>("/selection").sprite.name);
        Assert.False(Get<SpriteRenderer>("/selection").enabled);
        Host.Step(3);
        Assert.True(Get<SpriteRenderer>("/selection").enabled);
        Host.Tap("right");
        Host.Tap("right");
        Assert.Equal(3, Sounds("pouet"));
        Host.Tap("return");
        Assert.Equal("HomeRun2", Host.SceneName);
    }

    [Fact]
    public void TheFlagLaunchesByTheDamageTheDistanceIsTheScoreAndTheNicknamePostsIt()
    {
        // French culture writes a comma decimal, so the later board check also shows that the
        // score is posted with the invariant period.
        CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
        Serve(1);
        RunUntilTheTimeIsOut("HomeRun2");
        Assert.Null(Find("/UI/LeaderboardForm"));
        Host.Touch(Player, Find("/MapObject/Flag"));
        Host.Touch(Player, Find("/MapObject/Flag"), "Exit");
        // With 10 damage the launch is 2.5 × 2.5 + 10 × 2 = 26.25 along x and −30 along y.
        Assert.Equal(new Vector2(2.5f * 2.5f + 10 * 2, -30), Movement.rb.velocity);
        Host.Step();
        Assert.Null(Find("/Grid/Collider Until Launch"));
        Host.Step(300);
        Assert.True(HomeRunManager.itsOver);
        Assert.Equal(Player.transform.position.x, ScoreCalculator.score, 1);
        // Under fr-FR a score of 123.4 formats as "0123,4": index 3 is the ones digit 3 and index
        // 5 the tenths digit 4, skipping the comma at 4.
        string digits = ScoreCalculator.score.ToString("0000.0");
        Assert.Equal(digits[3].ToString(), Get<Image>("/UI/Distance/3").sprite.name);
        Assert.Equal(digits[5].ToString(), Get<Image>("/UI/Distance/5").sprite.name);
        Assert.True(Get<Image>("/UI/Menu/Retry").enabled);

        Get<Text>("/UI/LeaderboardForm/InputField/Text").text = "ann";
        Player.SendMessage("Submit");
        Host.Step();
        Assert.Equal("Success :)", Get<Text>("/UI/LeaderboardForm/Button/Text").text);
        // Board 2 holds just this entry at rank 1, and 100 steps later the leaderboard scene opens
        // on board 2.
        Assert.Equal("1|ann|" + ScoreCalculator.score.ToString(CultureInfo.InvariantCulture) + "\\", Board(2));
        Host.Step(100);
        Assert.Equal("Leaderboard", Host.SceneName);
        Assert.Equal(2, Leaderboard.whichLeaderboard);
    }

    [Fact]
    public void AnEmptyNicknameSendsNothingAndAFailedPostStaysOnTheForm()
    {
        Serve(1);
        RunUntilTheTimeIsOut("HomeRun");
        // Forcing itsOver brings up the form without a flight; an empty nickname leaves the button
        // at "Send", posts nothing and keeps the scene.
        HomeRunManager.itsOver = true;
        Host.Step();
        Player.SendMessage("Submit");
        Host.Step(200);
        Assert.Equal("Send", Get<Text>("/UI/LeaderboardForm/Button/Text").text);
        Assert.Equal("", Board(1));
        Assert.Equal("HomeRun", Host.SceneName);

        // With the game's server base moved to port 9 on loopback the post is expected to fail,
        // shown as "Error :(" with the scene kept.
        Environment.SetEnvironmentVariable("GAME_SERVER_BASE", "http://127.0.0.1:9");
        Get<Text>("/UI/LeaderboardForm/InputField/Text").text = "ann";
        Player.SendMessage("Submit");
        Host.Step(200);
        Assert.Equal("Error :(", Get<Text>("/UI/LeaderboardForm/Button/Text").text);
        Assert.Equal("HomeRun", Host.SceneName);
    }

    [Fact]
    public void ARunThatIsNotOverQuitsAfter1300Steps()
    {
        Host.Load("HomeRun3");
        Host.Step();
        // Set to 100 so that time cannot end the run; no quit is requested after 1300 steps from
        // the load, and one is on the next step.
        Get<Timer>("/UI/Timer").timeRemaining = 100;
        Host.Step(1299);
        Assert.False(Host.QuitRequested);
        Host.Step();
        Assert.True(Host.QuitRequested);
    }
}
