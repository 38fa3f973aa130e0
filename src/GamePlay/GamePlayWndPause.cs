/*
 * Pause window that freezes play each time it is activated and routes its buttons through
 * GamePlayRootUiCtrl. OnEnable first picks which of the restart and leave buttons to show, then
 * pauses. Offline it sets Time.timeScale to 0; in multiplayer it calls
 * MultiplayerGameManager.OnGamePause. Resume opens the countdown window, whose UnPauseGame
 * restores time, so disabling this window restores nothing by itself. Every button plays the click
 * sound before its action.
 */
namespace GamePlay
{
    using UnityEngine;

    public class GamePlayWndPause : MonoBehaviour
    {
        [Header("When multiplayer non master:")]
        public GameObject m_ButonRestart_2D;
        public GameObject m_ButtonLeave_2D;

        [Space]
        public GameObject m_ButonRestart_3D;
        public GameObject m_ButtonLeave_3D;

        private int PauseCounter = 3;

        /// <summary>
        /// Offline and on the master client, restart shows and leave hides; non-master clients get
        /// the reverse, applied to the 2d and 3d copies alike.
        /// </summary>
        private void RefreshMultiplayerButtons()
        {
            // hid multiplayer if no multyplayer
            if (!GlobalMultiplayerValues.IsMultiplayer)
            {
                this.ShowButtonRestart(true);
                this.ShowButtonLeave(false);
                return;
            }

            // Read fresh on every refresh rather than cached, so each opening reflects the current
            // role.
            var isMasterClient = PhotonNetwork.isMasterClient;
            if (!isMasterClient)
            {
                this.ShowButtonRestart(false);
                this.ShowButtonLeave(true);
            }
            else
            {
                this.ShowButtonRestart(true);
                this.ShowButtonLeave(false);
            }
        }

        /// <summary>
        /// A missing reference is logged for that copy, and the other copy is still set.
        /// </summary>
        private void ShowButtonRestart(bool _isShow)
        {
            if (this.m_ButonRestart_2D)
            {
                this.m_ButonRestart_2D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndPause : ShowButtonRestart : m_ButonRestart_2D == null");
            }

            if (this.m_ButonRestart_3D)
            {
                this.m_ButonRestart_3D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndPause : ShowButtonRestart : m_ButonRestart_3D == null");
            }
        }

        private void ShowButtonLeave(bool _isShow)
        {
            if (this.m_ButtonLeave_2D)
            {
                this.m_ButtonLeave_2D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndPause : ShowButtonRestart : m_ButtonLeave_2D == null");
            }

            if (this.m_ButtonLeave_3D)
            {
                this.m_ButtonLeave_3D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("GamePlayWndPause : ShowButtonRestart : m_ButtonLeave_3D == null");
            }
        }

        #region buttons events

        public void OnClickedMainMenu()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            GamePlayRootUiCtrl.Instance.GameMainMenu();
        }

        /// <summary>
        /// The multiplayer notice goes out before GameRestart; it runs for master and non-master
        /// alike, since only IsMultiplayer is checked.
        /// </summary>
        public void OnClickedRestart()
        {
            this.HandleMultiplayerNonMasterRestart();

            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            GamePlayRootUiCtrl.Instance.GameRestart();
        }

        /// <summary>
        /// Does not unpause directly; the countdown window unpauses when it reaches 0.
        /// </summary>
        public void OnClickedResume()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            GamePlayRootUiCtrl.Instance.ShowCountDownWnd();
        }

        public void OnClickedSettings()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
            GamePlayRootUiCtrl.Instance.ShowSettingsWnd();
        }

        #endregion

        /// <summary>
        /// In multiplayer the time scale is left alone and the manager handles the pause; a missing
        /// manager is only logged, so play is not paused.
        /// </summary>
        private void PauseGame()
        {
            if (GlobalMultiplayerValues.IsMultiplayer)
            {
                if (MultiplayerGameManager.Instance != null)
                {
                    MultiplayerGameManager.Instance.OnGamePause();
                }
                else
                {
                    Debug.LogError("PauseGame : MultiplayerGameManager.Instance == null");
                }
            }
            else
            {
                Time.timeScale = 0f;
            }
        }

        /// <summary>
        /// Offline restarts skip the manager entirely.
        /// </summary>
        private void HandleMultiplayerNonMasterRestart()
        {
            // no multi - no calcs
            if (!GlobalMultiplayerValues.IsMultiplayer)
            {
                return;
            }

            if (MultiplayerGameManager.Instance != null)
            {
                MultiplayerGameManager.Instance.OnNonMasterRestart();
            }
            else
            {
                Debug.LogError("GameMainMenu : MultiplayerGameManager.Instance == null");
            }
        }

        #region unity

        private void Start()
        {
            this.RefreshMultiplayerButtons();
        }

        /// <summary>
        /// Runs on every opening; on the first activation OnEnable comes before Start, so the
        /// buttons are refreshed twice.
        /// </summary>
        private void OnEnable()
        {
            this.RefreshMultiplayerButtons();
            this.PauseGame();
        }

        private void OnDisable()
        {
        }

        #endregion
    }
}
