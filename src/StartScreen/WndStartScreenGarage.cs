/*
 * Garage menu window: each option button asks the root start screen controller to open the paint,
 * wheels, engine or stickers screen. Back, by click or by Escape, Jump or Cancel input, returns to
 * car selection with a click sound. Each handler logs an error and does nothing else when the root
 * controller is missing.
 */
using UnityEngine;

namespace StartScreen
{
    public class WndStartScreenGarage : MonoBehaviour
    {
     
        /// <summary>
        /// Back fires only once both flags are set; both are cleared after each trigger.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;

        /// <summary>
        /// Only Back plays the click sound in this class; the option buttons only switch screens.
        /// </summary>
        public void OnClick_Paint()
        {
            Debug.Log("WndStartScreenGarage : OnClick_Paint");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_PaintShop();
            }
            else
            {
                Debug.LogError("WndStartScreenGarage : StartScreenRootUiCtrl.Instance == null");
            }
        }

        public void OnClick_Wheels()
        {
            Debug.Log("WndStartScreenGarage : OnClick_Wheels");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Wheels();
            }
            else
            {
                Debug.LogError("WndStartScreenGarage : StartScreenRootUiCtrl.Instance == null");
            }
        }

        public void OnClick_Engine()
        {
            Debug.Log("WndStartScreenGarage : OnClick_Engine");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Engine();
            }
            else
            {
                Debug.LogError("WndStartScreenGarage : StartScreenRootUiCtrl.Instance == null");
            }
        }

        public void OnClick_Stickers()
        {
            Debug.Log("WndStartScreenGarage : OnClick_Stickers");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowStickersScreen();
            }
            else
            {
                Debug.LogError("WndStartScreenGarage : OnClick_Stickers : StartScreenRootUiCtrl.Instance == null");
            }
        }

       

        public void OnClick_Back()
        {
            Debug.Log("WndStartScreenGarage : OnClick_Back");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_SelectCar();
            }
            else
            {
                Debug.LogError("WndStartScreenGarage : OnClickback : StartScreenRootUiCtrl.Instance == null");
            }

            PlayClicklSnd();
        }

        private void PlayClicklSnd()
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else
            {
                Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
            }
        }

        /// <summary>
        /// Escape sets the down flag on its press and the up flag on its release, so it triggers on
        /// release. A Jump or Cancel release sets both flags in one frame and triggers at once. A
        /// flag stays set across frames until both are set.
        /// </summary>
        void UpdateBackButton()
        {          
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                 isBackDown = true;
            }

            if(Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackUp = true;
            }

            if(isBackDown && isBackUp)
            {
                OnClick_Back();
                isBackDown = false;
                isBackUp = false;
            }

        }

        //--------- Unity ------

        void Update()
        {
            // Polled every frame while this window's object is active.
            UpdateBackButton();
        }

    }

}
