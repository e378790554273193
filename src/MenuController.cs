/*
 * Connects to Photon on start and marks the game as multiplayer. The room-name panels are dimmed
 * until a usable name is typed, and rooms are joined or created with fixed options.
 */
using UnityEngine;
using UnityEngine.UI;
using Photon.Pun;
using Photon.Realtime;

public class MenuController : MonoBehaviourPunCallbacks
{
    [SerializeField]
    private GameObject UsernameMenu;
    [SerializeField]
    private GameObject CreatePanel;
    [SerializeField]
    private GameObject ConnectPanel;
    [SerializeField]
    private InputField UsernameInput;
    [SerializeField]
    private InputField RoomNameInputC;
    [SerializeField]
    private InputField RoomNameInputJ;
    [SerializeField]
    private Dropdown MaxPlayersInput;
    [SerializeField]
    private Dropdown MapChoiceInput;
    [SerializeField]
    private int RoomSize;
    void Start()
    {
        PhotonNetwork.ConnectUsingSettings();
        Multiplayer.inMultiplayer = true;
    }

    public override void OnConnectedToMaster()
    {
        // With scene sync on, scenes loaded by the master client through Photon are followed by
        // every client in the room.
        PhotonNetwork.AutomaticallySyncScene = true;
        Debug.Log("We are now connected to the " + PhotonNetwork.CloudRegion + " server!");
    }

    public void ChangeRoomName_C_Input()
    {
        // The panel is fully opaque once the name reaches 3 characters. "ab" gives alpha 0.2, and
        // "abc" gives alpha 1.
        if (RoomNameInputC.text.Length >= 3)
            CreatePanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        else
            CreatePanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
    }

    public void ChangeRoomName_J_Input()
    {
        if (RoomNameInputJ.text.Length >= 3)
            ConnectPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 1f);
        else
            ConnectPanel.GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.2f);
    }

    /// <summary>
    /// Joins the room named "Room" if it exists, otherwise creates it. IsVisible false keeps it out
    /// of lobby listings, so others reach it only by that name, and at most 8 players can join.
    /// </summary>
    void CreateRoom()
    {
        RoomOptions roomOptions = new RoomOptions();
        roomOptions.IsVisible = false;
        roomOptions.MaxPlayers = 8;
        PhotonNetwork.JoinOrCreateRoom("Room", roomOptions, TypedLobby.Default);
        Debug.Log("room created + joined");
    }
}
