// The scenes, laid out in code: only the objects that the scripts look up or that their public
// fields are wired to. Missing art (sprites, clips, animator controllers) is a blank placeholder.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>
    /// Maps each scene name to its builder. Several names share one builder: both multiplayer
    /// scenes, and the three home-run stages.
    /// </summary>
    public static void Register()
    {
        Host.Register("TitleScreen", TitleScreen);
        Host.Register("LevelSelect", LevelSelect);
        Host.Register("Credit", Credit);
        Host.Register("Leaderboard", Leaderboard);
        Host.Register("HomeRunLevelSelect", HomeRunLevelSelect);
        Host.Register("Skate", Skate);
        Host.Register("Options", Options);
        Host.Register("MultiplayerAdventure", MultiplayerLobby);
        Host.Register("MultiplayerBattle", MultiplayerLobby);
        Host.Register("ChatDemo", ChatDemo);
        foreach (string stage in new[] { "HomeRun", "HomeRun2", "HomeRun3" }) Host.Register(stage, HomeRun);
        for (int i = 1; i <= 4; i++)
        {
            // The copy is needed because a for loop variable is shared across iterations. Without
            // it, every lambda would see its final value of 5 and build Level(5).
            int level = i;
            Host.Register("Level" + level, () => Level(level));
        }
    }

    /// <summary>Finds the object at the path, or makes it and its missing parents; then adds the components.</summary>
    public static GameObject Make(string path, params Type[] components)
    {
        // When the path already exists, only the components are added.
        GameObject go = GameObject.Find(path);
        if (go == null)
        {
            int slash = path.LastIndexOf('/');
            // The name is the text after the last slash. For example, "/UI/Timer/0" gives "0", and
            // its parent "/UI/Timer" is made recursively if missing. RectTransform is passed only
            // here, so an object that already exists never gets one.
            go = new GameObject(path.Substring(slash + 1), Array.FindAll(components, t => t == typeof(RectTransform)));
            // For a root path such as "/Player", the slash is at index 0, so the object is left
            // unparented.
            if (slash > 0) go.transform.SetParent(Make(path.Substring(0, slash)).transform, false);
        }
        foreach (Type t in components) if (t != typeof(RectTransform)) go.AddComponent(t);
        return go;
    }

    /// <summary>
    /// A new component is added on every call, even when the object already exists.
    /// </summary>
    public static T Add<T>(string path) where T : Component => Make(path).AddComponent<T>();

    /// <summary>
    /// Returns null when no active object is at the path.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path);

    /// <summary>
    /// Every call creates a separate named instance. The "0" sprite used by Timer and the one used
    /// by ScoreCalculator are two distinct objects.
    /// </summary>
    static T Art<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static void TitleScreen()
    {
        Add<Image>("/Canvas/PressStart");
        foreach (string entry in new[] { "Menu_adventure", "Menu_homerun", "Menu_leaderboard", "Menu_proskater", "Menu_multiplayer",
                     "Menu_options", "MenuMulti_multiplayerAdventure", "MenuMulti_multiplayerBattle" })
            Add<Image>("/Canvas/" + entry).enabled = false;
        Add<MenuNavigation>("/MenuNavigation");
        Add<InputManager>("/InputManager");
        Patch patch = Add<Patch>("/Patch");
        patch.patchId = 1;
        patch.VersionUpdate_background = Make("/Canvas/VersionUpdate_background");
        patch.VersionUpdate_textBox = Make("/Canvas/VersionUpdate_textBox");
        patch.VersionUpdate_text = Make("/Canvas/VersionUpdate_text");
        Make("/Player/Character", typeof(Animator), typeof(PlayerMovementTitleScreen));
        Add<AudioSource>("/SfxManager/pouet");
        // Deactivating comes last, after Make has placed every object. Make finds objects with
        // GameObject.Find, which skips inactive ones.
        patch.VersionUpdate_background.SetActive(false);
        patch.VersionUpdate_textBox.SetActive(false);
        patch.VersionUpdate_text.SetActive(false);
    }

    static void Leaderboard()
    {
        Add<Text>("/Leaderboard/board_name/Text");
        Add<Text>("/Leaderboard/board_score/Text");
        Add<Image>("/Leaderboard/board_position/StageTitle");
        var board = Add<Leaderboard>("/LeaderboardManager");
        (board.stageTitle1, board.stageTitle2, board.stageTitle3, board.stageTitle4) =
            (Art<Sprite>("stage1"), Art<Sprite>("stage2"), Art<Sprite>("stage3"), Art<Sprite>("skate"));
        Add<InputManager>("/InputManager");
    }

    static void Options()
    {
        var menu = Add<MenuOptionsNavigation>("/MenuOptionsNavigation");
        menu.menu_volume = Add<SpriteRenderer>("/Menu/Volume");
        menu.menu_save = Add<SpriteRenderer>("/Menu/EraseSave");
        menu.menu_back = Add<SpriteRenderer>("/Menu/Back");
        menu.menuSave_confirmBox = Make("/ConfirmBox");
        menu.menuSave_areYouSure = Add<SpriteRenderer>("/ConfirmBox/AreYouSure");
        menu.menuSave_yes = Add<SpriteRenderer>("/ConfirmBox/Yes");
        menu.menuSave_no = Add<SpriteRenderer>("/ConfirmBox/No");
        menu.menuSave_background = Add<SpriteRenderer>("/ConfirmBox/Background");
        // The slider lives under /Menu/Volume, the same object that holds menu_volume's
        // SpriteRenderer.
        Add<VolumeControl>("/VolumeControl").volumeSlider = Make("/Menu/Volume/Slider");
        Add<AudioSource>("/SfxManager/pouet");
        Add<AudioSource>("/SfxManager/thwompDames");
        Add<InputManager>("/InputManager");
        // The confirm box is hidden only after its children are built, because Make cannot find
        // inactive objects.
        menu.menuSave_confirmBox.SetActive(false);
    }
}
