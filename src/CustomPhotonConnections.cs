using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>
/// Base of the Photon scene managers (MenuLobby in the start screen, MultiplayerGameManager in the
/// race). It turns PUN's callbacks into the virtual On...Photon... hooks the subclasses override, and
/// wraps the PUN calls for connecting and for listing, creating, joining and leaving rooms.
/// </summary>
public class CustomPhotonConnections : Photon.MonoBehaviour
{
    // Room properties. The lobby's room list shows them all: MenuLobby filters the rooms by
    // LevelName, and every player who joins loads the scene named by MapName.
    private const string PROP_LEVEL_NAME = "LevelName";
    private const string PROP_MAP_NAME = "MapName";
    private const string PROP_GAME_MODE = "GameMode";

    // Updates per second while racing; the default serialize rate (10) makes remote cars jerky.
    private const int SEND_RATE = 20;
    private const int SEND_RATE_ON_SERIALIZE = 20;

    /// <summary>
    /// Connects to Photon. Subclasses that override Start call base.Start() only when they want the
    /// connection (MenuLobby does so in multiplayer).
    /// </summary>
    public virtual void Start()
    {
        SetPhotonDataSyncSettings();
        InitPhoton();
    }

    /// <summary>
    /// Per-frame work of the subclass. PUN raises its callbacks itself, so there is nothing to poll
    /// here.
    /// </summary>
    public virtual void Update()
    {
    }

    /// <summary>
    /// How often the networked objects are sent. The menu overrides it with nothing, it has no
    /// networked objects.
    /// </summary>
    public virtual void SetPhotonDataSyncSettings()
    {
        PhotonNetwork.sendRate = SEND_RATE;
        PhotonNetwork.sendRateOnSerialize = SEND_RATE_ON_SERIALIZE;
    }

    #region hooks for the subclasses
    public virtual void OnConnectedToPhotonNetwork()
    {
    }

    /// <summary>
    /// The connection failed or was lost.
    /// </summary>
    public virtual void OnDisconnectedFromPhotonNetwork()
    {
    }

    public virtual void OnJoinedPhotonLobby()
    {
    }

    public virtual void OnJoinedPhotonRoom()
    {
    }

    public virtual void OnLeftPhotonRoom()
    {
    }

    /// <summary>
    /// The room could not be joined (gone, full), or the join could not be sent.
    /// </summary>
    public virtual void OnJoinPhotonRoomFailed()
    {
    }

    /// <summary>
    /// The room could not be created (name taken), or the request could not be sent.
    /// </summary>
    public virtual void OnCreatePhotonRoomFailed()
    {
    }

    public virtual void OnPlayerConnectedToPhoton(PhotonPlayer player)
    {
    }

    public virtual void OnPlayerDisconnectedFromPhoton(PhotonPlayer player)
    {
    }
    #endregion

    #region helpers
    /// <summary>
    /// Connects with the app's version, so players of different builds never meet. Already
    /// connected (e.g. back in the menu after a race), it does nothing: PUN is back in the lobby.
    /// </summary>
    public void InitPhoton()
    {
        if (PhotonNetwork.connected)
        {
            return;
        }

        if (!PhotonNetwork.ConnectUsingSettings(Application.version))
        {
            Debug.LogError("CustomPhotonConnections : InitPhoton : ConnectUsingSettings failed");
            OnDisconnectedFromPhotonNetwork();
        }
    }

    public void setOfflineMode(bool isOffline)
    {
        PhotonNetwork.offlineMode = isOffline;
    }

    /// <summary>
    /// Whether the lobby's room list holds a room of that name.
    /// </summary>
    public bool roomExist(string roomName)
    {
        foreach (RoomInfo room in getPhotonRooms())
        {
            if (room.Name == roomName)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The rooms listed in the lobby; empty when not in the lobby.
    /// </summary>
    public RoomInfo[] getPhotonRooms()
    {
        return PhotonNetwork.GetRoomList();
    }

    /// <summary>
    /// Creates and joins a room for maxPlayers players, under the player's name. levelName is the
    /// level as shown (e.g. "Egypt"), sceneName the scene to load and gameMode the race mode
    /// (MenuLobby passes "DM").
    /// </summary>
    public void createPhotonRoom(string roomName, byte maxPlayers, string playerName, string levelName, string sceneName, string gameMode)
    {
        PhotonNetwork.playerName = playerName;

        RoomOptions options = new RoomOptions();
        options.MaxPlayers = maxPlayers;
        options.CustomRoomProperties = new Hashtable();
        options.CustomRoomProperties.Add(PROP_LEVEL_NAME, levelName);
        options.CustomRoomProperties.Add(PROP_MAP_NAME, sceneName);
        options.CustomRoomProperties.Add(PROP_GAME_MODE, gameMode);
        options.CustomRoomPropertiesForLobby = new string[] { PROP_LEVEL_NAME, PROP_MAP_NAME, PROP_GAME_MODE };

        if (!PhotonNetwork.CreateRoom(roomName, options, TypedLobby.Default))
        {
            Debug.LogError("CustomPhotonConnections : createPhotonRoom : CreateRoom not sent, room " + roomName);
            OnCreatePhotonRoomFailed();
        }
    }

    /// <summary>
    /// Joins the room by name under the player's name.
    /// </summary>
    public void joinPhotonRoom(string roomName, string playerName)
    {
        PhotonNetwork.playerName = playerName;

        if (!PhotonNetwork.JoinRoom(roomName))
        {
            Debug.LogError("CustomPhotonConnections : joinPhotonRoom : JoinRoom not sent, room " + roomName);
            OnJoinPhotonRoomFailed();
        }
    }

    /// <summary>
    /// Leaves the room. When not in one (e.g. the connection was lost), the room counts as left at
    /// once, so the subclass still goes on.
    /// </summary>
    public void leavePhotonRoom()
    {
        if (PhotonNetwork.inRoom)
        {
            PhotonNetwork.LeaveRoom();
        }
        else
        {
            Debug.LogError("CustomPhotonConnections : leavePhotonRoom : not in a room");
            OnLeftPhotonRoom();
        }
    }
    #endregion

    #region PUN callbacks
    private void OnConnectedToPhoton()
    {
        OnConnectedToPhotonNetwork();
    }

    private void OnFailedToConnectToPhoton(DisconnectCause cause)
    {
        Debug.Log("CustomPhotonConnections : OnFailedToConnectToPhoton : " + cause);
        OnDisconnectedFromPhotonNetwork();
    }

    private void OnDisconnectedFromPhoton()
    {
        OnDisconnectedFromPhotonNetwork();
    }

    private void OnJoinedLobby()
    {
        OnJoinedPhotonLobby();
    }

    private void OnJoinedRoom()
    {
        OnJoinedPhotonRoom();
    }

    private void OnLeftRoom()
    {
        OnLeftPhotonRoom();
    }

    private void OnPhotonJoinRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("CustomPhotonConnections : OnPhotonJoinRoomFailed : " + codeAndMsg[0] + " " + codeAndMsg[1]);
        OnJoinPhotonRoomFailed();
    }

    private void OnPhotonCreateRoomFailed(object[] codeAndMsg)
    {
        Debug.Log("CustomPhotonConnections : OnPhotonCreateRoomFailed : " + codeAndMsg[0] + " " + codeAndMsg[1]);
        OnCreatePhotonRoomFailed();
    }

    private void OnPhotonPlayerConnected(PhotonPlayer player)
    {
        OnPlayerConnectedToPhoton(player);
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer player)
    {
        OnPlayerDisconnectedFromPhoton(player);
    }
    #endregion
}
