/*
 * Moves MovedObject, with the shared camera pivot parented under it, from the from point toward
 * the to point, then reports completion to RCReplayCamera2. Enabling the object refreshes the
 * player from RCReplayCamera2.Instance and calls Play, which links the pivot and resets position
 * and rotation. Each Update eases the object toward the target and, if isLookAtCarOnly is set,
 * turns it toward the player plus LookAtOffset. LateUpdate then applies the ground correction. In
 * dropped mode the object is detached and left still, and a timer ends the transition instead.
 */
using System.Collections;
using UnityEngine;

namespace GamePlay
{
	public class RCReplayOneTransition : MonoBehaviour
	{
		public Transform MovedObject;
		public Transform from;
		public Transform to;
		/// <summary>
		/// Multiplier for the per-frame lerp fraction, not a speed in units per second.
		/// </summary>
		public float Speed = 0.5f;

		public bool isLookAtCarOnly;
		public Vector3 LookAtOffset;

		[Header("Debug Values:")]
		public bool isPlayingNow;
		public Transform CurrentCameraPivot;
		public Transform CurrentPlayer;

		Vector3 m_MovedObjectOfsetLerped = Vector3.zero;

		[Header("Dropped mode")]
		public bool DropCameraAtStart;
		public float DroppedTime = 3;
		bool isDroped;


		GameObject LookAtOffsetObj;

		public Transform DefaultRotation;
        
        [Header("Under ground fix")]
        public CheckObjectUnderGround m_CheckObjUnderGround;

		public void Play()
		{
			Debug.Log ("RCReplayOneTransition : Play : name = " + transform.name);
			LinkCameraToMovedObject ();	
			MovedObject.transform.position = from.transform.position;
			MovedObject.transform.rotation = DefaultRotation.rotation;
			isPlayingNow = true;

			if (DropCameraAtStart) 
			{
				// Detaching keeps the object in place instead of following its parent.
				MovedObject.transform.parent = null;
				isDroped = true;

				// In dropped mode only this timer ends the transition, because UpdateMovedObject
				// returns early while isDroped is set.
				StartCoroutine (DropedFinish (DroppedTime));
			}
		}

		IEnumerator DropedFinish(float time)
		{
			yield return new WaitForSeconds (time);
			AnimationFinished ();
		}

		public void AnimationFinished()
		{
			isPlayingNow = false;

			if (RCReplayCamera2.Instance) 
			{
				RCReplayCamera2.Instance.OnTransitionFinished (this);
			} 
			else 
			{
				Debug.LogError ("RCReplayOneTransition : AnimationFinished : RCReplayCamera2.Instance == null");
			}

		}

		void LinkCameraToMovedObject()
		{
			if (RCReplayCamera2.Instance) 
			{
				CurrentCameraPivot = RCReplayCamera2.Instance.GetCameraPivot ();
			}
			else 
			{
				Debug.LogError ("RCReplayOneTransition : LinkCameraToMovedObject : RCReplayCamera2.Instance == null");
			}

			if (CurrentCameraPivot) 
			{
				// The zeroed local pose makes the camera pivot ride exactly with MovedObject.
				CurrentCameraPivot.transform.parent = MovedObject;
				CurrentCameraPivot.transform.localPosition = Vector3.zero;
				CurrentCameraPivot.transform.localEulerAngles = Vector3.zero;	
			} 
			else 
			{
				Debug.LogError ("RCReplayOneTransition : LinkCameraToMovedObject : CurrentCamera == null");
			}
		}

		void UpdateMovedObject()
		{
			if (!isPlayingNow) 
			{
				return;
			}

			if (isDroped) 
			{
				return;
			}

			// Lerp closes deltaTime*Speed of the remaining gap each frame, about 0.8% with Speed
			// 0.5 at 60 fps. The object never fully arrives, so the 0.5-unit threshold below ends
			// the transition.
			MovedObject.transform.position = Vector3.Lerp (MovedObject.transform.position, to.transform.position, Time.deltaTime * Speed);
			float d = Vector3.Distance (MovedObject.transform.position, to.transform.position);
			if (d <= 0.5f) 
			{
				AnimationFinished ();	
			}
		}

		void RefreshPlayer()
		{
			if (RCReplayCamera2.Instance) 
			{
				CurrentPlayer = RCReplayCamera2.Instance.GetPlayer ();
			} 
			else 
			{
				Debug.LogError ("RCReplayOneTransition : RefreshPlayer : RCReplayCamera2.Instance == null");
			}
		}

		void UpdateLookatPlayer()
		{
			if (CurrentPlayer == null) 
			{
				return;
			}

			if (!isLookAtCarOnly) 
			{
				return;
			}

			if (LookAtOffsetObj == null) 
			{
				return;
			}

			LookAtOffsetObj.transform.position = CurrentPlayer.transform.position + LookAtOffset;
			// Aims at the player offset by LookAtOffset through the helper object, rather than at
			// the player's origin.
			MovedObject.transform.LookAt (LookAtOffsetObj.transform, Vector3.up);
		}

        void FixUnderGroundCamera()
        {
            if(m_CheckObjUnderGround == null)
            {
                return;
            }

            bool isUp = m_CheckObjUnderGround.m_IsObjectUpGround;
            float distance = m_CheckObjUnderGround.m_groundDistance;

            Vector3 aim = MovedObject.transform.position;

            if(isUp == false)
            {                
                // When the check reports the object not above ground, the target is shifted down
                // on y by m_groundDistance.
                aim.y -= distance;
            }

            // Eased at deltaTime*5. Running in LateUpdate applies it after Update's movement and
            // aim.
            MovedObject.transform.position = Vector3.Lerp(MovedObject.transform.position,aim, Time.deltaTime * 5f);
        }

		void OnEnable()
		{
			// The player is refreshed before Play so the look-at uses the current player.
			RefreshPlayer ();
			Play ();
		}

		void Start()
		{
			LookAtOffsetObj = new GameObject (transform.name + "_LookatOfsettedObject");
			LookAtOffsetObj.transform.parent = transform;

		}

		void Update()
		{
			UpdateMovedObject ();
			UpdateLookatPlayer ();
		}

		void LateUpdate()
		{
            FixUnderGroundCamera();
		}
	}
}
