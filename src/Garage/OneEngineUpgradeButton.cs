/*
 * Drives one engine pack entry in the workshop UI. SetCurrentUpgrade stores the pack and switches
 * the price, purchased, can't-buy, selected and applied markers, using the flags held by the
 * engine handler and the engine window's current coin figure. Clicking the entry forwards it to
 * the engine window. The buy click purchases through the handler, applies the pack and asks the
 * window to rebuild its pack list. On Start and on each OnEnable, the VR markers and button
 * components are switched on or off to match the root controller's VR mode.
 */
using StartScreen;
using UnityEngine;
using UnityEngine.UI;

namespace  Garage
{
    public class OneEngineUpgradeButton : MonoBehaviour
    {

        [Header("Price:")]
        public GameObject m_PivotPrice;
        public Text m_TextPriceVal;

        [Space]
        public GameObject m_PivotSelected;
        public GameObject m_PivotApplyed;
        public GameObject m_PivotPurchased;
        public GameObject m_PivotCantBuy;

        public Text m_TextName;
        public Text m_PackNum;

        [Header("Debug:")]
        public CarEngineUpgrade m_CurrentProduct;
        public bool _IsItemPurchased;
        public bool _IsItemApplyed;

        [Header("Hide/Show Button")]
        public GameObject m_PivotButtonBuy;

        [Header("Vr Mode:")]
        public GameObject m_VrStuffPivotItemClick;
        public StartScreenVrButton m_VrButtonComponentItemClick;

        public GameObject m_VrStuffPivotBuyButton;
        public StartScreenVrButton m_VrButtonComponentBuyClick;

        /// <summary>
        /// Must run before any click or IsCanBuyItem call, since those read m_CurrentProduct.
        /// </summary>
        public void SetCurrentUpgrade(CarEngineUpgrade _item)
        {
            m_CurrentProduct = _item;

            if (m_TextName)
            {
                m_TextName.text = _item.m_UiName.ToString();
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : SetCurrentProduct : m_TextValue == null");
            }

            if (m_PackNum)
            {
                m_PackNum.text = _item.m_UiPackNum;
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : SetCurrentProduct : m_PackNum == null");
            }

            bool _isPurchased = WorkShopData.Instance.m_EnginePurchaseHandler.IsItemPurchased(_item);  // _isItemPurchased read from prefs
            ShowPricePivot(!_isPurchased);
            ShowPurchasedPivot(_isPurchased);
            // The can't-buy marker shows only for a pack that is not purchased and that the
            // window's coin figure cannot cover, e.g. a figure of 100 against a price of 300.
            if(IsCanBuyItem() == false && _isPurchased == false)
            {
                ShowCantBuyPivot(true);
            }
            else
            {
                ShowCantBuyPivot(false);
            }

            // The applied flag drives both the selected and applied markers, so the buy button can
            // only appear on the applied entry.
            bool _isSelected = WorkShopData.Instance.m_EnginePurchaseHandler.IsItemApplyed(_item);
            ShowSelectedPivot(_isSelected);
            ShowApplyedPivot(_isSelected);

            SetPrice(_item.m_Price);

            _IsItemPurchased = _isPurchased;
            _IsItemApplyed = _isSelected;
        }

        /// <summary>
        /// Hides the buy button when not selected; when selected, shows it only if the coin figure
        /// covers the price, whatever the purchase state.
        /// </summary>
        public void ShowSelectedPivot(bool _isSelected)
        {
            if (m_PivotSelected)
            {
                m_PivotSelected.SetActive(_isSelected);
            }

            if(_isSelected == false)
            {
                ShowButtonBuy(false);
            }
            else
            {
                ShowButtonBuy(IsCanBuyItem());
            }
        }

        public void ShowApplyedPivot(bool _isSelected)
        {
            if (m_PivotApplyed)
            {
                m_PivotApplyed.SetActive(_isSelected);
            }
        }

        private void ShowPricePivot(bool _isShow)
        {
            if (m_PivotPrice)
            {
                m_PivotPrice.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : ShowPrice : m_PivotPrice == null");
            }
        }

        private void ShowPurchasedPivot(bool _isShow)
        {
            if (m_PivotPurchased)
            {
                m_PivotPurchased.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : ShowPurchasedPivot : m_PivotPurchased == null");
            }
        }

        private void ShowCantBuyPivot(bool _isShow)
        {
            if (m_PivotCantBuy)
            {
                m_PivotCantBuy.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : ShowCantBuyPivot : m_PivotCantBuy == null");
            }
        }

        public void SetPrice(int _price)
        {
            if (m_TextPriceVal)
            {
                m_TextPriceVal.text = _price.ToString();
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : SetPrice : m_TextPriceVal == null");
            }
        }

        private void ShowButtonBuy(bool _isShow)
        {
            if (m_PivotButtonBuy)
            {
                m_PivotButtonBuy.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("OneEngineUpgradeButton : ShowButtonBuy : m_PivotButtonBuy == null");
            }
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
        #region ON CLICK
        public void OnClick_Item()
        {
            Debug.Log("OneEngineUpgradeButton : OnClick_Item ");
            if (WndStartScreenEngine.Instance)
            {
                WndStartScreenEngine.Instance.OnClick_AnyItem(this);
            }
                  else
            {
                Debug.LogError("OneEngineUpgradeButton : OnClick_Item : WndStartScreenEngine.Instance == null");
            }

            PlayClicklSnd();
        }

        /// <summary>
        /// Without a root controller, the VR parts stay off.
        /// </summary>
        private void RefreshVrMode()
        {
            bool _isVrMod = false;

            if (StartScreenRootUiCtrl.Instance)
            {
                _isVrMod = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }

            // components
            if(m_VrStuffPivotItemClick)
            {
                m_VrStuffPivotItemClick.SetActive(_isVrMod);
            }

            if (m_VrButtonComponentItemClick)
            {
                m_VrButtonComponentItemClick.enabled = _isVrMod;
            }

            // buy button
            if (m_VrStuffPivotBuyButton)
            {
                m_VrStuffPivotBuyButton.SetActive(_isVrMod);
            }

            if (m_VrButtonComponentBuyClick)
            {
                m_VrButtonComponentBuyClick.enabled = _isVrMod;
            }

        }

        /// <summary>
        /// Compares against the window's m_CurrentMudra, not the stored coin total; a price equal
        /// to that figure counts as affordable.
        /// </summary>
        public bool IsCanBuyItem()
        {
            int _totalMoneyReal = WndStartScreenEngine.Instance.m_CurrentMudra;
            if (_totalMoneyReal >= m_CurrentProduct.m_Price)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// First checks the window's figure, then the pack's own purchase re-checks the stored
        /// total. Only when both pass does it play the unlock sound, apply the pack (clearing the
        /// others and saving) and refresh the window's pack list; otherwise nothing further happens
        /// here.
        /// </summary>
        public void OnClickBuy()
        {
            Debug.Log("OneEngineUpgradeButton : OnClickBuy");

            if(IsCanBuyItem() == true) 
            {
                _IsItemPurchased = WorkShopData.Instance.m_EnginePurchaseHandler.PurchaseItem(m_CurrentProduct);

                if (_IsItemPurchased == true)
                {
                    StartScreenRootUiCtrl.Instance.PlaySnd_UnlockCar();
                    m_CurrentProduct.ApplyItem();
                    WndStartScreenEngine.Instance.RefreshCurrentEnginePacks();
                }
            }

        }

        #endregion


        void Start()
        {
            RefreshVrMode();
        }

        /// <summary>
        /// Refreshing here as well as in Start lets a re-enabled entry pick up a VR mode that
        /// changed while it was hidden.
        /// </summary>
        private void OnEnable()
        {
            RefreshVrMode();
        }
    }
}
