 /*
  * Displays one purchasable product in the start-screen shop. SetCurrentProduct stores a
  * PurchaseItem and writes its two values into labels. SetSelected toggles a highlight pivot. A
  * click hands this item to WndStartScreenPurchase and plays the click sound. On Awake the item
  * starts deselected, and its VR pivot and VR button follow the global VR mode flag.
  */
 using StartScreen;
using UnityEngine;
using UnityEngine.UI;

namespace StartScreen
{
    public class OneUiItem_Purchase : MonoBehaviour
    {
        public GameObject m_PivotSelected;

        public Text m_TextValue;
        public Text m_TextValueReals;

        [Header("VR:")]
        public GameObject m_VrStuffPivot;
        public StartScreenVrButton m_VrButtonComponent;

        //--------debug:--------------
        [Header("Debug:")]
        public PurchaseItem m_CurrentProduct;

        //-------------------------------

        public void SetCurrentProduct(PurchaseItem _item)
        {
            // The product is stored before any label is written. A null _item throws as soon as
            // either label reference is assigned.
            m_CurrentProduct = _item;
            if (m_TextValue)
            {
                // m_UiValue is formatted with ToString, while the second label takes
                // m_UiValueReals as it is.
                m_TextValue.text = _item.m_UiValue.ToString();
            }
            else
            {
                Debug.LogError("OneUiItem_Purchase : SetCurrentProduct : m_TextValue == null");
            }

            if (m_TextValueReals)
            {
                m_TextValueReals.text = _item.m_UiValueReals;
            }
            else
            {
                Debug.LogError("OneUiItem_Purchase : SetCurrentProduct : m_TextValue == null");
            }
        }

        public void SetSelected(bool _isSelected)
        {
            if (m_PivotSelected)
            {
                m_PivotSelected.SetActive(_isSelected);
            }
        }

        void PlayClicklSnd()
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

        public void OnClicked()
        {
            if (WndStartScreenPurchase.Instance)
            {
                // Selection is left to the purchase window, which receives this item and can call
                // SetSelected.
                WndStartScreenPurchase.Instance.OnClick_AnyItem(this);
            }
            else
            {
                Debug.LogError("OneUiItem_Purchase : OnClicked : WndStartScreenPurchase.Instance == null");
            }

            PlayClicklSnd();
        }

        //---------start-----------------
        void Awake()
        {
            // Every item starts deselected. m_VrStuffPivot and m_VrButtonComponent are used
            // without null checks, so both must be assigned in the inspector.
            SetSelected(false);
            //vr setup:
            m_VrStuffPivot.SetActive(GlobalMultiplayerValues.isVRModeEnable);
            m_VrButtonComponent.enabled = GlobalMultiplayerValues.isVRModeEnable;
        }
    }

}
//----------------------- end of class
