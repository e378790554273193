// The multiplayer lobby scenes on the networking stand-in, and the chat sample's helpers.
using System.Reflection;
using Photon.Chat.Demo;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Sets a serialized private field, as the scene data would.</summary>
    static void Wire(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Builds one lobby scene that Scenes.Register uses for both MultiplayerAdventure and
    /// MultiplayerBattle. Each Wire name must match a private instance field of MenuController
    /// exactly: if a name is wrong, GetField returns null and the SetValue call throws.
    /// </summary>
    static void MultiplayerLobby()
    {
        var menu = Add<MenuController>("/MenuController");
        Wire(menu, "UsernameMenu", Make("/Canvas/UsernameMenu"));
        Wire(menu, "UsernameInput", Add<InputField>("/Canvas/UsernameMenu/Username"));
        // The panels are wired as GameObjects, taken from the Image's gameObject, while the inputs
        // are wired as the components themselves.
        Wire(menu, "CreatePanel", Add<Image>("/Canvas/CreatePanel").gameObject);
        Wire(menu, "RoomNameInputC", Add<InputField>("/Canvas/CreatePanel/RoomName"));
        Wire(menu, "MaxPlayersInput", Add<Dropdown>("/Canvas/CreatePanel/MaxPlayers"));
        Wire(menu, "MapChoiceInput", Add<Dropdown>("/Canvas/CreatePanel/Map"));
        Wire(menu, "ConnectPanel", Add<Image>("/Canvas/ConnectPanel").gameObject);
        Wire(menu, "RoomNameInputJ", Add<InputField>("/Canvas/ConnectPanel/RoomName"));
        // The value is boxed, so the field it is set into must accept an int.
        Wire(menu, "RoomSize", 8);

        // The player is built as an ordinary scene object first, then handed to Host.Prefab, whose
        // result becomes GameManager.PlayerPrefab.
        GameObject player = Make("/PlayerMulti", typeof(Rigidbody2D), typeof(BoxCollider2D), typeof(Animator), typeof(SpriteRenderer),
            typeof(AudioSource), typeof(MultiMovement));
        var movement = player.GetComponent<MultiMovement>();
        (movement.speed, movement.jumpForce, movement.checkRadius) = (7, 23, 0.2f);
        (movement.whatIsGround, movement.whatIsDamage) = (LayerMask.GetMask("Floor"), LayerMask.GetMask("Damager"));
        movement.groundCheck = Make("/PlayerMulti/GroundCheck").transform;
        // This is local to the player, half a unit below its centre, and lines up with the floor
        // top at y -0.5 that BackgroundAndFloor places.
        movement.groundCheck.localPosition = new Vector3(0, -0.5f, 0);
        var game = Add<GameManager>("/GameManager");
        game.transform.position = new Vector3(5, 0, 0);
        game.PlayerPrefab = Host.Prefab(player);
        game.GameCanvas = Make("/GameCanvas");
        game.SceneCamera = Make("/SceneCamera", typeof(Camera));
        Make("/Main Camera", typeof(Camera)).tag = "MainCamera";
        BackgroundAndFloor();
        foreach (string sound in new[] { "jump_0", "jump_1", "jump_2", "ouch", "pouet" }) Add<AudioSource>("/SfxManager/" + sound);
        Add<SoundEffect>("/SfxManager");
        Add<InputManager>("/InputManager");
        // These objects are deactivated only after everything is wired. Make looks objects up with
        // GameObject.Find, which skips inactive objects, so building children under them
        // afterwards would make duplicates instead.
        game.GameCanvas.SetActive(false);
        game.SceneCamera.SetActive(false);
    }

    /// <summary>The chat sample's helpers: the AppId warning, a channel selector and the chat view.</summary>
    static void ChatDemo()
    {
        // The Text component itself is assigned to Description, not its GameObject.
        Add<ChatAppIdCheckerUI>("/Canvas/AppIdChecker").Description = Add<Text>("/Canvas/AppIdChecker/Description");
        Add<ChannelSelector>("/Canvas/Channels/General");
        Add<Text>("/Canvas/Channels/General/Text");
        Add<ChatGui>("/Canvas/Chat");
    }
}
