/*
 * Plays a looping series of camera transitions for the knockout view. OnEnable takes the player
 * car from RCCameraManager and starts the first transition. PlayNext switches off every
 * RCKnockoutOneTransition in CameraAnimations, then switches on the next non-null one. Switching
 * it on runs that transition's OnEnable, which plays it. When it finishes, it calls
 * OnTransitionFinished through the static Instance, and that calls PlayNext again, so the list
 * cycles. Every frame, Update also moves this object onto the player car and eases its rotation
 * toward the car's.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay
{
    public class RCKnockoutCamera : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake. Transitions use it to fetch the camera pivot and the player, and to report
        /// that they have finished. If several of these objects exist, the one whose Awake ran last
        /// wins.
        /// </summary>
        public static RCKnockoutCamera Instance;


        /// <summary>
        /// Each transition reparents this pivot under its own moving object, so the camera rides
        /// along with that object.
        /// </summary>
        public Transform CameraPivot;

        public Camera ObjectWithCamera;

        /// <summary>
        /// Index into CameraAnimations of the transition that is active. It starts at -1 so the
        /// first PlayNext selects entry 0.
        /// </summary>
        [Header("Debug:")]
        public int currentTransision = -1;

        public Transform PlayerTransform;

        // cameras animation:
        public List<RCKnockoutOneTransition> CameraAnimations;

        [Header("Test be warning:")]
        public bool IsTestOneOnly;

        public RCReplayOneTransition TestThis;

        /// <summary>
        /// get camera pivot
        /// </summary>
        /// <returns></returns>
        public Transform GetCameraPivot()
        {
            // The Unity-object bool check also treats a destroyed pivot as missing, so callers get
            // null and an error log.
            if (CameraPivot)
            {
                return CameraPivot;
            }
            Debug.LogError("CameraPivot == null");
            return null;
        }

        /// <summary>
        /// Get main player TF
        /// </summary>
        /// <returns></returns>
        public Transform GetPlayer()
        {
            return PlayerTransform;
        }

        private void SetPlayer(Transform pl)
        {
            PlayerTransform = pl;
        }

        /// <summary>
        /// The finished transition passed in is not used here. Any finish moves on to the next
        /// entry in the list.
        /// </summary>
        public void OnTransitionFinished(RCKnockoutOneTransition self)
        {
            Debug.Log("RCKnockoutCamera : OnTransitionFinished ");
            PlayNext();
        }

        public void PlayNext()
        {
            // In test mode the list is left alone. Turning TestThis off and then on again makes
            // its OnEnable run again, so the same test transition replays every time.
            if (IsTestOneOnly)
            {
                HideAll();
                TestThis.gameObject.SetActive(false);
                TestThis.gameObject.SetActive(true);
                Debug.LogError(
                    "WARNING !!! TEST MODE REPLAY CAMERA NOT INCLUDE IN BUILD =====================================");
                return;
            }


            // Advance and wrap. With 3 entries: index 2 becomes 3, which is greater than 2, so it
            // goes back to 0.
            currentTransision++;
            if (currentTransision > CameraAnimations.Count - 1)
            {
                currentTransision = 0;
            }

            // Hiding every entry first means at most one transition is active. Because each entry
            // is inactive before it is switched on, switching it on always fires its OnEnable and
            // so plays it.
            HideAll();
            // Skips null slots, wrapping with modulo. The loop runs at most Count times, so a list
            // that is all null cannot hang it. Example with 4 entries where entry 1 is null: index
            // 1 becomes 2.
            for (int i = 0; i < CameraAnimations.Count && !CameraAnimations[currentTransision]; i++)
            {
                currentTransision = (currentTransision + 1) % CameraAnimations.Count;
            }

            // After the skip loop, the index can still point at a null slot, but only when every
            // entry is null. In that case nothing is started.
            if (CameraAnimations[currentTransision])
                CameraAnimations[currentTransision].gameObject.SetActive(true);
        }


        /// <summary>
        /// Main transitioning method
        /// </summary>
        /// <param name="one"></param>
        private void PlayTransition(RCReplayOneTransition one)
        {
            one.Play();
        }


        /// <summary>
        /// Follow camera to the player
        /// </summary>
        private void UpdateFollowPlayer()
        {
            if (!PlayerTransform)
            {
                return;
            }

            // The position is copied straight across each frame, so the camera rig stays exactly
            // on the car.
            transform.position = PlayerTransform.position;
            // Only the rotation is eased. The blend factor is deltaTime*10, about 0.17 per frame
            // at 60 fps, which closes roughly a sixth of the angle gap each frame.
            transform.rotation = Quaternion.Lerp(transform.rotation, PlayerTransform.rotation, Time.deltaTime * 10);
        }

        /// <summary>
        /// Stick audio lestener to main car
        /// </summary>
        public void SetAudiolistener(Transform _pivot)
        {
            if (ObjectWithCamera != null)
            {
                // Moves _pivot under the camera object and zeroes its local pose, so whatever is
                // on _pivot sits exactly at the camera.
                _pivot.parent = ObjectWithCamera.transform;

                _pivot.transform.localPosition = Vector3.zero;
                _pivot.transform.localRotation = Quaternion.identity;
            }
            else
            {
                Debug.LogError("SetAudiolistener : ObjectWithCamera == null");
            }
        }


        /// <summary>
        /// Hide all animations
        /// </summary>
        private void HideAll()
        {
            foreach (var one in CameraAnimations)
            {
                if (one)
                {
                    one.gameObject.SetActive(false);
                }
            }
        }

        #region Monobehaviour

        /// <summary>
        /// Every transition starts switched off, so the PlayNext in OnEnable brings up exactly one.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            HideAll();
        }

        private void Start()
        {
        }

        private void Update()
        {
            UpdateFollowPlayer();
        }

        /// <summary>
        /// before play refresh player link
        /// </summary>
        private void OnEnable()
        {
            // The player must be set before PlayNext. The transition it switches on reads
            // GetPlayer right away in its own OnEnable.
            if (RCCameraManager.Instance)
            {
                var _transform = RCCameraManager.Instance.GetPlayerTransform();
                SetPlayer(_transform);
            }
            else
            {
                Debug.LogError("RCReplayCamera2 : OnEnable : RCCameraManager.Instance == null");
            }

            PlayNext();
        }

        #endregion
    }
}
