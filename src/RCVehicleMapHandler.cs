/*
 * Spawns a minimap marker for this car at Start. Single player uses one prefab; multiplayer picks
 * the local or remote prefab by PhotonView ownership. Each marker gets an RCOrthoSmoothFollow that
 * tracks this transform and is registered with Minimap. The most recently spawned marker is kept
 * so KillMarker can destroy it.
 */
using UnityEngine;
using UnityEngine.UI;

public class RCVehicleMapHandler : MonoBehaviour
{

    public GameObject m_MapReprentPrefab;
    public GameObject m_LocalPlayerRepresentPrefab;
    public GameObject m_RemotePlayerRepresentPrefab;

    private GameObject m_SpawnedMarker;

    /// <summary>
    /// Destroys the spawned marker, not the GameObject this handler is on.
    /// </summary>
    public void KillMarker()
    {
        if (m_SpawnedMarker)
        {
            Destroy(m_SpawnedMarker);
        }
    }

    private void AddSmoothFollow(GameObject _instancedMarker)
    {
        // Adds the follow component at runtime and points it at this car's transform.
        RCOrthoSmoothFollow _template = _instancedMarker.AddComponent<RCOrthoSmoothFollow>();
        _template.target = transform;
    }

    private void InstanceSinglePlayerMarker()
    {
        
        if (m_MapReprentPrefab)
        {
           GameObject newmarker =  GameObject.Instantiate(m_MapReprentPrefab, transform.position, transform.rotation) as GameObject;

            AddSmoothFollow(newmarker);

            AtachToMinimap(newmarker.transform);
        }
        else
        {
            Debug.LogError("RCVehicleMapHandler : Start() : m_MapReprentPrefab == null");
        }
        
    }

      private void InstanceMultiplayerMarkerMain()
    {
        if(m_LocalPlayerRepresentPrefab)
        {
           GameObject newmarker = GameObject.Instantiate(m_LocalPlayerRepresentPrefab, transform.position, transform.rotation) as GameObject;

           AddSmoothFollow(newmarker);
            AtachToMinimap(newmarker.transform);
        }
        else
        {
            Debug.LogError("RCVehicleMapHandler : Start() : m_MapReprentPrefab == null");
        }
        
    }
    private void InstanceMultiplayerMarkerRemote()
    {
        if(m_RemotePlayerRepresentPrefab)
        {
            GameObject newmarker = GameObject.Instantiate(m_RemotePlayerRepresentPrefab, transform.position, transform.rotation) as GameObject;
            AddSmoothFollow(newmarker);
            AtachToMinimap(newmarker.transform);
        }
        else
        {
            Debug.LogError("RCVehicleMapHandler : Start() : m_MapReprentPrefab == null");
        }
        
    }

    private void AtachToMinimap(Transform _marker)
    {
        if(_marker == null)
        {
            Debug.LogError("RCVehicleMapHandler : AtachToMinimap : _marker == null");
            return;
        }

        // Stored before the Minimap check, so KillMarker still works when registration fails.
        m_SpawnedMarker = _marker.gameObject;

        // The main flag depends only on whether an AI controller is present, not on PhotonView
        // ownership.
        bool _isMainCar = true;
        if (GetComponent<RCC_AICarController>())
        {
            _isMainCar = false;
        }

        if(Minimap.Instance)
        {
            Minimap.Instance.RegTarget(_marker, _isMainCar);
        }
        else
        {
            Debug.LogError("MinimapTarget : Start : Minimap.Instance == null");
        }
    }

    private void Start()
    {
        // Each car gets exactly one marker: the single-player one here, or one of the two
        // multiplayer branches below.
        if (!GlobalMultiplayerValues.IsMultiplayer)
        {
			InstanceSinglePlayerMarker();
        }

        
        if (GlobalMultiplayerValues.IsMultiplayer)
        {
            // In multiplayer a PhotonView is required here, since it is used without a null check.
            PhotonView photonView = GetComponent<PhotonView>();
            if (photonView.isMine)
            {
                InstanceMultiplayerMarkerMain();
            }
            if (!photonView.isMine)
            {
                InstanceMultiplayerMarkerRemote();
            }
        }
    }
}
