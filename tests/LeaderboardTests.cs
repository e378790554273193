/*
 * Posts scores through the server's leaderboard endpoints, then checks the Leaderboard scene. Each
 * board should list its entries best first, with its unit and stage image, and left and right
 * should wrap between boards 1 and 4.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LeaderboardTests : SceneTest
{
    static string Names => Get<Text>("/Leaderboard/board_name/Text").text;
    static string Scores => Get<Text>("/Leaderboard/board_score/Text").text;
    static string Stage => Get<Image>("/Leaderboard/board_position/StageTitle").sprite.name;

    [Fact]
    public void BoardsShowTheServersBestAndCycleWithWrap()
    {
        Serve(1);
        // These requests go straight to the server, as other players' games would, before the
        // scene loads and reads the boards.
        foreach (string post in new[] { "game_HomeRun_Leaderboard.php?homerun=1&post=1&username=ann&score=120.5",
                     "game_HomeRun_Leaderboard.php?homerun=1&post=1&username=bob&score=300", "skate_leaderboard.php?post=1&username=cy&score=42" })
            Fetch(post);
        Leaderboard.whichLeaderboard = 1;
        Host.Load("Leaderboard");
        Host.Step(2);
        Assert.Equal("bob\nann\n", Names);
        Assert.Equal("300m\n120.5m\n", Scores);
        Assert.Equal("stage1", Stage);

        // Left from board 1 wraps to board 4, the skate board, which shows pts instead of m.
        Host.Tap("left");
        Host.Step();
        Assert.Equal(4, Leaderboard.whichLeaderboard);
        Assert.Equal("cy\n", Names);
        Assert.Equal("42pts\n", Scores);
        Assert.Equal("skate", Stage);

        Host.Tap("escape");
        Assert.Equal("TitleScreen", Host.SceneName);
    }

    [Fact]
    public void WithoutAServerTheBoardIsEmptyAndRightWrapsToTheFirst()
    {
        // Serve is not called, so the server address is still the loopback port 9 set by the base
        // constructor, and the board stays empty.
        Leaderboard.whichLeaderboard = 4;
        Host.Load("Leaderboard");
        Host.Step(2);
        Assert.Equal("", Names);
        Host.Tap("right");
        Host.Step();
        Assert.Equal(1, Leaderboard.whichLeaderboard);
        Assert.Equal("stage1", Stage);
        Host.Tap("space");
        Assert.Equal("TitleScreen", Host.SceneName);
    }
}
