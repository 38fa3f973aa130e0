/*
 * Runs a sequence of camera transitions one at a time. PlayNext hides every entry in
 * CameraAnimations and activates the next one, and that entry's own OnEnable starts it. A finished
 * transition calls OnTransitionFinished, which calls PlayNext again, so the list loops forever.
 * Transitions reach this object through the static Instance to fetch CameraPivot and the player.
 * Awake must run first to set Instance and hide all entries. OnEnable then takes the player from
 * RCCameraManager and starts the first transition, while Update keeps this object on the player.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GamePlay
{
	public class RCReplayCamera2 : MonoBehaviour
	{
		[Header("Debug:")]
        public int currentTransision = -1;

        public static RCReplayCamera2 Instance;

        public Transform CameraPivot;
        public Camera ObjectWithCamera;
        public Transform PlayerTransform;
        public List<RCReplayOneTransition> CameraAnimations;

        [Header("Test be warning:")]
        public bool IsTestOneOnly;
        public RCReplayOneTransition TestThis;

        public Transform GetCameraPivot()
        {
            if (CameraPivot)
            {
                return CameraPivot;
            }
            Debug.LogError("CameraPivot == null");
            return null;
        }

        public Transform GetPlayer()
        {
            return PlayerTransform;
        }

        void SetPlayer(Transform pl)
        {
            PlayerTransform = pl;
        }

		public void OnTransitionFinished(RCReplayOneTransition self)
		{
			Debug.Log("RCReplayCamera2 : OnTransitionFinished ");
			PlayNext();
		}

		public void PlayNext()
		{
            if (IsTestOneOnly)
            {
                HideAll();
                // Turning the object off and on makes Unity call TestThis's OnEnable again, which
                // restarts it from its start point.
                TestThis.gameObject.SetActive(false);
                TestThis.gameObject.SetActive(true);

                Debug.LogError("WARNING !!! TEST MODE REPLAY CAMERA NOT INCLUDE IN BUILD =====================================");
                return;
            }

            currentTransision++;

            // For example, with 3 entries, index 2 becomes 3 here and wraps to 0.
            if(currentTransision > CameraAnimations.Count-1)
            {
                currentTransision = 0;
            }

            HideAll();
            // Skips null entries and tries at most Count slots; if every entry is null, nothing is
            // activated.
            for (int i = 0; i < CameraAnimations.Count && !CameraAnimations[currentTransision]; i++)
            {
                currentTransision = (currentTransision + 1) % CameraAnimations.Count;
            }
            if (CameraAnimations[currentTransision])
                CameraAnimations[currentTransision].gameObject.SetActive(true);
		}

		private void PlayTransition(RCReplayOneTransition one)
		{
			one.Play();
		}

        void UpdateFollowPlayer()
        {
            if (!PlayerTransform)
                return;

            transform.position = PlayerTransform.position;
            // Rotation eases by deltaTime*10, about 0.17 of the remaining angle per frame at 60
            // fps, while position is copied exactly.
            transform.rotation = Quaternion.Lerp(transform.rotation,PlayerTransform.rotation , Time.deltaTime * 10f);
        }

        public void SetAudiolistener(Transform _pivot)
		{
            if(ObjectWithCamera != null)
            {
                _pivot.parent = ObjectWithCamera.transform;
                _pivot.transform.localPosition = Vector3.zero;
                _pivot.transform.localRotation = Quaternion.identity;
            }
            else
            {
                Debug.LogError("SetAudiolistener : ObjectWithCamera == null");
            }
		}

		void HideAll()
		{
			foreach (RCReplayOneTransition A in CameraAnimations)
			{
                if(A)
				A.gameObject.SetActive (false);
			}
		}

        void Awake()
        {
            Instance = this;
            HideAll ();
        }

        void Start()
        {

        }

        void Update()
        {
            UpdateFollowPlayer();
        }

        void OnEnable()
        {
			if(RCCameraManager.Instance)
			{
				Transform pl = RCCameraManager.Instance.GetPlayerTransform ();
				SetPlayer (pl);
			}
			else
			{
				Debug.LogError ("RCReplayCamera2 : OnEnable : RCCameraManager.Instance == null");
			}

			PlayNext ();
        }
	}
}
