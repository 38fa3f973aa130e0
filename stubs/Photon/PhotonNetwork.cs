// Stand-in for Photon PUN classic's PhotonNetwork (in-process room server, one local player; see README).
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>Why a connection failed or ended.</summary>
public enum DisconnectCause
{
    ExceptionOnConnect
}

/// <summary>
/// PUN's entry point, backed by an in-process room server. Operations take effect at once; their
/// callbacks (OnConnectedToPhoton, OnJoinedLobby, OnJoinedRoom, OnLeftRoom, OnPhotonJoinRoomFailed,
/// OnPhotonCreateRoomFailed, OnFailedToConnectToPhoton) are queued like server answers and raised on
/// every live MonoBehaviour that defines them when the PhotonHandler dispatches the queue in its
/// Update, unless isMessageQueueRunning is false.
/// </summary>
public static class PhotonNetwork
{
    private const int MaxViewIds = 1000;
    // Photon's error codes passed to the failure callbacks.
    private const short GameFull = 32765;
    private const short GameDoesNotExist = 32758;
    private const short GameIdAlreadyExists = 32766;

    /// <summary>Stand-in only (host/test-facing, not PUN): when true, ConnectUsingSettings fails with OnFailedToConnectToPhoton.</summary>
    public static bool SimulateConnectionFailure;

    public static bool isMessageQueueRunning = true;
    public static int sendRate = 20;
    public static int sendRateOnSerialize = 10;

    private static bool s_Connected;
    private static bool s_InsideLobby;
    private static bool s_OfflineMode;
    private static bool s_LoadingLevelAndPausedNetwork;
    private static Room s_Room;
    private static PhotonPlayer s_Player = new PhotonPlayer();
    private static int s_LastViewId;
    private static readonly Dictionary<string, Room> s_Rooms = new Dictionary<string, Room>();
    private static readonly Queue<KeyValuePair<string, object[]>> s_Incoming = new Queue<KeyValuePair<string, object[]>>();
    private static readonly List<GameObject> s_Instantiated = new List<GameObject>();

    /// <summary>
    /// Stand-in only (host/test-facing, not PUN): another player, absent from this machine, creates a
    /// room on the server as its own CreateRoom would. The room is listed in the lobby and can be
    /// joined; that player stays in it as its master client.
    /// </summary>
    public static void SimulateRoomOfAnotherPlayer(string roomName, string playerName, RoomOptions roomOptions)
    {
        if (s_Rooms.ContainsKey(roomName))
        {
            Debug.LogWarning("PhotonNetwork.SimulateRoomOfAnotherPlayer : a room " + roomName + " already exists.");
            return;
        }
        Room r = new Room(roomName, roomOptions);
        PhotonPlayer other = new PhotonPlayer();
        other.name = playerName;
        r.Add(other);
        s_Rooms[roomName] = r;
    }

    public static PhotonPlayer player
    {
        get { return s_Player; }
    }

    public static string playerName
    {
        get { return s_Player.name; }
        set { s_Player.name = value; }
    }

    public static bool connected
    {
        get { return s_Connected || s_OfflineMode; }
    }

    public static bool inRoom
    {
        get { return s_Room != null; }
    }

    public static Room room
    {
        get { return s_Room; }
    }

    public static PhotonPlayer masterClient
    {
        get { return s_Room != null && s_Room.m_Players.Count > 0 ? s_Room.m_Players[0] : null; }
    }

    public static bool isMasterClient
    {
        get { return s_OfflineMode || (s_Room != null && masterClient == s_Player); }
    }

    public static PhotonPlayer[] playerList
    {
        get { return s_Room != null ? s_Room.m_Players.ToArray() : new PhotonPlayer[0]; }
    }

    /// <summary>The server's clock in seconds: here the host's clock.</summary>
    public static double time
    {
        get { return Time.realtimeSinceStartup; }
    }

    /// <summary>Offline mode: connected without a server, rooms are local. Can't be switched on while connected.</summary>
    public static bool offlineMode
    {
        get { return s_OfflineMode; }
        set
        {
            if (value == s_OfflineMode)
            {
                return;
            }
            if (value && s_Connected)
            {
                Debug.LogError("PhotonNetwork.offlineMode : can't start offline mode while connected.");
                return;
            }
            s_OfflineMode = value;
            if (!value && s_Room != null)
            {
                s_Room.Remove(s_Player);
                s_Room = null;
            }
        }
    }

    /// <summary>Round trip to the server in ms; the in-process server answers at once.</summary>
    public static int GetPing()
    {
        return 0;
    }

    /// <summary>Connects to the server and joins the default lobby (PUN's autoJoinLobby).</summary>
    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (s_Connected || s_OfflineMode)
        {
            Debug.LogWarning("PhotonNetwork.ConnectUsingSettings : already connected or in offline mode.");
            return false;
        }
        if (SimulateConnectionFailure)
        {
            Enqueue("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
            return true;
        }
        s_Connected = true;
        s_InsideLobby = true;
        Enqueue("OnConnectedToPhoton");
        Enqueue("OnJoinedLobby");
        return true;
    }

    /// <summary>The rooms listed in the lobby (empty outside it).</summary>
    public static RoomInfo[] GetRoomList()
    {
        List<RoomInfo> list = new List<RoomInfo>();
        if (s_InsideLobby)
        {
            foreach (Room r in s_Rooms.Values)
            {
                list.Add(r.ToLobbyInfo());
            }
        }
        return list.ToArray();
    }

    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (!CanChangeRoom("CreateRoom"))
        {
            return false;
        }
        if (s_Rooms.ContainsKey(roomName))
        {
            Enqueue("OnPhotonCreateRoomFailed", (object)new object[] { GameIdAlreadyExists, "A game with the name " + roomName + " already exists." });
            return true;
        }
        Room r = new Room(roomName, roomOptions ?? new RoomOptions());
        if (!s_OfflineMode)
        {
            s_Rooms[roomName] = r;
        }
        EnterRoom(r);
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!CanChangeRoom("JoinRoom"))
        {
            return false;
        }
        Room r;
        if (roomName == null || !s_Rooms.TryGetValue(roomName, out r))
        {
            Enqueue("OnPhotonJoinRoomFailed", (object)new object[] { GameDoesNotExist, "Game " + roomName + " does not exist." });
        }
        else if (r.m_MaxPlayers > 0 && r.PlayerCount >= r.m_MaxPlayers)
        {
            Enqueue("OnPhotonJoinRoomFailed", (object)new object[] { GameFull, "Game " + roomName + " is full." });
        }
        else
        {
            EnterRoom(r);
        }
        return true;
    }

    /// <summary>Leaves the room (its last player closes it), destroys what this client instantiated and returns to the lobby.</summary>
    public static bool LeaveRoom()
    {
        if (s_Room == null)
        {
            Debug.LogWarning("PhotonNetwork.LeaveRoom : not in a room.");
            return false;
        }
        foreach (GameObject go in s_Instantiated)
        {
            if (go != null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        s_Instantiated.Clear();
        s_Room.Remove(s_Player);
        if (s_Room.PlayerCount == 0)
        {
            s_Rooms.Remove(s_Room.Name);
        }
        s_Room = null;
        Enqueue("OnLeftRoom");
        if (s_Connected)
        {
            s_InsideLobby = true;
            Enqueue("OnJoinedLobby");
        }
        return true;
    }

    /// <summary>Instantiates the Resources prefab for this player: its PhotonViews get this player as owner and new view ids.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (s_Room == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate : can't instantiate " + prefabName + ", the client is not in a room.");
            return null;
        }
        GameObject prefab = Resources.Load(prefabName) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("PhotonNetwork.Instantiate : no prefab " + prefabName + " in Resources.");
            return null;
        }
        PhotonView[] views = prefab.GetComponentsInChildren<PhotonView>(true);
        if (views.Length == 0)
        {
            Debug.LogError("PhotonNetwork.Instantiate : prefab " + prefabName + " has no PhotonView.");
            return null;
        }
        // The ids go on the prefab while it is copied, so the copy's Awake already sees its owner.
        int[] oldOwners = new int[views.Length];
        int[] oldIds = new int[views.Length];
        for (int i = 0; i < views.Length; i++)
        {
            oldOwners[i] = views[i].ownerId;
            oldIds[i] = views[i].viewID;
            views[i].ownerId = s_Player.ID;
            views[i].viewID = s_Player.ID * MaxViewIds + ++s_LastViewId;
        }
        GameObject go;
        try
        {
            go = (GameObject)UnityEngine.Object.Instantiate(prefab, position, rotation);
        }
        finally
        {
            for (int i = 0; i < views.Length; i++)
            {
                views[i].ownerId = oldOwners[i];
                views[i].viewID = oldIds[i];
            }
        }
        s_Instantiated.Add(go);
        Debug.Log("PhotonNetwork.Instantiate : " + prefabName + " at " + position + " for player " + s_Player.ID);
        object[] info = new object[] { new PhotonMessageInfo() };
        foreach (UnityEngine.MonoBehaviour behaviour in go.GetComponents<UnityEngine.MonoBehaviour>())
        {
            CallMethod(behaviour, "OnPhotonInstantiate", info, false);
        }
        return go;
    }

    /// <summary>Loads a scene with the message queue paused; the PhotonHandler resumes it once the scene is loaded.</summary>
    public static void LoadLevel(int levelNumber)
    {
        PauseForLoad();
        SceneManager.LoadScene(levelNumber);
    }

    public static void LoadLevel(string levelName)
    {
        PauseForLoad();
        SceneManager.LoadScene(levelName);
    }

    private static void PauseForLoad()
    {
        EnsureHandler();
        isMessageQueueRunning = false;
        s_LoadingLevelAndPausedNetwork = true;
    }

    internal static void OnSceneLoaded()
    {
        if (s_LoadingLevelAndPausedNetwork)
        {
            s_LoadingLevelAndPausedNetwork = false;
            isMessageQueueRunning = true;
        }
    }

    private static bool CanChangeRoom(string operation)
    {
        if (!connected || s_Room != null)
        {
            Debug.LogError("PhotonNetwork." + operation + " : the client must be connected and not in a room.");
            return false;
        }
        return true;
    }

    private static void EnterRoom(Room r)
    {
        r.Add(s_Player);
        s_Room = r;
        s_InsideLobby = false;
        Enqueue("OnJoinedRoom");
    }

    private static void Enqueue(string callback, params object[] args)
    {
        EnsureHandler();
        s_Incoming.Enqueue(new KeyValuePair<string, object[]>(callback, args));
    }

    private static void EnsureHandler()
    {
        if (UnityEngine.Object.FindObjectOfType<PhotonHandler>() == null)
        {
            GameObject go = new GameObject("PhotonMono");
            go.AddComponent<PhotonHandler>();
            UnityEngine.Object.DontDestroyOnLoad(go);
        }
    }

    /// <summary>Raises the queued callbacks while the message queue runs.</summary>
    internal static void DispatchIncoming()
    {
        while (isMessageQueueRunning && s_Incoming.Count > 0)
        {
            KeyValuePair<string, object[]> message = s_Incoming.Dequeue();
            foreach (UnityEngine.MonoBehaviour behaviour in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>())
            {
                if (behaviour != null)
                {
                    CallMethod(behaviour, message.Key, message.Value, false);
                }
            }
        }
    }

    /// <summary>
    /// Calls the named method of the behaviour (any access, declared in its class or a base class)
    /// whose parameters take the arguments; a callback may also take none. RPCs need [PunRPC].
    /// </summary>
    internal static bool CallMethod(UnityEngine.MonoBehaviour target, string methodName, object[] args, bool rpc)
    {
        const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = target.GetType(); t != null && t != typeof(UnityEngine.MonoBehaviour); t = t.BaseType)
        {
            foreach (MethodInfo m in t.GetMethods(flags))
            {
                if (m.Name != methodName || (rpc && !m.IsDefined(typeof(PunRPC), true)))
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                object[] callArgs;
                if (Fits(ps, args))
                {
                    callArgs = args;
                }
                else if (!rpc && ps.Length == 0)
                {
                    callArgs = null;
                }
                else
                {
                    continue;
                }
                m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
                return true;
            }
        }
        return false;
    }

    private static bool Fits(ParameterInfo[] ps, object[] args)
    {
        if (ps.Length != args.Length)
        {
            return false;
        }
        for (int i = 0; i < ps.Length; i++)
        {
            Type pt = ps[i].ParameterType;
            if (args[i] == null ? pt.IsValueType && Nullable.GetUnderlyingType(pt) == null : !pt.IsInstanceOfType(args[i]))
            {
                return false;
            }
        }
        return true;
    }
}

/// <summary>PUN's hidden dispatcher object (DontDestroyOnLoad): raises the queued callbacks each frame.</summary>
internal class PhotonHandler : UnityEngine.MonoBehaviour
{
    private void Awake()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
    }

    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        PhotonNetwork.OnSceneLoaded();
    }

    private void Update()
    {
        PhotonNetwork.DispatchIncoming();
    }
}
