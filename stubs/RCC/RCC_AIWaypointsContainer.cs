// Stand-in for the Realistic Car Controller asset's AI waypoints container (plain kinematic car; with
// the game's own additions ID and HasAlternative; see README).
// The waypoints are the list the host fills, or else the container's children in order.
using System.Collections.Generic;
using UnityEngine;

public class RCC_AIWaypointsContainer : MonoBehaviour
{
    // Place of the container on the track (0 = the start); HasAlternative marks a branch beside the one before it.
    public int ID;
    public bool HasAlternative;

    [SerializeField]
    private List<Transform> m_Waypoints = new List<Transform>();

    public List<Transform> waypoints
    {
        get
        {
            if (m_Waypoints.Count == 0)
            {
                foreach (Transform child in transform)
                {
                    m_Waypoints.Add(child);
                }
            }
            return m_Waypoints;
        }
    }
}
