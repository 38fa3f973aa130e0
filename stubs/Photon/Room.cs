// Stand-in for Photon PUN classic's rooms (in-process room server, one local player; see README).
using System.Collections.Generic;
using Hashtable = ExitGames.Client.Photon.Hashtable;

/// <summary>A room as the lobby lists it: name, player count and the lobby-visible custom properties.</summary>
public class RoomInfo
{
    private readonly string m_Name;
    private readonly Hashtable m_CustomProperties;
    protected int m_PlayerCount;

    internal RoomInfo(string name, int playerCount, Hashtable customProperties)
    {
        m_Name = name;
        m_PlayerCount = playerCount;
        m_CustomProperties = customProperties;
    }

    public string Name
    {
        get { return m_Name; }
    }

    public int PlayerCount
    {
        get { return m_PlayerCount; }
    }

    public Hashtable CustomProperties
    {
        get { return m_CustomProperties; }
    }
}

/// <summary>A room on the in-process server; PhotonNetwork.room is the one the local player is in (all its custom properties).</summary>
public class Room : RoomInfo
{
    internal readonly int m_MaxPlayers;
    internal readonly string[] m_LobbyKeys;
    internal readonly List<PhotonPlayer> m_Players = new List<PhotonPlayer>();
    internal int m_LastActorNr;

    internal Room(string name, RoomOptions options) : base(name, 0, CopyOf(options.CustomRoomProperties, null))
    {
        m_MaxPlayers = options.MaxPlayers;
        m_LobbyKeys = options.CustomRoomPropertiesForLobby ?? new string[0];
    }

    internal void Add(PhotonPlayer player)
    {
        player.ID = ++m_LastActorNr;
        m_Players.Add(player);
        m_PlayerCount = m_Players.Count;
    }

    internal void Remove(PhotonPlayer player)
    {
        m_Players.Remove(player);
        m_PlayerCount = m_Players.Count;
        player.ID = -1;
    }

    internal PhotonPlayer FindPlayer(int id)
    {
        return m_Players.Find(p => p.ID == id);
    }

    /// <summary>What the lobby's room list shows of this room.</summary>
    internal RoomInfo ToLobbyInfo()
    {
        return new RoomInfo(Name, PlayerCount, CopyOf(CustomProperties, m_LobbyKeys));
    }

    private static Hashtable CopyOf(Hashtable source, string[] keys)
    {
        Hashtable copy = new Hashtable();
        if (source != null)
        {
            foreach (KeyValuePair<object, object> pair in source)
            {
                if (keys == null || System.Array.IndexOf(keys, pair.Key as string) >= 0)
                {
                    copy.Add(pair.Key, pair.Value);
                }
            }
        }
        return copy;
    }
}

/// <summary>Settings of a room to create.</summary>
public class RoomOptions
{
    /// <summary>0: no limit.</summary>
    public byte MaxPlayers;
    public Hashtable CustomRoomProperties;
    /// <summary>The keys of CustomRoomProperties that the lobby's room list shows.</summary>
    public string[] CustomRoomPropertiesForLobby;
}

/// <summary>The lobby a room is listed in; the stand-in has only the default one.</summary>
public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}
