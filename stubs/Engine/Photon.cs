// Stand-in for the networking SDK and its chat sample, with no server: connecting succeeds at once
// and the callback comes on the next frame; rooms are kept; Instantiate copies the scene's prefab
// of that name; the server settings hold what the chat helpers copy.
using System.Collections;
using System.Linq;
using UnityEngine;
using ExitGames.Client.Photon;
using Photon.Realtime;

namespace ExitGames.Client.Photon
{
    /// <summary>
    /// Only PhotonNetwork acts; the other types just hold what is assigned to them.
    /// </summary>
    public enum ConnectionProtocol { Udp, Tcp }

    public enum DebugLevel { OFF, ERROR }
}

namespace Photon.Realtime
{
    public class AppSettings
    {
        public string AppIdChat, AppVersion, FixedRegion, Server;
        public int Port;
        public DebugLevel NetworkLogging;
        public ConnectionProtocol Protocol;
        public bool EnableProtocolFallback;
        public bool IsBestRegion => string.IsNullOrEmpty(FixedRegion);
        public bool IsDefaultNameServer => string.IsNullOrEmpty(Server);
    }

    public class RoomOptions
    {
        public bool IsVisible = true;
        public int MaxPlayers;
    }

    public class TypedLobby
    {
        public static readonly TypedLobby Default = new TypedLobby();
    }
}

namespace Photon.Chat
{
    public class ChatAppSettings
    {
        public string AppIdChat, AppVersion, FixedRegion, Server;
        public ushort Port;
        public DebugLevel NetworkLogging;
        public ConnectionProtocol Protocol;
        public bool EnableProtocolFallback;
    }
}

namespace Photon.Chat.Demo
{
    public class ChatGui : MonoBehaviour
    {
        public string ShownChannel;
        public void ShowChannel(string channelName) => ShownChannel = channelName;
    }
}

namespace Photon.Pun
{
    public class ServerSettings
    {
        public AppSettings AppSettings = new AppSettings { FixedRegion = "eu" };
    }

    public class MonoBehaviourPunCallbacks : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
    }

    public static class PhotonNetwork
    {
        public static ServerSettings PhotonServerSettings = new ServerSettings();
        public static bool AutomaticallySyncScene;
        public static string RoomName { get; private set; }
        public static RoomOptions RoomOptions { get; private set; }
        public static string CloudRegion => PhotonServerSettings.AppSettings.FixedRegion;

        public static bool ConnectUsingSettings()
        {
            Host.Run(Connected());
            return true;
        }

        static IEnumerator Connected()
        {
            yield return null;
            foreach (MonoBehaviourPunCallbacks callbacks in Host.components.OfType<MonoBehaviourPunCallbacks>().ToList())
                if (callbacks.gameObject.activeInHierarchy) callbacks.OnConnectedToMaster();
        }

        /// <summary>
        /// Only records the name and options: unlike PUN, it does not check for a connection first
        /// and raises no joined-room callback.
        /// </summary>
        public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
        {
            RoomName = roomName;
            RoomOptions = roomOptions;
            return true;
        }

        /// <summary>
        /// The group argument is ignored here, while PUN uses it as the interest group of the new
        /// object.
        /// </summary>
        public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, byte group = 0) =>
            Object.Instantiate(Host.prefabs.First(p => p.name == prefabName), position, rotation);
    }
}
