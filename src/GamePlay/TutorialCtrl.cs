/*
 * Runs the driving tutorial for a scene. OneTutorialTrigger objects report enter and exit events,
 * and this controller maps each trigger type to showing or hiding a popup on
 * GamePlayWndTutorialPopups. When a trigger asks for it, the controller also sets a slow-motion
 * target for Time.timeScale. When the race start event fires, it shows the accelerate popup for
 * five seconds. A FINISH trigger hides the gameplay window, restores normal time and saves the
 * tutorial as passed. It then loads scene index 2 after two seconds with the chosen level stored
 * in a static field. Other code finds the controller through the static Instance, which Awake
 * sets.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace GamePlay
{
	public class TutorialCtrl : MonoBehaviour
	{
		#region PUBLIC
		/// <summary>
		/// Set in Awake; if two controllers exist, the last one to wake is the one triggers talk
		/// to.
		/// </summary>
		public static TutorialCtrl Instance;

		public solneNiaLevel LevelAfterTutorial;
		public bool EnableTutorialInThisScene;

		/// <summary>
		/// Subscribed to RCEventHandler.StartRace in Start, so it runs when that event is raised.
		/// </summary>
		public void OnCountDownEnd()
		{
			StartCoroutine (FirstPopupCo ());
		}

		private IEnumerator FirstPopupCo()
		{
			ShowAccelerate (true);
			yield return new WaitForSeconds (5f);
			ShowAccelerate (false);
		}

		public bool GetIsNowTutorialRuning()
		{
			return isNowTutorialPlay;
		}
		#endregion // PUBLIC

		#region LOGIC
		public void OnTutorialTrigger(OneTutorialTrigger trigger, bool isEntered)
		{
			Debug.Log ("TutorialCtrl : OnTutorialTrigger isEntered = " + isEntered + " isExited = " + !isEntered + " need SLOW MO = " + trigger.isNeedSlowMo);

			// An enter report sets the slow target and an exit report restores 1, so a slow-mo
			// zone is slowed only while the player is inside it.
			bool testSlowMo = trigger.isNeedSlowMo;
			if (testSlowMo && isEntered) {
				SlowTime (true);
			}

			if (testSlowMo && !isEntered) {
				SlowTime (false);
			}

			switch (trigger.TriggerType)
			{
			case TutorialTriggerType.NOT_SELECTED:
				Debug.LogError ("TutorialCtrl : OnTutorialTrigger : in prefab not selected type of trigger, ignore");
				break;

			case TutorialTriggerType.ACCELERATE:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type ACCELERATE");
				ShowAccelerate (isEntered);
				break;

			case TutorialTriggerType.BRAKE:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type BRAKE");
				ShowBrake (isEntered);
				break;

			case TutorialTriggerType.HAND_BRAKE:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type HAND_BRAKE");
				ShowHandBrake (isEntered);
				break;

			// isEntered is not consulted here, so an exit report from an untimed FINISH trigger
			// runs the finish sequence just as an enter report does.
			case TutorialTriggerType.FINISH:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type FINISH");
				ShowFinishTutor ();
				break;
				
			case TutorialTriggerType.TURN_LEFT:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type TURN_LEFT");
				ShowTurnLeft (isEntered);
				break;

			case TutorialTriggerType.TURN_RIGHT:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type TURN_RIGHT");
				ShowTurnRight (isEntered);
				break;

			case TutorialTriggerType.CAMERA:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type CAMERA");
				ShowCamera (isEntered);
				break;

			case TutorialTriggerType.NOS_START:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type NOS_START");
				ShowNosStart (isEntered);
				break;

			case TutorialTriggerType.NOS_STOP_OR_HANDBRAKE:
				Debug.Log ("TutorialCtrl : OnTutorialTrigger : trigger type NOS_STOP_OR_HANDBRAKE");
				ShowNosStopOrHandBrake (isEntered);
				break;
			}
		}
		#endregion // LOGIC

		#region UI
		private void ShowTutorialIntro(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorIntro (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowTutorialIntroText : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowAccelerate(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorAccelerate (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowAccelerateInfo : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowBrake(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorBrake (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowBrake : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowHandBrake(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorHandBrake (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowHandBrake : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowTurnRight(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorTurnRight (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowAccelerateInfo : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowTurnLeft(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorTurnLeft (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowAccelerateInfo : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowCamera(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorCamera (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowAccelerateInfo : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowNosStart(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorNosStart (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowNosStart : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		private void ShowNosStopOrHandBrake(bool isShow)
		{
			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowTutorNosStopOrHandBrake (isShow);
			} else {
				Debug.LogError ("TutorialCtrl : ShowNosStopOrHandBrake : GamePlayWndTutorialPopups.Instance == null");
			}
		}

		/// <summary>
		/// Order matters: FinishTutorial puts Time.timeScale back to 1 before the load coroutine
		/// starts, so its two-second WaitForSeconds lasts two real seconds.
		/// </summary>
		private void ShowFinishTutor()
		{
			if (WndGamePlay2.Instance) {
				WndGamePlay2.Instance.HideAll ();
			} else {
				Debug.LogError ("TutorialCtrl : ShowFinishTutor : WndGamePlay2.Instance == null");
			}

			if (GamePlayWndTutorialPopups.Instance) {
				GamePlayWndTutorialPopups.Instance.ShowStartingMainRace ();
			} else {
				Debug.LogError ("TutorialCtrl : ShowTutorialIntro : GamePlayWndTutorialPopups.Instance == null");
			}

			FinishTutorial ();

			StartCoroutine (LoadFirstLevelDelay (2f));
		}
		#endregion // UI

		#region LOADING_SELECTED_LEVEL
		private IEnumerator LoadFirstLevelDelay(float delay)
		{
			Debug.Log ("TutorialCtrl : LoadFirstLevelDelay : sec=" + delay);
			yield return new WaitForSeconds (delay);
			Debug.Log ("==========================TutorialCtrl : LoadFirstLevelDelay : LOADING GAMEPLAY");
			// The static selectedLevel is written before the scene loads, so code in scene 2 can
			// read which level follows the tutorial.
			solneNiaGlobalLevelDefinition.selectedLevel = LevelAfterTutorial;
			SceneManager.LoadScene (2);
		}
		#endregion // LOADING_SELECTED_LEVEL

		#region TIME
		/// <summary>
		/// Eases timeScale toward newTime with t = deltaTime * lerpSpeed. For example, current 1,
		/// target 0.3 and deltaTime 0.02 give t 0.1 and a new scale of 0.93. Because deltaTime
		/// shrinks with the scale, the approach slows as time slows. When changes are not allowed,
		/// it snaps everything back to 1.
		/// </summary>
		private void UpdateTime()
		{
			if (isAllowChangeTime) {
				currentTime = Mathf.Lerp (currentTime, newTime, Time.deltaTime * lerpSpeed);
				Time.timeScale = currentTime;
			} else {
				newTime = 1f;
				currentTime = 1f;
				Time.timeScale = currentTime;
			}
		}

		/// <summary>
		/// Only sets the target; Time.timeScale itself changes in UpdateTime. The target is still
		/// set after the error log when changes are disallowed.
		/// </summary>
		private void SlowTime(bool isSlow)
		{
			if (!isAllowChangeTime) {
				Debug.LogError ("Change time not allowed. You need check isAllowChangeTime value");
			}

			if (isSlow) {
				newTime = slomoTime;
			} else {
				newTime = 1f;
			}
		}

		private void ResetAll()
		{
			// Also cancels any pending popup timer or scene load started by this component.
			// Time.timeScale itself is left as it is.
			StopAllCoroutines ();

			newTime = 1f;
			currentTime = 1f;
		}

		private void FinishTutorial()
		{
			// With this false, UpdateTime holds the scale at 1 from now on.
			isAllowChangeTime = false;
			Time.timeScale = 1f;
			PrefsManager manager = PrefsManager.getInstance();
			manager.SetTutorialPassed(true);
		}
		#endregion //TIME

		#region PRIVATE_FIELDS
		private bool isNowTutorialPlay;
		/// <summary>
		/// Set true only by CheckTutorial when the tutorial is enabled, and back to false by
		/// FinishTutorial.
		/// </summary>
		private bool isAllowChangeTime;

		/// <summary>
		/// Multiplies deltaTime to form the lerp fraction in UpdateTime; larger values reach the
		/// target faster.
		/// </summary>
		private float lerpSpeed = 5f;
		/// <summary>
		/// Target timeScale during slow motion, about a third of normal speed.
		/// </summary>
		private float slomoTime = 0.3f;

		private float currentTime = 1f;
		private float newTime = 1f;
		#endregion // PRIVATE_FIELDS

		#region PRIVATE_METHODS
		/// <summary>
		/// The tutorial flags are raised only when EnableTutorialInThisScene is set; either way the
		/// root UI is told whether to show the tutorial popups.
		/// </summary>
		private void CheckTutorial()
		{
			if (EnableTutorialInThisScene) {
				isAllowChangeTime = true;
				isNowTutorialPlay = true;
				if (GamePlayRootUiCtrl.Instance) {
					GamePlayRootUiCtrl.Instance.ShowTutorialPopups (true);
				} else {
					Debug.LogError ("TutorialCtrl : CheckTutorial : GamePlayRootUiCtrl.Instance == null");
				}
			} else if(GamePlayRootUiCtrl.Instance) {
				GamePlayRootUiCtrl.Instance.ShowTutorialPopups (false);
			} else {
				Debug.LogError ("TutorialCtrl : CheckTutorial : GamePlayRootUiCtrl.Instance == null");
			}

		}
		#endregion // PRIVATE_METHODS

		#region UNITY_METHODS
		void Awake()
		{
			// Awake runs before any Start, so Instance is ready before CheckTutorial or any
			// trigger event uses it.
			Instance = this;
		}

		// Use this for initialization
		void Start()
		{
			RCEventHandler.StartRace += new RCEventHandler.Genaral (OnCountDownEnd);

			// Cleared first so that CheckTutorial alone decides whether the tutorial is running.
			isNowTutorialPlay = false;
			CheckTutorial ();
		}

		void OnDestroy()
		{
			// A new delegate for the same method and target compares equal to the one added in
			// Start, so this removes that subscription.
			RCEventHandler.StartRace -= new RCEventHandler.Genaral (OnCountDownEnd);
		}

		// Update is called once per frame
		void Update()
		{


		}
		#endregion // UNITY_METHODS
	}
}
