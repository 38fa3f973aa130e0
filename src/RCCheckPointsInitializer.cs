/*
 * Turns the waypoint containers in m_Path into a linked graph of RCCheckPoint nodes used for rank
 * detection. GetWaypoints walks the containers in array order. It gives every waypoint a fresh
 * checkpoint, a trigger BoxCollider copied from target, the RankDetector tag and a running ID, and
 * links each node to its predecessor. Containers flagged HasAlternative act as parallel branches,
 * which rejoin at the next plain container. A backward pass then fills DistanceRemaining, and the
 * finish node is linked to the start to close the lap. FindPath walks the graph recursively and
 * collects node sequences into PathList.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class RCCheckPointsInitializer : MonoBehaviour {
    /// <summary>
    /// Set in both Awake and OnEnable, so re-enabling the component claims it again.
    /// </summary>
    public static RCCheckPointsInitializer Instance;

    public RCC_AIWaypointsContainer[] m_Path;

    [Header("debug values:")]
    public int count;
    RCCheckPoint m_StartPoint;
    Transform[] waypoints;
    public GameObject target;
    public GameObject m_RaceEndPoint;

    /// <summary>
    /// Holds the nodes on FindPath's current walk; Dequeue removes the earliest one enqueued.
    /// </summary>
    Queue queue = new Queue();
    GameObject[] RankDetectors;


    float ListWeightOfPath = 9999999f;
    List<RCPath> PathList = new List<RCPath>();


    /// <summary>
    /// Reads m_Path directly rather than Path, so the array must already be filled. A checkpoint
    /// destroyed by a later GetWaypoints compares equal to null in Unity, so in that case the cache
    /// is looked up again.
    /// </summary>
    public RCCheckPoint GetStartWayPoint()
    {
        if (m_StartPoint == null)
        {
            Transform _tCheck = m_Path[0].waypoints[0];
            RCCheckPoint cpCheck = _tCheck.GetComponent<RCCheckPoint>();
            m_StartPoint = cpCheck;
        }
        return m_StartPoint;
    }
	/// <summary>
	/// When the array is empty, finds every container in the scene and stores each one at the index
	/// given by its ID. IDs must therefore be distinct and lie within 0 to count-1. Example:
	/// containers with IDs 2, 0, 1 end up in order 0, 1, 2.
	/// </summary>
	public  RCC_AIWaypointsContainer[] Path
    {
        get
        {
            if (m_Path == null || m_Path.Length == 0)
            {
                RCC_AIWaypointsContainer[] path = FindObjectsOfType<RCC_AIWaypointsContainer>() as RCC_AIWaypointsContainer[];
                m_Path = new RCC_AIWaypointsContainer[path.Length];
                for (int i = 0; i != path.Length; ++i)
                {
                    m_Path[path[i].ID] = path[i];
                }
            }
            return m_Path;
        }
    }

    void OnEnable () {
        Instance = this;
    }
    void Awake()
    {
        Instance = this;
    }
    void Start () {

    }

    void Update () {
    }

    public void GetWaypoints()
    {
        

        int CpID = 0;
        RCCheckPoint previousWP = null;
        Transform currentWP = null;


        for (int i = 0; i < m_Path.Length; i++)
        {          
            RCC_AIWaypointsContainer previousWayPointsContainer =null;
            RCC_AIWaypointsContainer currentWayPointsContainer = m_Path[i];
            // A branch starts numbering after the nearest earlier plain container. The code walks
            // back past any sibling branches and takes that container's last checkpoint ID plus
            // one. previousWayPointsContainer keeps that container, so the branch's first node is
            // linked from it below.
            if (currentWayPointsContainer.HasAlternative)
            {
                int container_Counter = 1;
                previousWayPointsContainer = m_Path[i-container_Counter];
                while (previousWayPointsContainer.HasAlternative)
                {
                    container_Counter++;
                    previousWayPointsContainer = m_Path[i -container_Counter];
                }
                previousWayPointsContainer = m_Path[i-container_Counter];
                CpID = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count - 1].GetComponent<RCCheckPoint>().ID + 1;
            }
            else
            {
                // For a plain container after a run of branches, CpID ends at the largest
                // branch-end ID plus one. Example: branches ending at 17 and then 14, processed in
                // that order, leave CpID at 15. Walking back, maxInt starts at 14, and the branch
                // ending at 17 raises CpID to 18.
                int saveIndex = 1;
                if (i>0)
                {
                    previousWayPointsContainer = m_Path[i-saveIndex];
                    int maxInt = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count-1].GetComponent<RCCheckPoint>().ID;
                    while (previousWayPointsContainer.HasAlternative)
                    {
                        if (maxInt < previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count - 1].GetComponent<RCCheckPoint>().ID)
                        {
                            maxInt = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count - 1].GetComponent<RCCheckPoint>().ID;
                            CpID = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count - 1].GetComponent<RCCheckPoint>().ID + 1;
                        }
                        previousWayPointsContainer = m_Path[i-(++saveIndex)];
                    }
                }               
                // Cleared so the first node of a plain container is linked through the i>0 case
                // below, not the branch case.
                previousWayPointsContainer = null;
            }        
            // Old checkpoints are destroyed immediately, so the lookup below finds none and each
            // run links freshly added components.
            clearCheckPointInContainer(currentWayPointsContainer);
            previousWP = null;
            for (int j = 0; j < currentWayPointsContainer.waypoints.Count; j++)
            {
                currentWP = currentWayPointsContainer.waypoints[j];
                RCCheckPoint cp = currentWP.GetComponent<RCCheckPoint>();
                if (cp == null)
                {
                    cp = currentWP.gameObject.AddComponent<RCCheckPoint>();
                }

                // Every collider is removed before the copy, so the BoxCollider read next is the
                // one copied from target.
                foreach (Collider colliders in currentWP.GetComponents<Collider>())
                {
                    DestroyImmediate(colliders);
                }

                RCMathf.CopyComponent<BoxCollider>(target.GetComponent<BoxCollider>(), currentWP.gameObject);
                currentWP.GetComponent<BoxCollider>().size = target.GetComponent<BoxCollider>().size;
                currentWP.GetComponent<BoxCollider>().isTrigger = true;
                cp.ID = CpID;
                currentWP.tag = "RankDetector";
                CpID++;

                // DistanceCovered is the RCMathf.DistanceExcudingYaxies value measured from the
                // node's predecessor. Only this within-container case and setLoopWayPoints fill
                // PreviousCheckPointerNodes.
                if (previousWP != null)
                {

                    previousWP.NextCheckPointerNodes.Add(cp);
                    cp.DistanceCovered = RCMathf.DistanceExcudingYaxies(cp.transform.position, previousWP.transform.position);
                    cp.PreviousCheckPointerNodes.Add(previousWP);
                }
                else if (previousWayPointsContainer != null)
                {
                    // First node of a branch: it is linked from the last node of the plain
                    // container found above.
                    RCCheckPoint wayLastCheckPoints = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count - 1].GetComponent<RCCheckPoint>();
                    wayLastCheckPoints.NextCheckPointerNodes.Add(cp);
                    cp.DistanceCovered = RCMathf.DistanceExcudingYaxies(cp.transform.position,
                                                                           wayLastCheckPoints.transform.position);
                }
                else if(i>0)
                {
                         
                    // First node of a plain container: it is fed either by the previous plain
                    // container's last node or by the last node of every branch in the run just
                    // before it. DistanceCovered is rewritten for each branch visited, so it keeps
                    // the distance to the lowest-indexed branch in that run.
                    int index = 1;
                    previousWayPointsContainer = m_Path[i-index];
                    if (!previousWayPointsContainer.HasAlternative)
                    {
                        RCCheckPoint lastCpInContainer = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count-1].GetComponent<RCCheckPoint>();
                        cp.DistanceCovered = RCMathf.DistanceExcudingYaxies(cp.transform.position,
                                                              lastCpInContainer.transform.position);
                        lastCpInContainer.NextCheckPointerNodes.Add(cp);
                    }
                    while (previousWayPointsContainer.HasAlternative)
                    {
                        RCCheckPoint previousCpInContainer = previousWayPointsContainer.waypoints[previousWayPointsContainer.waypoints.Count-1].GetComponent<RCCheckPoint>();
                        cp.DistanceCovered = RCMathf.DistanceExcudingYaxies(cp.transform.position,
                                                              previousCpInContainer.transform.position);
                        previousCpInContainer.NextCheckPointerNodes.Add(cp);
                        previousWayPointsContainer = m_Path[i-(++index)];
                    }              
                }
                previousWP = cp;
            }
        }
        RCCheckPoint _lastWp = m_Path[m_Path.Length - 1].waypoints[m_Path[m_Path.Length - 1].waypoints.Count - 1].GetComponent<RCCheckPoint>();
        _lastWp.DistanceRemaining = 0;
        // Walks back to front, so a node's first successor usually already has its value:
        // DistanceRemaining = that successor's DistanceRemaining + the node's own DistanceCovered.
        // Example: the finish is 0, so a node before it with DistanceCovered 10 gets 10. Nodes
        // without successors keep their value.
        for (int i = m_Path.Length - 1; i >= 0; i--)
        {
            for (int j = m_Path[i].waypoints.Count - 1; j >= 0; j--)
            {
                if (m_Path[i].waypoints[j].GetComponent<RCCheckPoint>().NextCheckPointerNodes.Count > 0)
                {
                    m_Path[i].waypoints[j].GetComponent<RCCheckPoint>().DistanceRemaining = m_Path[i].waypoints[j].GetComponent<RCCheckPoint>().NextCheckPointerNodes[0].DistanceRemaining +
                                                                                             m_Path[i].waypoints[j].GetComponent<RCCheckPoint>().DistanceCovered;
                }


            }
        }



        // Runs after the distance pass, so the finish had no successor during that pass and kept
        // zero.
        setLoopWayPoints();
    }

    /// <summary>
    /// Each call that follows a link advances that node's CurrentIndex. CurrentIndex lives on the
    /// checkpoint itself, so progress carries across calls.
    /// </summary>
    public
    void FindPath(RCCheckPoint CurrentNode)
    {
        queue.Enqueue(CurrentNode);

        if (CurrentNode.CurrentIndex < CurrentNode.NextCheckPointerNodes.Count)
        {

            if (CurrentNode.NextCheckPointerNodes.Count == 0)
            {
                // Copies the queued nodes into an RCPath whose weight is the sum of their
                // DistanceCovered values.
                List<RCCheckPoint> _checkPoints = new List<RCCheckPoint>();
                RCPath _path = new RCPath();
                float weithPath = 0;
                foreach (RCCheckPoint wPoints in queue)
                {
                    _checkPoints.Add(wPoints);
                    weithPath = weithPath + wPoints.DistanceCovered;
                }
                if (ListWeightOfPath < weithPath)
                {
                    ListWeightOfPath = weithPath;
                }
                _path.CheckPoints = _checkPoints;
                _path.WeightPath = weithPath;
                PathList.Add(_path);
            }
            FindPath(CurrentNode.NextCheckPointerNodes[CurrentNode.CurrentIndex++]);
        }
        else
        {
            queue.Dequeue();


        }
    }


    //refactoring functions
    public void _GetWaypoints()
    {
        // Starting from the last container, adds each container's child count minus one to count.
        // A run of adjacent branch containers adds a single value, the largest such figure
        // compared, rather than their sum. Example: plain containers with 5 and 4 children give 7.
        List<GameObject> AIRankDetectors = new List<GameObject>();
        count = 0;
        for (int i = Path.Length - 1; i >= 0; i--)
        {
            if (Path[i].HasAlternative)
            {
                int SplitCount = Path[i].transform.transform.childCount - 1;
                while (i > 0 && Path[i - 1].HasAlternative)
                {
                    if (SplitCount < Path[i].transform.transform.childCount - 1)
                    {
                        SplitCount = Path[i].transform.transform.childCount - 1;
                    }
                    i--;
                }
                count = count + SplitCount;
            }
            else
            {
                count = count + Path[i].transform.transform.childCount - 1;
            }
        }
    }

    void clearCheckPointInContainer(RCC_AIWaypointsContainer wayPointContainer)
    {
        foreach (Transform current in wayPointContainer.waypoints)
        {
            if (current.gameObject.GetComponent<RCCheckPoint>())
            {
                DestroyImmediate(current.gameObject.GetComponent<RCCheckPoint>());
            }
        }
    }


    //set waypoint
    void setLoopWayPoints()
    {
        // Links finish to start in both directions, so the graph forms a closed lap.
        RCCheckPoint CpStart = m_Path[0].waypoints[0].GetComponent<RCCheckPoint>();
        RCCheckPoint CpFinish = m_Path[m_Path.Length-1].waypoints[m_Path[m_Path.Length - 1].waypoints.Count-1].GetComponent<RCCheckPoint>();
        CpStart.PreviousCheckPointerNodes.Add(CpFinish);
        CpFinish.NextCheckPointerNodes.Add(CpStart);
    }















    /// <summary>
    /// One walked node sequence together with its summed DistanceCovered.
    /// </summary>
    public class RCPath
    {
        public List<RCCheckPoint> CheckPoints;
        public float WeightPath;

    }
}
