// The home-run contest: the stage select and the three stages, which share the level base.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void HomeRunLevelSelect()
    {
        var selection = Add<LevelSelection>("/LevelSelection");
        (selection.stage1, selection.stage2, selection.stage3) = (Art<Sprite>("stage1"), Art<Sprite>("stage2"), Art<Sprite>("stage3"));
        Add<SpriteRenderer>("/selection");
        Add<AudioSource>("/SfxManager/pouet");
        Add<InputManager>("/InputManager");
    }

    /// <summary>A stage: the player runs into an enemy that builds up damage until the time runs
    /// out, then the flag launches it by the damage taken; the distance is the score.</summary>
    static void HomeRun()
    {
        GameObject player = LevelBase(0);
        player.GetComponent<Rigidbody2D>().drag = 2;
        Find("/UI/Timer").GetComponent<Timer>().timeRemaining = 10;
        var manager = player.AddComponent<HomeRunManager>();
        manager.player = player.GetComponent<Rigidbody2D>();
        manager.heroCrash = Make("/Player/Character/HeroCrash");
        manager.sign_sprite = Art<Sprite>("sign");
        manager.form = LeaderboardForm();
        Score(player, 6);
        Add<TextMeshPro>("/Signs/SignDemo/Text");
        Make("/Grid/Collider Until Launch", typeof(BoxCollider2D));
        Make("/MapObject/Dummy", typeof(BoxCollider2D)).tag = "Enemy";
        Find("/MapObject/Dummy").transform.position = new Vector3(5, 0, 0);
        Make("/MapObject/Flag", typeof(BoxCollider2D)).tag = "Enemy";
        Find("/MapObject/Flag").transform.position = new Vector3(8, 0, 0);
    }

    /// <summary>The distance or points, digit by digit.</summary>
    static ScoreCalculator Score(GameObject player, int digits)
    {
        var score = Add<ScoreCalculator>("/ScoreCalculator");
        score.player = player;
        (score.number_0, score.number_1, score.number_2, score.number_3, score.number_4) = (Art<Sprite>("0"), Art<Sprite>("1"), Art<Sprite>("2"), Art<Sprite>("3"), Art<Sprite>("4"));
        (score.number_5, score.number_6, score.number_7, score.number_8, score.number_9) = (Art<Sprite>("5"), Art<Sprite>("6"), Art<Sprite>("7"), Art<Sprite>("8"), Art<Sprite>("9"));
        for (int i = 0; i < digits; i++) Add<Image>("/UI/Distance/" + i);
        return score;
    }

    /// <summary>The nickname form that posts a score; it shows once the run is over.</summary>
    static GameObject LeaderboardForm()
    {
        Add<Text>("/UI/LeaderboardForm/InputField/Text");
        Add<InputField>("/UI/LeaderboardForm/InputField");
        Add<Text>("/UI/LeaderboardForm/Button/Text").text = "Send";
        Add<Text>("/UI/LeaderboardForm/Text");
        return Find("/UI/LeaderboardForm");
    }
}
