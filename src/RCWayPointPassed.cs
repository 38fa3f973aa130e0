using UnityEngine;

/// <summary>
/// Put on an AI spawn point: how many route waypoints a racer starting there counts as already
/// passed. RCGameIntializer hands it to the AI driver's totalWaypointPassed.
/// </summary>
public class RCWayPointPassed : MonoBehaviour
{
    public int m_WayPointPassed;

    public int WayPointPassed
    {
        get
        {
            return m_WayPointPassed;
        }
    }
}
