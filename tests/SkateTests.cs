/*
 * Plays the skate mode and checks scoring, speed growth, beer pickups, wrapping, crashes from a
 * hazard or a stall, ramp riding, and posting the score to the skate board. Board reads that board
 * back with a direct request.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SkateTests : SceneTest
{
    static GameObject Rider => Find("/PlayerSkate/Character");

    static string Board() => Fetch("game_Skate_Leaderboard.php?obtain=1");

    /// <summary>
    /// Every run starts with a load and one step, so the step counts below come after it.
    /// </summary>
    static void StartRun()
    {
        Host.Load("Skate");
        Host.Step();
    }

    [Fact]
    public void RunScoresTakesBeersWrapsCrashesOnAHazardAndPostsTheScore()
    {
        Serve(1);
        StartRun();
        // Counting StartRun's step, 80 steps have run, so speed is 1.25 + 80 × 0.0005 = 1.29 and
        // the score is 10.
        Host.Step(79);
        Assert.Equal(1.25f + 80 * 0.0005f, Skate.SkateSpeed, 4);
        Assert.Equal(10, Skate.scoreDistance);
        Assert.Equal("1", Get<Image>("/UI/Distance/2").sprite.name);
        float x = Rider.transform.position.x;
        Host.Step();
        // One step moves the rider speed × 7 × 0.02, about 0.181. The 7 is the Movement.speed set
        // by the base constructor.
        Assert.Equal(Skate.SkateSpeed * 7 * 0.02f, Rider.transform.position.x - x, 4);
        Assert.Equal(1f, Find("/PlayerSkate/Character/Wheel").transform.localScale.x);

        // A beer adds 50 and plays one sound. Its popup is gone 300 steps later, and its collider
        // is enabled again.
        Host.Touch(Find("/MapObject/Beer"), Rider);
        Assert.Equal(60, Skate.scoreDistance);
        Assert.Equal(1, Sounds("dames"));
        Assert.True(Find("/MapObject/Beer/ScoreUp").activeSelf);
        Host.Step(300);
        Assert.Null(Find("/MapObject/Beer/ScoreUp"));
        Assert.True(Get<BoxCollider2D>("/MapObject/Beer").enabled);

        // From x = 597, one step puts the rider back near x = 20.
        Rider.transform.position = new Vector3(597, 0, 0);
        Host.Step();
        Assert.Equal(20f, Rider.transform.position.x, 1);

        Find("/MapObject/Cone").transform.position = Rider.transform.position + new Vector3(0, -0.5f, 0);
        Host.Step();
        Assert.True(Skate.Deady);
        Host.Step(3);
        Assert.True(Find("/SkateAlone").activeSelf);
        Assert.Null(Find("/MapObject"));
        // GameObject.Find returns null for absent or inactive objects, so the form is not yet
        // shown. Retry is enabled 125 steps later.
        Assert.Null(Find("/UI/LeaderboardForm"));
        Host.Step(125);
        Assert.True(Get<Image>("/UI/Menu/Retry").enabled);

        int score = Skate.scoreDistance;
        Get<Text>("/UI/LeaderboardForm/InputField/Text").text = "cy";
        Find("/Skate").SendMessage("Submit");
        Host.Step();
        Assert.Equal("Success :)", Get<Text>("/UI/LeaderboardForm/Button/Text").text);
        Assert.Equal($"1|cy|{score}\\", Board());
        Host.Step(100);
        Assert.Equal("Leaderboard", Host.SceneName);
        Assert.Equal(4, Leaderboard.whichLeaderboard);
    }

    [Fact]
    public void AStallOf21StepsCrashesAndAnEmptyNicknameSendsNothing()
    {
        Serve(1);
        StartRun();
        // With speed 0, StartRun's step plus 21 stalled steps leave the run alive, and the next
        // step crashes it.
        Movement.speed = 0;
        Host.Step(21);
        Assert.False(Skate.Deady);
        Host.Step();
        Assert.True(Skate.Deady);
        Host.Step(130);
        Find("/Skate").SendMessage("Submit");
        Host.Step(150);
        Assert.Equal("Send", Get<Text>("/UI/LeaderboardForm/Button/Text").text);
        // An empty nickname leaves the button on Send and posts nothing.
        Assert.Equal("", Board());
        Host.Tap("escape");
        Assert.Equal("TitleScreen", Host.SceneName);
    }

    [Fact]
    public void EnteringARampWhileFallingRidesItUntilLeaving()
    {
        StartRun();
        Rider.transform.position = new Vector3(39, 3, 0);
        Host.Touch(Find("/MapObject/Ramp"), Rider);
        Assert.False(SkateRamp.onRamp);

        // Touching the ramp while not falling did not mount it. With a downward velocity, the same
        // touch two steps later does.
        Movement.rb.velocity = new Vector2(8, -5);
        Host.Step(2);
        Host.Touch(Find("/MapObject/Ramp"), Rider);
        Assert.True(SkateRamp.onRamp);
        Assert.True(Get<PolygonCollider2D>("/MapObject/Ramp/Slope").enabled);
        Assert.Equal(1, Sounds("PlayerSkate"));
        int score = Skate.scoreDistance;
        // Eight steps on the ramp add 9 to the score, and the wheel is scaled to 0 while riding.
        Host.Step(8);
        Assert.Equal(score + 9, Skate.scoreDistance);
        Assert.Equal(0f, Find("/PlayerSkate/Character/Wheel").transform.localScale.x);

        Host.Touch(Find("/MapObject/Ramp"), Rider, "Exit");
        Assert.False(SkateRamp.onRamp);
        Assert.False(Get<PolygonCollider2D>("/MapObject/Ramp/Slope").enabled);
    }
}
