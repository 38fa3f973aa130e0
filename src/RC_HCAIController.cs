/*
 * Adapts the inherited RCC_AICarController AI to drive an RHCHovercraftController. On each physics
 * step while the hovercraft can be controlled, it turns the body toward the current checkpoint,
 * casts ten obstacle rays and converts their hits into steering. It then hands gas and steering to
 * the hovercraft and backs up when stuck. The steering input comes only from the ray sum, while
 * heading toward the checkpoint is achieved by rotating the transform directly. Checkpoints form a
 * graph through NextCheckPointerNodes, entered at the first waypoint of the container whose ID is
 * 0.
 */
using UnityEngine;

public class RC_HCAIController : RCC_AICarController {

	private RHCHovercraftController HCController;



	protected override void Awake () {

		HCController = GetComponent<RHCHovercraftController>();
		rigid = GetComponent<Rigidbody>();

		// Marks the hovercraft as AI-driven before any input is written to it.
		HCController.AIController = true;

		RCC_AIWaypointsContainer[] suitableWaypoints = FindObjectsOfType<RCC_AIWaypointsContainer>();

		for (int i = 0; i < suitableWaypoints.Length; i++){

			// If several containers have ID 0, the last one found wins. If none does,
			// CurrentWayPoint stays null and Navigation returns at once.
			if(suitableWaypoints[i].ID == 0){
				CurrentWayPoint = suitableWaypoints[i].waypoints[0].GetComponent<RCCheckPoint>();
				StartPoint = CurrentWayPoint;
			}
		}




	}

	/// <summary>
	/// Left empty so that the base class's per-frame logic does not run; all driving happens in
	/// FixedUpdate.
	/// </summary>
	protected override void Update () {

	}

	protected override void FixedUpdate () {

		if (!HCController.canControl)
			return;
		
		// Navigation reads the rayInput left by the previous step's FixedRaycasts. FixedRaycasts
		// may then zero gasInput before ApplyTorques passes it on.
		Navigation();
		FixedRaycasts();
		ApplyTorques();
		Resetting();
	}


	protected override void Navigation(){



		if(CurrentWayPoint == null)
			return;
		
		// The checkpoint is taken at this object's own height and converted to local space. It is
		// used only for the pass-radius check.
		Vector3 nextPoint = transform.InverseTransformPoint(new Vector3(CurrentWayPoint.transform.position.x, transform.position.y, CurrentWayPoint.transform.position.z));
		float directionFactor = Mathf.Clamp(transform.InverseTransformDirection((transform.position - CurrentWayPoint.transform.position) / Vector3.Distance(transform.position, CurrentWayPoint.transform.position)).x * 15f, -1f, 1f);
		// The target direction includes any height difference, so the body pitches as well as yaws
		// toward a checkpoint above or below it.
		Quaternion newRot = Quaternion.LookRotation(CurrentWayPoint.transform.position - transform.position);
		transform.rotation = Quaternion.Slerp(transform.rotation, newRot, (10f) * Time.deltaTime);

		#region Direction.
		// When reversing (direction not 1), the sign of the ray input is flipped.
		if(HCController.direction == 1){

			if(!ignoreWaypointNow){
				steerInput = Mathf.Clamp(rayInput, -1f, 1f);
			}else{
				steerInput = Mathf.Clamp(rayInput , -1f, 1f);
			}

		}else{

			steerInput = Mathf.Clamp(-rayInput, -1f, 1f);
		}
		#endregion

		#region Gas & Brake & Go backward.
		// Gas is always set to full here. ApplyTorques may scale it, and FixedRaycasts may zero it
		// for the current step.
		gasInput = 1.0f;
		#endregion

		#region Check the distance between next waypoint.

		Vector3 dist = nextPoint; dist.y = 0;
		// When the last node has no successors, the lap counter rises and the walk restarts from
		// StartPoint, whose successor is then chosen.
		if (dist.magnitude < nextWaypointPassRadius){

            if (CurrentWayPoint.NextCheckPointerNodes.Count == 0)
            {
                lap++;
                CurrentWayPoint = StartPoint;
            }

            // Random.Range with ints excludes its upper bound, so each branch is picked with equal
            // chance.
            CurrentWayPoint = CurrentWayPoint.NextCheckPointerNodes[Random.Range(0,CurrentWayPoint.NextCheckPointerNodes.Count )];
                totalWaypointPassed++;
		}
		#endregion
	}


	protected override void ApplyTorques () {

		if(HCController.direction == 1){

			// With a speed limit, the gas scale is clamp01(lerp(10, 0, speed / maximumSpeed)). For
			// a maximum of 100, speeds up to 90 give full gas, 95 gives 0.5 and 100 gives 0.
			if(!limitSpeed)
				HCController.gasInput = gasInput;
			else
				HCController.gasInput = gasInput * Mathf.Clamp01(Mathf.Lerp(10f, 0f, HCController.speed / maximumSpeed));

		}else{
			
				// While reversing, the gas input is held at 0.
				HCController.gasInput = 0f;
		}


		if(smoothedSteer)
			HCController.steerInput = Mathf.Lerp(HCController.steerInput, steerInput, Time.deltaTime * 20f);
		else
			HCController.steerInput = steerInput;

	}

	protected override void Resetting () {

		if (!HCController.engineRunning)
			return;


		// Stuck time builds up only while speed is at most 5 and local forward velocity is below
		// 1.
		if (HCController.speed <= 5f)
		{
			if (transform.InverseTransformDirection(rigid.velocity).z < 1f)
				resetTime += Time.deltaTime;
		}


        // After 4 s stuck, the hovercraft switches to reverse. It returns to forward, and the
        // timer resets, at 6 s or once speed reaches 25. Between those events the timer is not
        // reset.
        if (resetTime >= 4.0f)
        {
            HCController.direction = -1;
        }

        if (resetTime >= 6.0f || HCController.speed >= 25f)
        {
            HCController.direction = 1;
            resetTime = 0;
        }

	}

	protected override void FixedRaycasts () {

		

		Vector3 fwd = transform.TransformDirection(0,0,1);
		Vector3 raysStartPos = new Vector3(transform.localPosition.x, transform.position.y + 0.5f, transform.localPosition.z);
		RaycastHit hit;

		bool hit1 = false;
		bool hit2 = false;
		bool hit3 = false;
		bool hit4 = false;
		bool hit5 = false;
		bool hit6 = false;
		bool hit7 = false;
		bool hit8 = false;



		// Right-side rays give negative values and left-side rays positive ones. A hit at distance
		// 0 gives the full weight, and one at the full ray length gives 0. For example, a tight
		// ray of length 20 hitting at 5 gives Lerp(-1, 0, 0.25) = -0.75.
		float wR1 = 0;
		float wL1 = 0;
		float tR1 = 0;
		float tL1 = 0;
		float tR2 = 0;
		float tL2 = 0;
		float sL1 = 0;
		float sR1 = 0;

   
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(25, transform.up)* fwd * (float)wideRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-25, transform.up) * fwd * (float)wideRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(40, transform.up) * fwd * (float)wideRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-40, transform.up) * fwd * (float)wideRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(7, transform.up) * fwd * (float)tightRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-7, transform.up) * fwd * (float)tightRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(1, transform.up) * fwd * (float)tightRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-1, transform.up) * fwd * (float)tightRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(90, transform.up) * fwd * (float)sideRayLength, Color.white);
		Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-90, transform.up) * fwd * (float)sideRayLength, Color.white);



        float wideRyaLen = wideRayLength;
        float tightRyaLen = tightRayLength;
        float sideRyaLen = sideRayLength;

        // Trigger colliders are ignored, and so is any hit whose root transform is this object.
        if (Physics.Raycast(
            raysStartPos, 
            Quaternion.AngleAxis(25, transform.up) * fwd, 
            out hit,
            wideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(25, transform.up) * fwd * wideRyaLen, Color.red); wR1 = Mathf.Lerp(-0.5f, 0, (hit.distance/ wideRyaLen)); hit1 = true;
        }
        else { wR1 = 0; hit1 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(-25, transform.up) * fwd,
            out hit,
            wideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-25, transform.up) * fwd * wideRyaLen, Color.red); wL1 = Mathf.Lerp(0.5f, 0, (hit.distance / wideRyaLen)); hit4 = true;
        }
        else { wL1 = 0; hit4 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(40, transform.up) * fwd,
            out hit,
            wideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            // The 40° rays reuse wR1/hit1 and wL1/hit4, so a hit replaces the result of the
            // 25° rays.
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(40, transform.up) * fwd * wideRyaLen, Color.red); wR1 = Mathf.Lerp(-0.3f, 0, (hit.distance / wideRyaLen)); hit1 = true;
        }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(-40, transform.up) * fwd,
            out hit,
            wideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-40, transform.up) * fwd * wideRyaLen, Color.red); wL1 = Mathf.Lerp(0.3f, 0, (hit.distance / wideRyaLen)); hit4 = true;
        }

        // The 7° tight rays use a weight of 1, double the 0.5 of the 25° wide rays.
        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(7, transform.up) * fwd,
            out hit,
            tightRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(7, transform.up) * fwd * tightRyaLen, Color.red); tR1 = Mathf.Lerp(-1f, 0, (hit.distance / tightRyaLen)); hit2 = true;
        }
        else { tR1 = 0; hit2 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(-7, transform.up) * fwd,
            out hit,
            tightRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-7, transform.up) * fwd * tightRyaLen, Color.red); tL1 = Mathf.Lerp(1f, 0, (hit.distance / tightRyaLen)); hit3 = true;
        }
        else { tL1 = 0; hit3 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(1, transform.up) * fwd,
            out hit,
            tightRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(1, transform.up) * fwd * tightRyaLen, Color.red); tR2 = Mathf.Lerp(-1f, 0, (hit.distance / tightRyaLen)); hit6 = true;
        }
        else { tR2 = 0; hit6 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(-1, transform.up) * fwd,
            out hit,
            tightRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-1, transform.up) * fwd * tightRyaLen, Color.red); tL2 = Mathf.Lerp(1f, 0, (hit.distance / tightRyaLen)); hit7 = true;
        }
        else { tL2 = 0; hit7 = false; }

        // The 90° side rays push away from walls alongside the hovercraft.
        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(90, transform.up) * fwd,
            out hit,
            sideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(90, transform.up) * fwd * sideRyaLen, Color.red); sR1 = Mathf.Lerp(-1, 0, (hit.distance / sideRyaLen)); hit5 = true;
        }
        else { sR1 = 0; hit5 = false; }

        if (Physics.Raycast(
            raysStartPos,
            Quaternion.AngleAxis(-90, transform.up) * fwd,
            out hit,
            sideRyaLen,
            obstacleLayers
            ) && !hit.collider.isTrigger && hit.transform.root != transform)
        {
            Debug.DrawRay(raysStartPos, Quaternion.AngleAxis(-90, transform.up) * fwd * sideRyaLen, Color.red); sL1 = Mathf.Lerp(1, 0, (hit.distance / sideRyaLen)); hit8 = true;
        }
        else { sL1 = 0; hit8 = false; }



		// The flag is true if any of the eight hit flags is set.
		if(hit1 || hit4 || hit2 || hit3 || hit5 || hit8 || hit6 || hit7){ raycasting = true; }else{ raycasting = false; }





		// When both near-centre rays hit, the hovercraft brakes at speed 25 or more. Otherwise one
		// of the two opposing pushes is dropped so they do not cancel. Because tR2 is never
		// positive and tL2 never negative, tL2 is the one zeroed.
		if (hit6 && hit7)
        {
				
				if (HCController.speed >= 25){	//obstacle ahead && high speed
					brakeInput = 1f;
                    gasInput = 0;
				}else{	
					if (tR2 > tL2){
						tR2 = 0f;
					}else{
						tL2 = 0f;
					}
                   
				}
				
		}


        if (raycasting)
        {
            // The sum can exceed ±1. Navigation clamps it into that range when it sets steerInput.
            rayInput = wR1 + tL1 + tR1 + wL1 + sR1 + sL1 + tR2 + tL2;
        }
        else
        {
            rayInput = 0;
        }


        // A total push beyond 0.5 either way sets ignoreWaypointNow.
        if (raycasting && Mathf.Abs(rayInput) > 0.5f) { ignoreWaypointNow = true; } else { ignoreWaypointNow = false; }
	}

    /// <summary>
    /// Left empty so that the base class's trigger handling does not run.
    /// </summary>
    protected override void OnTriggerEnter (Collider col) {
	}



	protected override void OnTriggerExit (Collider col) {
	}
}
