/*
 * Forwards the race-details submenu buttons to their handlers. Menu and restart go straight to
 * GamePlayRootUiCtrl, while the leaderboard button first checks that ScoresCtrl.Instance exists
 * and logs an error instead when it is missing.
 */
using GamePlay;
using UnityEngine;

namespace GamePlay {
    public class WndRaceDetailsSubMenu : MonoBehaviour {
        public void OnClick_Menu()
        {
            GamePlayRootUiCtrl.Instance.GameMainMenu();
        }

        public void OnClick_Restart()
        {
            GamePlayRootUiCtrl.Instance.GameRestart();
        }
        public void OnClick_Leaders()
        {
            if (ScoresCtrl.Instance)
            {
                ScoresCtrl.Instance.ShowLeaderboard();
            }
            else
            {
                Debug.LogError("WndRaceDetailsSubMenu : OnClick_Leaders : ScoresCtrl.Instance == null");
            }
        }
    }
}
