/*
 * Counts down 3, 2, 1, 0 on twin 2d and 3d labels each time the object is enabled, then resumes
 * the game. StartCounter shows the current value. Above zero it schedules itself again through a
 * coroutine and lowers the counter. At zero it calls UnPauseGame and asks GamePlayRootUiCtrl to
 * show the gameplay window. Update runs alongside, shrinking the 2d label each frame, while every
 * tick snaps it back to full size.
 */
namespace GamePlay
{
    using UnityEngine;
    using UnityEngine.UI;

    public class GamePlayWndCountDown : MonoBehaviour
    {
        #region custom variables

        /// <summary>
        /// Assigned in Awake; if there are several instances, the one that woke last is what other
        /// scripts reach.
        /// </summary>
        public static GamePlayWndCountDown Instance;

        #region ui

        /// <summary>
        /// Both labels receive the same number; only the 2d one is scaled by the pulse animation.
        /// </summary>
        public Text TextCountDown_2d;
        public Text TextCountDown_3d;

        #endregion

        #region counter

        /// <summary>
        /// Public for inspection, but OnEnable sets it back to 3, so an inspector value does not
        /// change where the count starts.
        /// </summary>
        [Header("Debug counter:")]
        public int currentCounter = 3;
        /// <summary>
        /// Used as a Lerp fraction per second: at 60 fps each frame closes about 0.33% (0.0167 ×
        /// 0.2) of the gap to zero scale.
        /// </summary>
        private float scaleDownSpeed = 0.2f;

        #endregion

        #endregion

        private void OnEnable()
        {
            this.currentCounter = 3;
            this.StartCounter();
        }

        // Use this for initialization
        private void Awake()
        {
            Instance = this;
        }

        // Use this for initialization
        private void Start()
        {
        }

        // Update is called once per frame
        private void Update()
        {
            this.UpdateScaleAnimation();
        }

        public void SetCountValue(int value)
        {
            if (this.TextCountDown_2d)
            {
                this.TextCountDown_2d.text = value.ToString();
            }
            else
            {
                Debug.LogError("GamePlayWndCountDown : SetCountValue : TextCountDown_2d == null");
            }

            if (this.TextCountDown_3d)
            {
                this.TextCountDown_3d.text = value.ToString();
            }
            else
            {
                Debug.LogError("GamePlayWndCountDown : SetCountValue : TextCountDown_3d == null");
            }
        }

        /// <summary>
        /// Trace from 3: shows 3, waits, shows 2, then 1, then 0 and unpauses, so four numbers are
        /// shown over 2.4 real seconds.
        /// </summary>
        private void StartCounter()
        {
            this.ResetScaleAnimation();
            this.SetCountValue(this.currentCounter);
            if (this.currentCounter == 0)
            {
                this.UnPauseGame();
                GamePlayRootUiCtrl.Instance.ShowGamePlayWnd();
            }
            else
            {
                // Counted on the real clock: after a pause the game clock stands still until 0.
                StartCoroutine(StartCounterAfter(0.8f));
                // The decrement comes after scheduling but before the wait ends, so the next
                // call sees the lower value.
                this.currentCounter--;
            }
        }

        private System.Collections.IEnumerator StartCounterAfter(float seconds)
        {
            yield return new WaitForSecondsRealtime(seconds);
            this.StartCounter();
        }

        /// <summary>
        /// Re-imports settings through GameSettings, then restores sound and the normal time scale;
        /// without GameSettings it logs and still unpauses.
        /// </summary>
        private void UnPauseGame()
        {
            if (GameSettings.Instance)
            {
                GameSettings.Instance.importRCPrefsSettings();
            }
            else
            {
                Debug.LogError("GamePlayWndPause : UnPauseGame : GameSettings.Instance == null");
            }

            AudioListener.pause = false;
            Time.timeScale = 1f;
            GamePlayRootUiCtrl.Instance.ShowGamePlayWnd();
        }

        private void ResetScaleAnimation()
        {
            this.TextCountDown_2d.gameObject.transform.localScale = Vector3.one;
        }

        /// <summary>
        /// While the time scale is 0 the label is held at full size; otherwise it eases toward zero
        /// at a rate that depends on the frame rate.
        /// </summary>
        private void UpdateScaleAnimation()
        {
            if (Time.timeScale == 0f)
            {
                this.TextCountDown_2d.gameObject.transform.localScale = Vector3.one;
                return;
            }

            this.TextCountDown_2d.gameObject.transform.localScale = Vector3.Lerp(
                this.TextCountDown_2d.gameObject.transform.localScale
            , Vector3.zero
            , Time.deltaTime * this.scaleDownSpeed);
        }
    }
}
