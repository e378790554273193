/*
 * Exercises the Options scene and its saved files: row wrapping, volume tuning with its slider,
 * saving on Back, the erase confirmation, and clamping of loaded volumes.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class OptionsTests : SceneTest
{
    static SpriteRenderer Row(string name) => Get<SpriteRenderer>("/Menu/" + name);

    [Fact]
    public void RowsWrapTheVolumeRowTunesTheVolumeAndBackSavesIt()
    {
        Options.MasterVolume = 0.5f;
        Host.Load("Options");
        Host.Tap("up");
        Assert.Equal(Color.cyan, Row("Back").color);
        Assert.Equal(Color.white, Row("Volume").color);
        Host.Tap("down");
        Assert.Equal(Color.cyan, Row("Volume").color);

        // Ten held steps move the volume from 0.5 to 0.6, which is 0.01 per step. The slider sits
        // at volume × 6.126, here about 3.676.
        Host.Press("right");
        Host.Step(10);
        Host.Release("right");
        Assert.Equal(0.6f, Options.MasterVolume, 4);
        Assert.Equal(0.6f, AudioListener.volume, 4);
        Assert.Equal(0.6f * 6.126f, Find("/Menu/Volume/Slider").transform.localPosition.x, 3);
        // A hundred steps left would reach -0.5, but the volume stops at 0.
        Host.Press("left");
        Host.Step(100);
        Host.Release("left");
        Assert.Equal(0f, Options.MasterVolume);

        Host.Tap("up");
        Host.Tap("return");
        Assert.Equal("TitleScreen", Host.SceneName);
        // After setting 1 in memory, a title screen step brings back 0, which shows that Back
        // wrote the volume to disk.
        Options.MasterVolume = 1;
        Host.Step();
        Assert.Equal(0f, Options.MasterVolume);
    }

    [Fact]
    public void EraseAsksOnNoAndYesDeletesTheSaveWhileNoAndEscapeKeepIt()
    {
        File.WriteAllText(Application.dataPath + "/save.dames", "True#SAVE-VALUE#True#SAVE-VALUE#False#SAVE-VALUE#False");
        Progress.Level1Completed = true;
        Host.Load("Options");
        // Erase is the second row. Confirming it opens the box, and one step later No is
        // highlighted.
        Host.Tap("down");
        Host.Tap("return");
        Assert.True(Find("/ConfirmBox").activeSelf);
        Host.Step();
        Assert.Equal(Color.cyan, Get<SpriteRenderer>("/ConfirmBox/No").color);
        Host.Tap("return");
        Assert.Null(Find("/ConfirmBox"));
        // Return reopens the box and escape closes it without leaving Options, so the save
        // survives.
        Host.Tap("return");
        Host.Tap("escape");
        Assert.Null(Find("/ConfirmBox"));
        Assert.Equal("Options", Host.SceneName);
        Assert.True(File.Exists(Application.dataPath + "/save.dames"));

        // Up moves from No to Yes. Confirming then deletes the save, clears level progress and
        // plays one sound.
        Host.Tap("return");
        Host.Tap("up");
        Host.Tap("return");
        Assert.False(File.Exists(Application.dataPath + "/save.dames"));
        Assert.False(Progress.Level1Completed);
        Assert.Equal(1, Sounds("thwompDames"));
        Assert.Null(Find("/ConfirmBox"));
    }

    [Fact]
    public void SavedVolumesOutsideZeroToOneAreClamped()
    {
        // Values above 1 load as 1, and values below 0 load as 0.
        File.WriteAllText(Application.dataPath + "/options.dames", "1.7");
        GameData.LoadOptions();
        Assert.Equal(1f, Options.MasterVolume);
        File.WriteAllText(Application.dataPath + "/options.dames", "-0.3");
        GameData.LoadOptions();
        Assert.Equal(0f, Options.MasterVolume);
    }
}
