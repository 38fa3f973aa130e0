/*
 * Tracks one car's progress around a checkpoint loop. Trigger hits on objects tagged RankDetector
 * advance the last passed checkpoint, the checkpoint counter and the lap. Update turns the last
 * passed checkpoint into a remaining distance, and a coroutine started in Start sets the
 * wrong-direction flag every two seconds. CounterPassed and DistanceRemaining combine this state
 * for ranking, and Rank is only stored through SetRank.
 */
using UnityEngine;
using System.Collections;

public class RCCheckPointCounter : MonoBehaviour {

	[SerializeField]
	private int m_Lap;

	public int m_TotalWayPointsCount;

	public int m_CheckPointCounterTouch;

	[SerializeField]
	public int m_CurrentCounter = 0;
	private bool m_isTriggred = false;

	[Header("Debug finished race:")]
	public bool m_FinishedRace = false;

	[Header("Debug current direction:")]
	[SerializeField]
	private bool m_IsInWrongDirection;
	[SerializeField]
	private int Rank = 0;

	[Header("Debug Remote multipalyer car:")]
	public bool m_IsRemoteMultiplayer = false;

	[Header("Debug values:")]
	public RCCheckPoint m_LastPassedCheckPoint;
	public int PredictedID;
	public RCCheckPoint m_NextWayPoint;
	public float DistanceToNextNode;
	public float m_DistanceRemaining;
	public float m_DistanceRemainingAtCheckPoint;


	public bool m_ControlPointForTryFinishReached;

	private RCCheckPoint m_StartNode;

	private float DistanceReached;



	public void SetRank(int _rank)
	{
		Rank = _rank;
	}
	public int GetRank()
	{
		return Rank;
	}

	public bool GetisWrongDirection()
	{
		return m_IsInWrongDirection;
	}

	private void SetIsWrongDirection(bool isWrong)
	{
		m_IsInWrongDirection = isWrong;
	}

	public int CounterPassed
	{
		get
		{
			if(GlobalMultiplayerValues.IsMultiplayer)
			{
				// Example: lap 2 with 40 waypoints and counter 15 gives 15 + 2 * 40 = 95.
				return m_CurrentCounter + (m_Lap * m_TotalWayPointsCount) ;
			}
			else
			{
				if(m_FinishedRace)
				{
					// Offline, a finished car reports a fixed 999999 instead of its count.
					return 999999;
				}
				else
				{
					return  m_CurrentCounter + (m_Lap * m_TotalWayPointsCount) ;
				}
			}
		}
	}
	public int Lap
	{
		get
		{
			return m_Lap;
		}
		set
		{
			m_Lap = value;
		}
	}

	public bool IsRemoteMultiplayer
	{
		set
		{
			m_IsRemoteMultiplayer = value;
		}
	}
	public float DistanceRemaining
	{
		get
		{
			if(GlobalMultiplayerValues.IsMultiplayer)
			{
				return m_DistanceRemaining;
			}
			else
			{
				if(m_FinishedRace)
				{
					return 0.0f;
				}
				else
				{
					return m_DistanceRemaining;
				}
			}

		}
	}

	public int GetWaypointsCount()
	{
		return m_TotalWayPointsCount;
	}

	public void SetWayPointsCount(int val)
	{
		m_TotalWayPointsCount = val;
	}



	private IEnumerator UpdateWrongDirection()
	{
		float _dist_1 = 0f;
		float _dist_2 = 0f;

		float _lastTimeGoodDirection = 0f;
		float _lastTimeBadDirection = 0f;

		bool _isWrongByDistance = false;
		bool _isWrongByDirection = false;


		while(true)
		{
			_dist_1 = DistanceRemaining;
			yield return new WaitForSeconds(2.0f);
			_dist_2 = DistanceRemaining;

			float _difDistance = _dist_1 - _dist_2;
			// Wrong by distance when the remaining distance fell by less than one unit over the
			// two seconds, including when it grew.
			if(_difDistance < 1.0f)
			{
				_isWrongByDistance = true;
			}
			else
			{
				_isWrongByDistance = false;
			}


			// Without both checkpoints the loop skips the flag update, so the previous
			// wrong-direction state stays in place.
			if(!m_NextWayPoint || !m_LastPassedCheckPoint)
			{
				_isWrongByDirection = false;
				continue;
			}
			
			Transform _nextNodeT = m_NextWayPoint.transform;
			float angle = Vector3.Angle(transform.forward, (_nextNodeT.position- transform.position)); 
		
			// More than 150 degrees between the car's forward and the direction to the next
			// waypoint means it faces away; both tests must agree to set the flag.
			if(Mathf.Abs(angle) > 150)
			{
				_isWrongByDirection = true;
			}
			else
			{
				_isWrongByDirection = false;
			}

			if(_isWrongByDirection && _isWrongByDistance)
			{
				SetIsWrongDirection(true);
			}
			else
			{
				SetIsWrongDirection(false);
			}
		}
	}

	private RCCheckPoint getRCCheckPointWithID(int id)
	{
		RCCheckPoint ret = null;


		// Scans every waypoint of every container; if no ID matches, the last checkpoint examined
		// is returned, and null only when there are no waypoints.
		RCC_AIWaypointsContainer[] sceneWaypoints = FindObjectsOfType(typeof(RCC_AIWaypointsContainer)) as RCC_AIWaypointsContainer[];

		for (int i = 0; i < sceneWaypoints.Length; i++)
		{
			for (int j = 0; j < sceneWaypoints[i].waypoints.Count; j++)
			{
				ret = sceneWaypoints[i].waypoints[j].GetComponent<RCCheckPoint>();
				if(ret.ID == id)
				{
					return ret;
				}

			}
		}

		return ret;
	}

	private void OnTriggerEnter(Collider other) 
	{
		if(m_IsRemoteMultiplayer)
		{
			return;
		}

		
		if (other.gameObject.tag == "RankDetector") 
		{
			m_CheckPointCounterTouch++;

			RCCheckPoint CheckPointCounter = other.transform.GetComponent<RCCheckPoint>();

			if(m_LastPassedCheckPoint != null)
			{			
				// Drops a hit more than 50 IDs ahead of the last passed checkpoint.
				if(CheckPointCounter.ID - m_LastPassedCheckPoint.ID > 50)
				{
					return;
				}

				foreach(RCCheckPoint checkpoint in m_LastPassedCheckPoint.NextCheckPointerNodes)
				{
					// Example: last passed 10 with next node 11; a hit on 14 gives -3 and is
					// accepted, a hit on 5 gives 6 and is ignored.
					int difference = checkpoint.ID - CheckPointCounter.ID;
					// Any checkpoint ahead of the expected next one (within the 50 above) is accepted,
					// allowing missed triggers, and so is one up to 5 IDs before it.
					if(difference <= 5)
					{
						m_DistanceRemainingAtCheckPoint = CheckPointCounter.DistanceRemaining;
					

						m_CurrentCounter = CheckPointCounter.ID;

		
						m_LastPassedCheckPoint = CheckPointCounter;
					
						break;
					}

				}

				// Lap end: the hit checkpoint leads back to ID 0, lies within 5 IDs of the last
				// passed one, and less than 200 units remain. The lap counts only if the counter
				// is nonzero, and clearing the last passed checkpoint sends the next trigger to
				// the else branch below.
				if(CheckPointCounter.NextCheckPointerNodes[0].ID == 0 && CheckPointCounter.ID - m_LastPassedCheckPoint.ID <= 5 && DistanceRemaining < 200)
				{
					if(m_CurrentCounter != 0)
					{
						m_Lap++;
					}
					m_CurrentCounter = 0;
					m_LastPassedCheckPoint = null;
				}

			}
			else
			{
				if(GlobalMultiplayerValues.IsMultiplayer)
				{
					// In multiplayer the checkpoint is looked up by the current counter, not taken
					// from the one just touched.
					m_LastPassedCheckPoint = getRCCheckPointWithID(m_CurrentCounter);
					m_DistanceRemainingAtCheckPoint = m_LastPassedCheckPoint.DistanceRemaining;
					m_CurrentCounter = m_LastPassedCheckPoint.ID;
				}
				else
				{
					// Offline, progress restarts only on a checkpoint with ID 5 or lower.
					if(CheckPointCounter.ID <= 5)
					{
						m_DistanceRemainingAtCheckPoint = CheckPointCounter.DistanceRemaining;
					
						
						
						m_CurrentCounter = CheckPointCounter.ID;
						m_LastPassedCheckPoint = CheckPointCounter;
					}
				}
			}
		}
	}

	private void OnTriggerExit(Collider hit) 
	{
		
		m_isTriggred = false;
	}

	private RCCheckPoint StartNode
	{
		get
		{
			if(m_StartNode != null)
			{
				return m_StartNode;
			}

			// Found once and cached: the first waypoint of the container whose ID is 0.
			RCC_AIWaypointsContainer[] sceneWaypoints = FindObjectsOfType(typeof(RCC_AIWaypointsContainer)) as RCC_AIWaypointsContainer[];
			
			for (int i = 0; i < sceneWaypoints.Length; i++)
			{
				if(sceneWaypoints[i].ID == 0)
				{
					m_StartNode = sceneWaypoints[i].waypoints[0].GetComponent<RCCheckPoint>();
					return m_StartNode;

				}
			}
			return null;
		}
	}

	private void Start ()
	{
		if(StartNode == null)
		{
			// Disabling stops Update, which reads StartNode on every path.
			this.enabled = false;
		}

		StartCoroutine(UpdateWrongDirection());
	}
	
	private void Update ()
	{
		if(m_LastPassedCheckPoint != null)
		{
			if(m_LastPassedCheckPoint.NextCheckPointerNodes.Count <= 0)
			{
				DistanceToNextNode =  RCMathf.DistanceExcudingYaxies(StartNode.transform.position , transform.position);
			}
			else
			{
				DistanceToNextNode = RCMathf.DistanceExcudingYaxies(m_LastPassedCheckPoint.NextCheckPointerNodes[0].transform.position , transform.position);
				m_NextWayPoint = m_LastPassedCheckPoint.NextCheckPointerNodes[0];
			}

			// Example: 1000 remaining at the checkpoint, DistanceCovered 50 and 30 to the next
			// node gives 1000 - (50 - 30) = 980.
			m_DistanceRemaining = m_DistanceRemainingAtCheckPoint - (m_LastPassedCheckPoint.DistanceCovered - DistanceToNextNode);		
		}
		else
		{
			// Before any checkpoint counts, remaining distance is the distance to the start node
			// plus the start node's own remaining distance.
			m_DistanceRemaining = RCMathf.DistanceExcudingYaxies(StartNode.transform.position , transform.position) + StartNode.DistanceRemaining;
		}

	}
}
