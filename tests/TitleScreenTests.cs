/*
 * Covers the title screen: loading the save and options files, unlocking the menu, wrapping
 * navigation and its sound, quitting, the scene behind each entry, and the check against the
 * server's latest patch id.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TitleScreenTests : SceneTest
{
    /// <summary>
    /// Entries are in menu order, so position p is Entries[p - 1].
    /// </summary>
    static readonly string[] Entries = { "Menu_adventure", "Menu_homerun", "Menu_proskater", "Menu_leaderboard", "Menu_multiplayer", "Menu_options" };

    static Image Entry(int position) => Get<Image>("/Canvas/" + Entries[position - 1]);

    [Fact]
    public void MenuUnlocksAfterThePatchDelayThenNavigatesAndQuits()
    {
        File.WriteAllText(Application.dataPath + "/save.dames", "True#SAVE-VALUE#False#SAVE-VALUE#False#SAVE-VALUE#False");
        File.WriteAllText(Application.dataPath + "/options.dames", "0.5");
        // The menu position is static and outlives scenes, so it is reset to 1 before each load.
        MenuNavigation.menuPosition = 1;
        Host.Load("TitleScreen");

        // After 180 steps, a return still leaves the menu locked, although the save and options
        // are already loaded. The next return unlocks it.
        Host.Step(180);
        Host.Tap("return");
        Assert.False(MenuNavigation.canMenu);
        Assert.True(Get<Image>("/Canvas/PressStart").enabled);
        Assert.True(Progress.Level1Completed);
        Assert.Equal(0.5f, Options.MasterVolume);

        Host.Tap("return");
        Assert.True(MenuNavigation.canMenu);
        Assert.False(Get<Image>("/Canvas/PressStart").enabled);
        Assert.All(Entries, e => Assert.True(Get<Image>("/Canvas/" + e).enabled));
        Assert.Equal(1, Sounds("pouet"));

        // Up from 1 wraps to 6, and down from 6 wraps back to 1.
        Host.Tap("up");
        Assert.Equal(6, MenuNavigation.menuPosition);
        Host.Tap("down");
        Assert.Equal(1, MenuNavigation.menuPosition);
        Host.Tap("down");
        for (int p = 1; p <= 6; p++) Assert.Equal(p == 2 ? Color.cyan : Color.white, Entry(p).color);
        // One sound plays for the unlock and one for each of the three moves.
        Assert.Equal(4, Sounds("pouet"));

        Host.Tap("escape");
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void EachEntryLoadsItsMode()
    {
        // Entry 5 opens LevelSelect like entry 1, but with customMode on.
        string[] scenes = { "LevelSelect", "HomeRunLevelSelect", "Skate", "Leaderboard", "LevelSelect", "Options" };
        for (int entry = 1; entry <= 6; entry++)
        {
            MenuNavigation.menuPosition = 1;
            Host.Load("TitleScreen");
            // This waits one step longer than the first test's 180, so a single return unlocks the
            // menu.
            Host.Step(181);
            Host.Tap("return");
            for (int i = 1; i < entry; i++) Host.Tap("down");
            Host.Tap("return");
            Assert.Equal(scenes[entry - 1], Host.SceneName);
            Assert.Equal(entry == 5, MenuNavigation.customMode);
        }
    }
}

public class VersionCheckTests : SceneTest
{
    [Fact]
    public void NewerPatchShowsTheUpdatePromptKeepsTheMenuLockedAndConfirmOpensTheAddress()
    {
        // Patch 2 is newer than the game's 1, so the prompt shows and the menu stays locked.
        Serve(2);
        Host.Load("TitleScreen");
        Host.Step(200);
        Assert.True(Find("/Canvas/VersionUpdate_background").activeSelf);
        Assert.True(Find("/Canvas/VersionUpdate_textBox").activeSelf);
        Assert.True(Find("/Canvas/VersionUpdate_text").activeSelf);
        Assert.False(MenuNavigation.canMenu);
        Assert.Contains("log new version 1 -> 2", Host.Log);

        // Confirming opens the update address and requests quit.
        Host.Tap("return");
        Assert.Contains("url https://updates.example/game_versions.php?getLatest&linux=1", Host.Log);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void SamePatchOpensTheMenuOnTheAnswer()
    {
        // An equal patch id unlocks the menu within two steps.
        Serve(1);
        Host.Load("TitleScreen");
        Host.Step(2);
        Assert.True(MenuNavigation.canMenu);
        Assert.Contains("log up to date", Host.Log);
    }
}
