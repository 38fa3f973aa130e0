/*
 * Animates one camera move for RCKnockoutCamera. On enable it fetches the player and calls Play.
 * Play parents the shared camera pivot under MovedObject, puts MovedObject at `from` facing
 * DefaultRotation, and marks it as playing. Each frame, Update eases MovedObject toward `to` until
 * it is within 0.5 units, and can aim it at the player. In dropped mode it skips the movement: the
 * object is unparented and left in place for DroppedTime seconds. Either way AnimationFinished
 * reports back to RCKnockoutCamera.Instance, which hides this object and starts the next
 * transition.
 */
using UnityEngine;

namespace GamePlay
{
    public class RCKnockoutOneTransition : MonoBehaviour
    {
        /// <summary>
        /// This is a per-second blend factor, not a speed in units. At 0.5 and 60 fps, each frame
        /// closes about 0.83% of the remaining gap. From 100 units away, reaching the 0.5 finish
        /// radius takes about 633 frames, roughly 10.5 s.
        /// </summary>
        public float Speed = 0.5f;

        /// <summary>
        /// This game object will be animated
        /// </summary>
        public Transform MovedObject;

        /// <summary>
        /// `from` sets the start position when Play runs. `to` is the target that the per-frame
        /// interpolation moves toward.
        /// </summary>
        public Transform from;
        public Transform to;

        /// <summary>
        /// When set, MovedObject is turned to face the player plus LookAtOffset every frame.
        /// </summary>
        public bool isLookAtCarOnly;

        /// <summary>
        /// to move camera look if look at
        /// </summary>
        public Vector3 LookAtOffset;


        /// <summary>
        /// The start rotation comes from here, not from `from`, so start position and start facing
        /// can be set separately.
        /// </summary>
        public Transform DefaultRotation;

        /// <summary>
        /// Dropped mode holds the camera still instead of moving it, then ends the transition after
        /// DroppedTime seconds.
        /// </summary>
        [Header("Dropped mode")] public bool DropCameraAtStart;
        public float DroppedTime = 3;

        /// <summary>
        /// This is true from Play until AnimationFinished. UpdateMovedObject moves the object only
        /// while it is true.
        /// </summary>
        [Header("Debug Values:")] public bool isPlayingNow;
        public Transform CurrentCameraPivot;
        public Transform CurrentPlayer;
        /// <summary>
        /// Once set, the per-frame interpolation is skipped. Only the DropedFinish coroutine ends
        /// the transition.
        /// </summary>
        private bool isDroped;

        /// <summary>
        /// A helper object whose position is the look-at target, player position plus LookAtOffset.
        /// It is created in Start.
        /// </summary>
        private GameObject LookAtOffsetObj;

        [Header("Under ground fix")] public CheckObjectUnderGround m_CheckObjUnderGround;
        #region Cam Transitions

        public void Play()
        {
            Debug.Log("RCReplayOneTransition : Play : name = " + transform.name);
            // The pivot is linked first, so moving MovedObject right after carries the camera with
            // it.
            LinkCameraToMovedObject();

            MovedObject.transform.position = from.transform.position;
            MovedObject.transform.rotation = DefaultRotation.rotation;
            isPlayingNow = true;

            if (DropCameraAtStart)
            {
                // Unparenting keeps MovedObject fixed in world space, no matter how this object's
                // parent moves.
                MovedObject.transform.parent = null;
                isDroped = true;
                StartCoroutine(DropedFinish(DroppedTime));
            }
        }

        private System.Collections.IEnumerator DropedFinish(float time)
        {
            // Unity stops this coroutine if the object is deactivated, so a transition that is
            // hidden early never reports a finish from here.
            yield return new WaitForSeconds(time);
            AnimationFinished();
        }


        public void AnimationFinished()
        {
            // Cleared before the callback. The camera's PlayNext then hides this object, and from
            // that point Update no longer moves it.
            isPlayingNow = false;
            if (RCKnockoutCamera.Instance)
            {
                RCKnockoutCamera.Instance.OnTransitionFinished(this);
            }
            else
            {
                Debug.LogError(
                    "RCReplayOneTransition : AnimationFinished : RCReplayCamera2.Instance == null");
            }
        }

        #endregion

        #region heplper methods

        /// <summary>
        /// attach cam to car , reset position and angles
        /// </summary>
        private void LinkCameraToMovedObject()
        {
            // Uses the knockout camera's pivot. If there is no instance, CurrentCameraPivot keeps
            // whatever value it had before.
            if (RCKnockoutCamera.Instance)
            {
                CurrentCameraPivot = RCKnockoutCamera.Instance.GetCameraPivot();
            }
            else
            {
                Debug.LogError(
                    "RCReplayOneTransition : LinkCameraToMovedObject : RCKnockoutCamera.Instance == null");
            }

            if (CurrentCameraPivot)
            {
                // Reparenting and then zeroing the local position and angles puts the camera
                // exactly on MovedObject's origin and facing.
                CurrentCameraPivot.transform.parent = MovedObject;
                CurrentCameraPivot.transform.localPosition = Vector3.zero;
                CurrentCameraPivot.transform.localEulerAngles = Vector3.zero;
            }
            else
            {
                Debug.LogError(
                    "RCReplayOneTransition : LinkCameraToMovedObject : CurrentCamera == null");
            }
        }


        /// <summary>
        /// linear interpolation
        /// </summary>
        private void UpdateMovedObject()
        {
            if (!isPlayingNow)
            {
                return;
            }

            //в готовом анимированном кадре нет смысла анимировать 
            if (isDroped)
            {
                return;
            }

            // Lerp with a small factor closes a fixed fraction of the remaining distance each
            // frame, so it never lands exactly on the target. That is why a distance threshold
            // ends the move.
            MovedObject.transform.position = Vector3.Lerp(MovedObject.transform.position, to.transform.position,
                Time.deltaTime * Speed);

            var d = Vector3.Distance(MovedObject.transform.position, to.transform.position);
            // Within 0.5 units the move counts as done and the next transition is requested.
            if (d <= 0.5f)
            {
                AnimationFinished();
            }
        }


        /// <summary>
        /// refresh player link
        /// </summary>
        private void RefreshPlayer()
        {
            if (RCKnockoutCamera.Instance)
            {
                // Caches the car the knockout camera is following, for use in look-at.
                CurrentPlayer = RCKnockoutCamera.Instance.GetPlayer();
            }
            else
            {
                Debug.LogError("RCReplayOneTransition : RefreshPlayer : RCReplayCamera2.Instance == null");
            }
        }


        private void UpdateLookatPlayer()
        {
            // Look-at has no isPlayingNow check, so it also runs in dropped mode. It waits until
            // there is a player, the flag is set, and Start has created the helper object.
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

            // Example: with LookAtOffset (0,1,0), the camera aims 1 unit above the car's origin.
            LookAtOffsetObj.transform.position = CurrentPlayer.transform.position + LookAtOffset;
            MovedObject.transform.LookAt(LookAtOffsetObj.transform, Vector3.up);
        }

        /// <summary>
        /// fix for cameras under ground
        /// </summary>
        private void FixUnderGroundCamera()
        {
            if (m_CheckObjUnderGround == null)
            {
                return;
            }
            var _need_reduce = !m_CheckObjUnderGround.m_IsObjectUpGround;
            var _distanceToGround = m_CheckObjUnderGround.m_groundDistance;

            var _currentPostition = MovedObject.transform.position;
            if (_need_reduce)
            {
                _currentPostition.y -= _distanceToGround;
            }

            MovedObject.transform.position = Vector3.Lerp(MovedObject.transform.position, _currentPostition, Time.deltaTime * 10);
        }

        #endregion

        #region Monobehaviour

        private void OnEnable()
        {
            // The player is refreshed before Play, so look-at uses the car the knockout camera
            // currently holds.
            RefreshPlayer();

            Play();
        }

        private void Start()
        {
            // Parented to this transition, so the helper is destroyed along with it. Start runs
            // after the first OnEnable, so look-at is inactive until then.
            LookAtOffsetObj = new GameObject(transform.name + "_LookatOfsettedObject");
            LookAtOffsetObj.transform.parent = transform;
        }

        private void Update()
        {
            // Position is updated before rotation, so the aim is worked out from this frame's
            // position.
            UpdateMovedObject();
            UpdateLookatPlayer();
        }

        #endregion
    }
}
