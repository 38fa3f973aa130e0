/*
 * Forwards a colour choice from a paint-shop button. On click it logs the configured colour name
 * and passes this button to PaintShopData.SetNewColor, which can read CurrentColorName from it. It
 * then plays the shared start-screen click sound.
 */
using StartScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Garage
{
    public class StartScreenColorSelectButton : MonoBehaviour
    {
        public string CurrentColorName;

        //---------------------------------------

        public void OnClick()
        {
            Debug.Log("StartScreenColorSelectButton : OnClick : CurrentColor = " + CurrentColorName);
            // An empty name is only logged, and the button is still passed on to PaintShopData.
            if(CurrentColorName == string.Empty)
            {
                Debug.LogError("StartScreenColorSelectButton : OnClick : CurrentColor IS EMPTY. please set color names in buttons, in inspector");
            }

            if (PaintShopData.Instance)
            {
                PaintShopData.Instance.SetNewColor(this);
            }
            else
            {
                Debug.LogError("StartScreenColorSelectButton : OnClick : PaintShopData.Instance == null");
            }

            PlayClicklSnd();
        }

        void PlayClicklSnd()
        {
            if(StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else
            {
                Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
            }
        }
    }

}
//------------------end of class code
