/*
 * Skip button handler that plays the click sound, then opens the race-passed window.
 */
namespace GamePlay
{
    using UnityEngine;

    public class GamePlayWndReplay : MonoBehaviour
    {
        public void OnClickSkip()
        {
            GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();

            GamePlayRootUiCtrl.Instance.ShowRacePassedWnd();
        }
    }
}
