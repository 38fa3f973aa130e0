/// <summary>
/// Replay handler that, the first time AIControll runs, moves the car to the first waypoint and
/// adds an RC_HCAIController. That controller follows the same waypoints, with speed limited to
/// 280.
/// </summary>
public class RC_HCReplayHandler : RCReplayHandler
{
    private RC_HCAIController Controller;

    protected override void Start()
    {
        base.Start();
    }

    protected override void Update()
    {
        base.Update();
    }

    protected override void AIControll()
    {
        if (Controller == null)
        {
            transform.position = m_RCCAIWaypointsContainer.waypoints[0].transform.position;
            transform.rotation = m_RCCAIWaypointsContainer.waypoints[0].transform.rotation;
            Controller = gameObject.AddComponent<RC_HCAIController>();
            Controller.waypointsContainer = m_RCCAIWaypointsContainer;
            Controller.limitSpeed = true;
            Controller.maximumSpeed = 280;
        }
    }
}
