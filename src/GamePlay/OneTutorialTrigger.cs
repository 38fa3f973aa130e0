/*
 * Tells TutorialCtrl.Instance when an object tagged "Player" enters or leaves this trigger volume.
 * It passes itself so the controller can read TriggerType and isNeedSlowMo. An untimed trigger
 * reports enter and exit in turn. A timed one ignores exit, reports exit itself after TimeToHide
 * seconds and then deactivates its GameObject.
 */
using System.Collections;
using UnityEngine;

namespace GamePlay {
	public class OneTutorialTrigger : MonoBehaviour
	{
		[TextArea (5,10)]
		[SerializeField]
		string readMe = "When IsTimedPopup = false : this enable handle when trigger exit. When IsTimedPopup = true : this disable handle when trigger exit. Exit form trigger will be ignored. Its work with time only seted in TimeToHide. !!! REMEMBER TIMED TRIGGER WORK ONLY ONCE !!!";

		public bool IsTimedPopup;
		public float TimeToHide = 3f;

		public bool isNeedSlowMo;

		public TutorialTriggerType TriggerType;

		/// <summary>
		/// These two flags make a repeated enter, or a repeated exit, report nothing until the
		/// opposite event has been reported.
		/// </summary>
		private bool isEntered;
		private bool isExited;

		#region PRIVATE_METHODS

		private void PlayerEntered()
		{
			if (isEntered)
				return;
			
			isEntered = true;
			isExited = false;
			SendEnterToLogic ();
			if(IsTimedPopup)
				StartCoroutine (HideWithTimeCo());
		}

		private void PlayerExited()
		{
			if(IsTimedPopup) // timed popup show and hide automaticly
				return;

			if (isExited)
				return;
			isEntered = false;
			isExited = true;
			SendExitToLogic ();
		}

		private IEnumerator HideWithTimeCo()
		{
			// WaitForSeconds counts scaled time, so under the controller's slow motion the popup
			// stays up longer in real seconds.
			yield return new WaitForSeconds (TimeToHide);
			SendExitToLogic ();
			// Deactivating stops trigger callbacks, and isEntered stays true, so even a
			// reactivated timed trigger reports only once.
			transform.gameObject.SetActive (false);
		}

		private void SendExitToLogic()
		{
			if (TutorialCtrl.Instance) {
				TutorialCtrl.Instance.OnTutorialTrigger (this, false);
			} else {
				Debug.LogError ("OneTutorialTrigger : SendExitToLogic : TutorialCtrl.Instance == null");
			}
		}

		private void SendEnterToLogic()
		{
			if (TutorialCtrl.Instance) {
				TutorialCtrl.Instance.OnTutorialTrigger(this, true);
			} else {
				Debug.LogError ("OneTutorialTrigger : SendEnterToLogic : TutorialCtrl.Instance == null");
			}
		}
		#endregion // PRIVATE_METHODS

		#region UNITY_METHODS
		public void OnTriggerEnter(Collider other)
		{
			if (other.tag == "Player") {
				PlayerEntered ();
			}
		}

		public void OnTriggerExit(Collider other)
		{
			if (other.tag == "Player") {
				PlayerExited ();
			}
		}
		#endregion // UNITY_METHODS



	}
}
