/*
 * Launches the level-four boss and checks the fight, one whole attack cycle, the checkpoint on
 * reload and the credits that follow, through step counts, counted sounds and the save file.
 * LaunchBoss clears the level-four flag first, so that finishing can be seen to set it.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class BossTests : SceneTest
{
    static GameObject Player => Find("/Player/Character");

    static void LaunchBoss()
    {
        Progress.Level4Completed = false;
        Host.Load("Level4");
        Host.Step();
        // The character is placed at x 290 beside the launcher before touching it.
        Player.transform.position = new Vector3(290, 5, 0);
        Host.Touch(Find("/MapObject/BossLauncher"), Player);
    }

    [Fact]
    public void LaunchingFillsTheBarThenHeartHitsKillTheBossAndTheCreditsFollow()
    {
        LaunchBoss();
        Assert.Equal("music_boss", Movement.backgroundMusic.clip.name);
        Host.Step(100);
        // 100 steps after launch the camera's local x is back within 0.02 of zero, and two of the
        // soaps are gone.
        Assert.InRange(Find("/Player/Character/Main Camera").transform.localPosition.x, -0.02f, 0f);
        Assert.Null(Find("/MapObject/LifeSoap (1)"));
        Assert.Null(Find("/MapObject/LifeSoap (4)"));
        Host.Step(140);
        Assert.Equal(111f, BossLauncher.bar.sizeDelta.x);

        // A heart hitting the laser drops the boss to 95 HP and flashes red at half alpha; within
        // 70 steps the bar settles at the same 95, so its width follows BossHP.
        Host.Touch(Find("/MapObject/Heart1"), Find("/MapObject/Boss/Core/TripleLaser"));
        Assert.Equal(95, Boss.BossHP);
        Assert.Equal(new Color(1, 0, 0, 0.5f), Boss.DamageDisplayer.GetComponent<Image>().color);
        Assert.Equal(1, Sounds("heart_damaged"));
        Host.Step(70);
        Assert.Equal(95f, BossLauncher.bar.sizeDelta.x);

        // At 6 HP one heart hit is enough to kill.
        Boss.BossHP = 6;
        Host.Touch(Find("/MapObject/Heart2"), Find("/MapObject/Boss/DAMAttack/LittleDames (3)"));
        Assert.True(Boss.BossDead);
        // 800 steps after the death the exit shows; 400 more load the credits, and the level-four
        // flag is saved as the last field.
        Host.Step(800);
        Assert.True(Find("/MapObject/AntiCave").GetComponent<SpriteRenderer>().enabled);
        Host.Step(400);
        Assert.Equal("Credit", Host.SceneName);
        Assert.True(Progress.Level4Completed);
        Assert.EndsWith("#True", File.ReadAllText(Application.dataPath + "/save.dames"));
    }

    [Fact]
    public void BossRunsAWholeCycleOfItsTenAttacks()
    {
        LaunchBoss();
        Boss boss = Find("/MapObject/Boss/Core").GetComponent<Boss>();
        // The loop stops once attack 10 is chosen and the boss is idle; the 20000-step cap turns a
        // stuck cycle into a failed assert instead of an endless loop.
        for (int i = 0; i < 20000 && !(boss.attack_choice == 10 && boss.boss_idle); i++) Host.Step();
        Assert.Equal(10, boss.attack_choice);
        // These counts fix how often each sound plays in one cycle, and the boss ends back at its
        // left base position.
        Assert.Equal(4, Sounds("boss_saw"));
        Assert.Equal(2, Sounds("LittleDames (10) SFX"));
        Assert.Equal(6, Sounds("boss_beam"));
        Assert.Equal(14, Sounds("boss_bzz"));
        Assert.Equal(boss.basePosition_left, (Vector2)boss.transform.position);
    }

    [Fact]
    public void ReloadingAfterTheCheckpointStartsAtTheBoss()
    {
        LaunchBoss();
        // Reloading after the launcher puts the character at (303.24, 5.25), not at the launcher
        // spot near x 290.
        Host.Load("Level4");
        Host.Step();
        Assert.Equal(new Vector3(303.24f, 5.25f, 0), Player.transform.position);
    }
}

public class CreditTests : SceneTest
{
    [Fact]
    public void HeroWalksJumpsTwiceThanksTheFadeEndsAndTheTitleFollows()
    {
        // Cleared so the credits can be seen to set and save it.
        Progress.Level4Completed = false;
        Host.Load("Credit");
        // By step 210 the hero reaches x 36; the next 60 hold two double jumps, 50 more show the
        // thanks with the UI scaled to zero width, 650 more fade the image's red to 0, and 100
        // more load the title.
        Host.Step(210);
        Assert.True(Find("/Player/Character").transform.position.x >= 36);
        Host.Step(60);
        Assert.Equal(2, Sounds("jump_0"));
        Assert.Equal(2, Sounds("jump_1"));
        Host.Step(50);
        Assert.True(Get<Image>("/DamageDisplayer/thankYouForPlaying").enabled);
        Assert.Equal(0f, GameObject.Find("/UI").transform.localScale.x);
        Host.Step(650);
        Assert.Equal(0f, Get<Image>("/DamageDisplayer/Image").color.r);
        Assert.True(Progress.Level4Completed);
        // [^1] takes the last #-separated field, the level-four flag.
        Assert.Equal("True", File.ReadAllText(Application.dataPath + "/save.dames").Split('#')[^1]);
        Host.Step(100);
        Assert.Equal("TitleScreen", Host.SceneName);
    }
}
