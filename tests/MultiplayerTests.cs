/*
 * Drives the multiplayer scenes and the chat helpers. In the lobby test, the first step should
 * enter multiplayer mode and the second should turn on scene sync and log the connection. A
 * spawned player then runs and jumps. The other tests check the room-name length rule on two
 * panels, how chat settings are copied from app settings, and the chat demo's app id warning and
 * channel selector.
 */
using Photon.Chat;
using Photon.Chat.Demo;
using Photon.Pun;
using Photon.Realtime;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MultiplayerTests : SceneTest
{
    [Fact]
    public void LobbyConnectsThenTheSpawnedPlayerRunsAndJumps()
    {
        // Cleared first, so that seeing it true after the second step shows the scene set it.
        PhotonNetwork.AutomaticallySyncScene = false;
        Host.Load("MultiplayerAdventure");
        Assert.True(Find("/GameCanvas").activeSelf);
        Host.Step();
        Assert.True(Multiplayer.inMultiplayer);
        Assert.False(PhotonNetwork.AutomaticallySyncScene);
        Host.Step();
        Assert.True(PhotonNetwork.AutomaticallySyncScene);
        Assert.Contains("log We are now connected to the eu server!", Host.Log);

        Find("/GameManager").SendMessage("SpawnPlayer");
        GameObject player = Find("PlayerMulti(Clone)");
        Assert.InRange(player.transform.position.x, -5f, 5f);
        Assert.Null(Find("/GameCanvas"));
        Assert.NotNull(Find("/SceneCamera"));

        // Holding right for two steps gives 7, and a jump gives 23. These are the Movement.speed
        // and jumpForce values that the base constructor sets.
        Host.Press("right");
        Host.Step(2);
        Host.Release("right");
        Assert.Equal(7f, MultiMovement.rb.velocity.x);
        Host.Tap("space");
        Assert.Equal(23f, MultiMovement.rb.velocity.y);
        Assert.Equal(1, Sounds("jump_0"));
    }

    [Fact]
    public void RoomNamesUnderThreeCharactersDimTheirPanel()
    {
        Host.Load("MultiplayerBattle");
        // Each panel has its own handler. Two characters dim the panel to alpha 0.2, and three
        // restore full alpha.
        foreach (var (panel, handler) in new[] { ("CreatePanel", "ChangeRoomName_C_Input"), ("ConnectPanel", "ChangeRoomName_J_Input") })
        {
            Get<InputField>($"/Canvas/{panel}/RoomName").text = "ab";
            Find("/MenuController").SendMessage(handler);
            Assert.Equal(0.2f, Get<Image>("/Canvas/" + panel).color.a);
            Get<InputField>($"/Canvas/{panel}/RoomName").text = "abc";
            Find("/MenuController").SendMessage(handler);
            Assert.Equal(1f, Get<Image>("/Canvas/" + panel).color.a);
        }
    }
}

public class ChatHelperTests : SceneTest
{
    [Fact]
    public void ChatSettingsCopyTheAppSettings()
    {
        var app = new AppSettings { AppIdChat = "chat", AppVersion = "1", FixedRegion = "us", Server = "ns.local", Port = 70000, EnableProtocolFallback = true };
        ChatAppSettings chat = app.GetChatSettings();
        Assert.Equal(("chat", "1", "us", "ns.local", true), (chat.AppIdChat, chat.AppVersion, chat.FixedRegion, chat.Server, chat.EnableProtocolFallback));
        // 70000 does not fit in a ushort, so the port arrives as 70000 - 65536 = 4464.
        Assert.Equal((ushort)(70000 - 65536), chat.Port);

        // An empty region becomes null, and a null server stays null.
        ChatAppSettings defaults = new AppSettings { FixedRegion = "", Server = null }.GetChatSettings();
        Assert.Null(defaults.FixedRegion);
        Assert.Null(defaults.Server);
    }

    [Fact]
    public void AppIdWarningShowsUntilAnIdIsSetAndAChannelSelectorShowsItsChannel()
    {
        // The server settings outlive the scene, so the id is saved here and restored after the
        // warning checks.
        string appId = PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat;
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "";
        Host.Load("ChatDemo");
        Host.Step();
        Assert.Contains("WARNING", Get<Text>("/Canvas/AppIdChecker/Description").text);
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = "chat";
        Host.Step();
        Assert.Equal("", Get<Text>("/Canvas/AppIdChecker/Description").text);
        PhotonNetwork.PhotonServerSettings.AppSettings.AppIdChat = appId;

        var selector = Get<ChannelSelector>("/Canvas/Channels/General");
        selector.SetChannel("general");
        Assert.Equal("general", Get<Text>("/Canvas/Channels/General/Text").text);
        // Clicking the selector makes the chat view show that channel.
        selector.OnPointerClick(new PointerEventData());
        Assert.Equal("general", Get<ChatGui>("/Canvas/Chat").ShownChannel);
    }
}
