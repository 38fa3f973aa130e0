/*
 * Switches the car to AI driving for the replay. The EndRace event sets isReplay, and from then on
 * each Update calls AIControll. On its first call it adds an RCC_AICarController pointed at the
 * scene's waypoint container with a 280 speed cap.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RCReplayHandler : MonoBehaviour 
{
	protected List<Vector3> WayPoits;
	protected Vector3 LatWayPoint = Vector3.zero;
	public bool isReplay;
	public RCC_AIWaypointsContainer m_RCCAIWaypointsContainer;
	protected RCC_AICarController aiController;

	protected virtual void Start()
	{
		GameObject gameObject = new GameObject();
		this.m_RCCAIWaypointsContainer = (UnityEngine.Object.FindObjectOfType(typeof(RCC_AIWaypointsContainer)) as RCC_AIWaypointsContainer);
		RCEventHandler.EndRace += new RCEventHandler.Genaral(this.OnRaceEnd);
	}

	protected virtual void Update()
	{
		if (isReplay)
		{
			AIControll();
		}
	}

	protected virtual void AIControll()
	{
		// The cached controller keeps it from being added again on later frames.
		if (this.aiController == null)
		{
			this.aiController = base.gameObject.AddComponent<RCC_AICarController>();
			this.aiController.waypointsContainer = this.m_RCCAIWaypointsContainer;
			this.aiController.limitSpeed = true;
			this.aiController.maximumSpeed = 280f;
		}
	}

	private void OnRaceEnd()
	{
		this.isReplay = true;
	}
}
