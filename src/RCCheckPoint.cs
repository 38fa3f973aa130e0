using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One node of the race route, on a waypoint of an RCC_AIWaypointsContainer. RCCheckPointsInitializer
/// numbers the nodes, links them and fills in the distances; RCCheckPointCounter and the AI drivers
/// follow the links.
/// </summary>
public class RCCheckPoint : MonoBehaviour
{
    /// <summary>
    /// Running number along the route from the start (0); parallel branches share a range.
    /// </summary>
    public int ID;

    /// <summary>
    /// Cursor into NextCheckPointerNodes used by RCCheckPointsInitializer.FindPath.
    /// </summary>
    public int CurrentIndex;

    /// <summary>
    /// Horizontal distance from the node before this one.
    /// </summary>
    public float DistanceCovered;

    /// <summary>
    /// Distance along the route from this node to the finish.
    /// </summary>
    public float DistanceRemaining;

    public List<RCCheckPoint> NextCheckPointerNodes = new List<RCCheckPoint>();
    public List<RCCheckPoint> PreviousCheckPointerNodes = new List<RCCheckPoint>();
}
