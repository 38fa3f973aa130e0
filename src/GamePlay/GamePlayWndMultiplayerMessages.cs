/*
 * Shows a timed text message on twin 2d and 3d panels. ShowMessage starts a coroutine that
 * activates both panels with the text, waits m_OneMessageTime seconds of scaled game time, then
 * clears and hides them. Disabling stops any pending waits and resets the panels to blank.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlay
{
    public class GamePlayWndMultiplayerMessages : MonoBehaviour
    {
        #region fields

        public static GamePlayWndMultiplayerMessages Instance;

        public GameObject m_PivotMessage_2d;
        public GameObject m_PivotMessage_3d;

        public Text m_TextMessage_2d;
        public Text m_TextMessage_3d;

        /// <summary>
        /// Measured with WaitForSeconds, so while Time.timeScale is 0 a message stays up until the
        /// game runs again.
        /// </summary>
        public float m_OneMessageTime = 5.0f;

        #endregion

        #region lifecycle

        private void Awake()
        {
            Instance = this;
            // Reuses the disable reset so the panels start hidden and empty.
            this.OnDisable();
        }

        private void OnDisable()
        {
            StopAllCoroutines();
            this.SetText(string.Empty);
            this.ShowPivotMessage(false);
        }

        #endregion

        #region public API

        /// <summary>
        /// Overlapping calls each hide on their own timer: with message A at 0 s and B at 3 s, A's
        /// timer hides B at 5 s.
        /// </summary>
        public void ShowMessage(string s)
        {
            StartCoroutine(this.ShowMessageCo(this.m_OneMessageTime, s));
        }

        #endregion

        #region main

        private void ShowPivotMessage(bool isShow)
        {
            if (this.m_PivotMessage_2d)
            {
                this.m_PivotMessage_2d.SetActive(isShow);
            }

            if (this.m_PivotMessage_3d)
            {
                this.m_PivotMessage_3d.SetActive(isShow);
            }
        }

        private IEnumerator ShowMessageCo(float timeHide, string message)
        {
            this.ShowPivotMessage(true);
            this.SetText(message);

            yield return new WaitForSeconds(timeHide);

            this.SetText(string.Empty);
            this.ShowPivotMessage(false);
        }

        private void SetText(string s)
        {
            if (this.m_TextMessage_2d)
            {
                this.m_TextMessage_2d.text = s;
            }

            if (this.m_TextMessage_3d)
            {
                this.m_TextMessage_3d.text = s;
            }
        }

        #endregion
    }
}
