// Stand-in for the Realistic Car Controller asset's AI driver (plain kinematic car; with the game's
// own additions: the RCCheckPoint route, IsReverseTraffic, SetNosUse and protected virtual hooks;
// see README).
// Each physics step: Navigation steers toward the next waypoint and passes it within
// nextWaypointPassRadius, ApplyTorques hands gas / brake / steer to the car.
using UnityEngine;

public class RCC_AICarController : MonoBehaviour
{
    // The route: the linked RCCheckPoint nodes when the waypoints carry them, else waypointsContainer's
    // list in order. Unset, it starts at waypoint currentWaypointIndex of the container with ID 0.
    public RCC_AIWaypointsContainer waypointsContainer;
    public RCCheckPoint CurrentWayPoint;
    public RCCheckPoint StartPoint;
    public int currentWaypointIndex;
    // Reverse traffic drives the route backwards (PreviousCheckPointerNodes).
    public bool IsReverseTraffic;

    public bool limitSpeed;
    public float maximumSpeed = 100f;
    public bool smoothedSteer = true;
    public float nextWaypointPassRadius = 20f;
    public int lap;
    public int totalWaypointPassed;

    public bool ignoreWaypointNow;
    public bool raycasting;
    public LayerMask obstacleLayers;
    public float wideRayLength = 20f;
    public float tightRayLength = 20f;
    public float sideRayLength = 3f;
    public float rayInput;
    public float resetTime;

    public float gasInput;
    public float brakeInput;
    public float steerInput;
    public Rigidbody rigid;

    private RCC_CarControllerV3 m_CarController;
    private bool m_NosUse;

    // While set (by the game's NOS triggers) the AI keeps full gas past limitSpeed; cleared, the boost stops.
    public void SetNosUse(bool isUse)
    {
        m_NosUse = isUse;
        if (!isUse && m_CarController)
        {
            m_CarController.StopBoost();
        }
    }

    protected virtual void Awake()
    {
        m_CarController = GetComponent<RCC_CarControllerV3>();
        rigid = GetComponent<Rigidbody>();
        if (m_CarController)
        {
            m_CarController.AIController = true;
        }
    }

    // A switched-off driver leaves the car without inputs.
    private void OnDisable()
    {
        if (m_CarController)
        {
            m_CarController.gasInput = 0f;
            m_CarController.brakeInput = 0f;
            m_CarController.steerInput = 0f;
        }
    }

    protected virtual void Update()
    {
    }

    protected virtual void FixedUpdate()
    {
        if (!m_CarController || !m_CarController.engineRunning || !m_CarController.canControl)
        {
            return;
        }
        Navigation();
        FixedRaycasts();
        ApplyTorques();
        Resetting();
    }

    private RCC_AIWaypointsContainer RouteContainer()
    {
        if (waypointsContainer == null)
        {
            foreach (RCC_AIWaypointsContainer container in FindObjectsOfType<RCC_AIWaypointsContainer>())
            {
                if (container.ID == 0)
                {
                    waypointsContainer = container;
                }
            }
        }
        return waypointsContainer;
    }

    // The waypoint driven to now; picks up the route the first time.
    private Transform Target()
    {
        if (CurrentWayPoint != null)
        {
            return CurrentWayPoint.transform;
        }
        RCC_AIWaypointsContainer container = RouteContainer();
        if (container == null || container.waypoints.Count == 0)
        {
            return null;
        }
        currentWaypointIndex = Mathf.Clamp(currentWaypointIndex, 0, container.waypoints.Count - 1);
        Transform target = container.waypoints[currentWaypointIndex];
        if (StartPoint == null)
        {
            StartPoint = container.waypoints[0].GetComponent<RCCheckPoint>();
        }
        CurrentWayPoint = target.GetComponent<RCCheckPoint>();
        return target;
    }

    private void PassWaypoint()
    {
        totalWaypointPassed++;
        if (CurrentWayPoint != null)
        {
            var nodes = IsReverseTraffic ? CurrentWayPoint.PreviousCheckPointerNodes : CurrentWayPoint.NextCheckPointerNodes;
            RCCheckPoint next = nodes.Count > 0 ? nodes[Random.Range(0, nodes.Count)] : StartPoint;
            if (next == StartPoint)
            {
                lap++;
            }
            CurrentWayPoint = next;
            if (next != null)
            {
                currentWaypointIndex = next.ID;
            }
            return;
        }
        int count = waypointsContainer.waypoints.Count;
        currentWaypointIndex += IsReverseTraffic ? -1 : 1;
        if (currentWaypointIndex >= count || currentWaypointIndex < 0)
        {
            currentWaypointIndex = (currentWaypointIndex + count) % count;
            lap++;
        }
    }

    protected virtual void Navigation()
    {
        Transform target = Target();
        gasInput = 0f;
        brakeInput = 0f;
        if (target == null)
        {
            return;
        }
        Vector3 local = transform.InverseTransformPoint(target.position);
        local.y = 0f;
        float angle = Mathf.Atan2(local.x, local.z) * Mathf.Rad2Deg;
        steerInput = Mathf.Clamp(angle / Mathf.Max(1f, m_CarController.steerAngle), -1f, 1f);
        gasInput = 1f;
        if (local.magnitude < nextWaypointPassRadius)
        {
            PassWaypoint();
        }
    }

    // The plain car meets no obstacles and never gets stuck, so the stand-in's rays and reset do nothing.
    protected virtual void FixedRaycasts()
    {
    }

    protected virtual void ApplyTorques()
    {
        float gas = gasInput;
        if (limitSpeed && !m_NosUse)
        {
            // Full gas up to 90% of maximumSpeed, none at it.
            gas *= Mathf.Clamp01(Mathf.Lerp(10f, 0f, m_CarController.speed / Mathf.Max(1f, maximumSpeed)));
        }
        m_CarController.gasInput = gas;
        m_CarController.brakeInput = brakeInput;
        m_CarController.handbrakeInput = 0f;
        m_CarController.steerInput = smoothedSteer ? Mathf.Lerp(m_CarController.steerInput, steerInput, Time.fixedDeltaTime * 20f) : steerInput;
    }

    protected virtual void Resetting()
    {
    }

    protected virtual void OnTriggerEnter(Collider col)
    {
    }

    protected virtual void OnTriggerExit(Collider col)
    {
    }
}
