using UnityEngine;

/// <summary>
/// The race scene's start grid, set in the inspector: the player's spawn point, the AI grid slots
/// and the waypoint the intro camera starts from. GetSpawnPoint hands out the AI slots in order,
/// one per read, so the n-th AI spawned gets slot n (wrapping when there are more AIs than slots,
/// as the initializer's GetSpawnPoints[i % Length] lookup does).
/// </summary>
public class RCSpawnPoints : MonoBehaviour
{
    [Header("Player:")]
    public Transform m_MainPlayerSpawnPoint;

    [Header("AI grid, in spawn order:")]
    public Transform[] m_SpawnPoints;

    [Header("Intro camera start:")]
    public Transform m_LastWaypoint;

    private int m_NextSpawnIndex = 0;

    /// <summary>
    /// The next free AI slot; every read moves on to the following slot. Without slots the spawn
    /// points object itself is returned, after logging an error.
    /// </summary>
    public Transform GetSpawnPoint
    {
        get
        {
            if (m_SpawnPoints == null || m_SpawnPoints.Length == 0)
            {
                Debug.LogError("RCSpawnPoints : GetSpawnPoint : m_SpawnPoints is empty");
                return transform;
            }

            Transform _point = m_SpawnPoints[m_NextSpawnIndex % m_SpawnPoints.Length];
            m_NextSpawnIndex++;
            return _point;
        }
    }

    /// <summary>
    /// All AI slots, in spawn order.
    /// </summary>
    public Transform[] GetSpawnPoints
    {
        get
        {
            return m_SpawnPoints;
        }
    }

    public Transform GetMainPlayerSpawnPoint()
    {
        if (m_MainPlayerSpawnPoint == null)
        {
            Debug.LogError("RCSpawnPoints : GetMainPlayerSpawnPoint : m_MainPlayerSpawnPoint == null");
        }
        return m_MainPlayerSpawnPoint;
    }

    public Transform GetLastWaypoint()
    {
        if (m_LastWaypoint == null)
        {
            Debug.LogError("RCSpawnPoints : GetLastWaypoint : m_LastWaypoint == null");
        }
        return m_LastWaypoint;
    }
}
