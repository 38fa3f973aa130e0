using UnityEngine;

/// <summary>
/// Spawns the local player's car in a multiplayer race through Photon, so every player in the room
/// gets a copy owned by this player. MultiplayerGameManager holds it in m_GameMaster.
/// </summary>
public class MultiplayerGamePlayMaster : MonoBehaviour
{
    /// <summary>
    /// prefabName is the car prefab's name, which Photon loads from Resources; it needs a
    /// PhotonView. Returns null when it could not be instantiated (not in a room, no such prefab).
    /// </summary>
    public GameObject InstantiatePlayerPrefab(string prefabName, Vector3 position, Quaternion rotation)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogError("MultiplayerGamePlayMaster : InstantiatePlayerPrefab : not in a Photon room, " + prefabName);
            return null;
        }

        GameObject player = PhotonNetwork.Instantiate(prefabName, position, rotation, 0);
        if (player == null)
        {
            Debug.LogError("MultiplayerGamePlayMaster : InstantiatePlayerPrefab : player == null, " + prefabName);
        }
        return player;
    }
}
