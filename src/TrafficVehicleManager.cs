/*
 * Spawns traffic cars on waypoints and keeps only the ones near the player active. A car is
 * tracked as soon as instantiateTraffic adds it, but Update does nothing until PlayerTransform is
 * set. After that, each frame every car within EnableDistance is switched on, with its engine
 * started if needed. Every car farther away is switched off.
 */
using UnityEngine;
using System.Collections.Generic;

public class TrafficVehicleManager : MonoBehaviour {
    public Transform PlayerTransform;
    /// <summary>
    /// Radius in world units. At the default of 100, a car 120 units away stays deactivated until
    /// the player comes closer.
    /// </summary>
    public float EnableDistance = 100f;
    List<GameObject> m_TrafficvehiclesInScene = new List<GameObject>();
    void Update()
    {
        if(PlayerTransform == null)
        {
            return;
        }
        float distCar;
        for (int TrafficIndex = 0; TrafficIndex < m_TrafficvehiclesInScene.Count; TrafficIndex++)
        {
            GameObject _traffic = m_TrafficvehiclesInScene[TrafficIndex];
            
            distCar = Vector3.Distance(PlayerTransform.position, _traffic.transform.position);
            if(distCar< EnableDistance)
            {
                // The engine is only checked when a car goes from inactive to active, not every
                // frame.
                if (!_traffic.activeInHierarchy) {
                    _traffic.SetActive(true);
                    RCC_CarControllerV3 m_CarCtrl = _traffic.GetComponent<RCC_CarControllerV3>();

                    if (!m_CarCtrl.engineRunning)
                    {
                        m_CarCtrl.StartVehicleEngine();
                    }
                }
            }
            else
            {
                if (_traffic.activeInHierarchy)
                {
                    _traffic.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Spawns a traffic car at a waypoint. Reverse traffic is turned around by yawing the spawn
    /// rotation 180 degrees. The spawn waypoint must have an RCCheckPoint, whose ID becomes the car's starting
    /// waypoint index.
    /// </summary>
    public void instantiateTraffic (GameObject trafficVehicle, Transform spawnTransform, bool isForwardTraffic)
	{
        GameObject m_TrafficVehicle = GameObject.Instantiate(trafficVehicle, spawnTransform.position, spawnTransform.rotation) as GameObject;
        RCC_AICarController m_RCAICarController = m_TrafficVehicle.GetComponent<RCC_AICarController>();
        if (isForwardTraffic)
        {

            m_RCAICarController.IsReverseTraffic = false;
            
        }
        else
        {           
            // Multiplying on the right turns the car about its own up axis, so it faces back along
            // the waypoint's direction.
            m_TrafficVehicle.transform.rotation = m_TrafficVehicle.transform.rotation * Quaternion.Euler(0f, 180f, 0f);
            m_RCAICarController.IsReverseTraffic = true;
        }
        RCCheckPoint _spawnCheckPoint = spawnTransform.GetComponent<RCCheckPoint> ();
        // Points the AI's waypoint index and current waypoint at the spawn checkpoint instead of
        // leaving them at their defaults.
        m_RCAICarController.currentWaypointIndex = _spawnCheckPoint.ID;
        m_RCAICarController.CurrentWayPoint = _spawnCheckPoint;
        if (m_TrafficvehiclesInScene != null)
        {
            m_TrafficvehiclesInScene.Add(m_TrafficVehicle);
        }

    }




}
