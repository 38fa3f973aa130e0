/*
 * Drives one wheel-upgrade entry in a shop list. SetCurrentUpgrade copies the name, pack number,
 * preview, price and purchased/applied flags from a CarWheelUpgrade onto UI pivots and switches
 * them on or off. Affordability comes from comparing the item's price with the m_CurrentMudra
 * balance held by WndStartScreenWheels.Instance, which also receives item clicks. Buying goes
 * through WorkShopData.Instance's wheel purchase handler; on success the item is applied and the
 * window refreshes its packs. VR-only click objects and components follow the root start-screen
 * controller's VR flag, re-read on Start and on every OnEnable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Garage
{
    public class OneWheelUpgradeButton : MonoBehaviour
    {
        /// <summary>
        /// The price pivot is shown only while the item is not purchased, so it and
        /// m_PivotPurchased are never both on after SetCurrentUpgrade.
        /// </summary>
        [Header("Price:")]
        public GameObject m_PivotPrice;
        public Text m_TextPriceVal;

        [Space]
        public GameObject m_PivotSelected;
        public GameObject m_PivotApplyed;

        public GameObject m_PivotPurchased;
        /// <summary>
        /// Shown only for an unpurchased item whose price exceeds the current balance.
        /// </summary>
        public GameObject m_PivotCantBuy;

        public Text m_TextName;
        public Text m_PackNum;

        [Space]
        public RawImage m_Image;

        [Header("Debug:")]
        public CarWheelUpgrade m_CurrentProduct;
        /// <summary>
        /// Copies of the product's flags taken at the end of SetCurrentUpgrade; OnClickBuy
        /// overwrites _IsItemPurchased with the handler's purchase result.
        /// </summary>
        public bool _IsItemPurchased;
        public bool _IsItemApplyed;

        [Header("Hide/Show Button")]
        public GameObject m_PivotButtonBuy;

        [Header("Vr Mode:")]
        public GameObject m_VrStuffPivotItemClick;
        public StartScreen.StartScreenVrButton m_VrButtonComponentItemClick;

        public GameObject m_VrStuffPivotBuyButton;
        public StartScreen.StartScreenVrButton m_VrButtonComponentBuyClick;

        /// <summary>
        /// The item is stored first because IsCanBuyItem and the pivot calls below read
        /// m_CurrentProduct rather than _item; _item must be non-null since it is dereferenced
        /// directly. Example: price 500, balance 300, not purchased gives price pivot on, purchased
        /// pivot off and can't-buy pivot on.
        /// </summary>
        public void SetCurrentUpgrade(CarWheelUpgrade _item)
        {
            m_CurrentProduct = _item;

            if (m_TextName)
            {
                // Concatenating with an empty string yields text even when m_UiName is null.
                m_TextName.text = _item.m_UiName + "";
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

            SetItemImage(_item.m_Preview);

            ShowPricePivot(!m_CurrentProduct.m_IsPurchased);
            ShowPurchasedPivot(m_CurrentProduct.m_IsPurchased);

            // Purchased items never show the can't-buy pivot, whatever the balance.
            if (!IsCanBuyItem() && !m_CurrentProduct.m_IsPurchased)
            {
                ShowCantBuyPivot(true);
            }
            else
            {
                ShowCantBuyPivot(false);
            }

            // Both pivots follow m_IsApplyed, so an applied item also gets its buy button
            // re-evaluated inside ShowSelectedPivot.
            ShowSelectedPivot(m_CurrentProduct.m_IsApplyed);
            ShowApplyedPivot(m_CurrentProduct.m_IsApplyed);

            SetPrice(_item.m_Price);

            _IsItemPurchased = m_CurrentProduct.m_IsPurchased;
            _IsItemApplyed = m_CurrentProduct.m_IsApplyed;
        }

        /// <summary>
        /// Besides the selection pivot, this decides the buy button: hidden when not selected, and
        /// when selected shown only if the balance covers the price.
        /// </summary>
        public void ShowSelectedPivot(bool _isSelected)
        {
            if (m_PivotSelected)
            {
                m_PivotSelected.SetActive(_isSelected);
            }

            if (!_isSelected)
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

        void ShowPricePivot(bool _isShow)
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
        void ShowPurchasedPivot(bool _isShow)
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
        void ShowCantBuyPivot(bool _isShow)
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

        /// <summary>
        /// The int is turned into text by string concatenation, e.g. 500 becomes "500".
        /// </summary>
        public void SetPrice(int _price)
        {
            if (m_TextPriceVal)
            {
                m_TextPriceVal.text = _price + "";
            }
            else
            {
                Debug.LogError("OneUiItem_WorkShop : SetPrice : m_TextPriceVal == null");
            }
        }
        public void SetItemImage(Texture _tex)
        {
            if (m_Image != null)
            {
                m_Image.texture = _tex;
            }
            else
            {
                Debug.LogError("OneWheelUpgradeButton : SetItemImage : ");
            }
        }

        void ShowButtonBuy(bool _isShow)
        {
            if (m_PivotButtonBuy)
            {
                m_PivotButtonBuy.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("OneWheelUpgradeButton : ShowButtonBuy : m_PivotButtonBuy == null");
            }
        }

        /// <summary>
        /// Plays the click sound through the root controller singleton and only logs an error when
        /// it is absent.
        /// </summary>
        void PlayClicklSnd()
        {
            if (StartScreen.StartScreenRootUiCtrl.Instance)
            {
                StartScreen.StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
            }
            else
            {
                Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
            }
        }

        /// <summary>
        /// The wheels window decides what a click on this entry means; the click sound plays even
        /// when the window is missing.
        /// </summary>
        public void OnClick_Item()
        {
            Debug.Log("OneEngineUpgradeButton : OnClick_Item ");
            if (WndStartScreenWheels.Instance)
            {
                WndStartScreenWheels.Instance.OnClick_AnyItem(this);
            }
            else
            {
                Debug.LogError("OneEngineUpgradeButton : OnClick_Item : WndStartScreenWheels.Instance == null");
            }
            PlayClicklSnd();
        }

        /// <summary>
        /// Falls back to non-VR when the root controller is absent, and all four VR objects and
        /// components follow the same flag.
        /// </summary>
        void RefreshVrMode()
        {
            bool _isVr = false;
            if (StartScreen.StartScreenRootUiCtrl.Instance)
            {
                _isVr = StartScreen.StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }

            if (m_VrStuffPivotItemClick)
            {
                m_VrStuffPivotItemClick.SetActive(_isVr);
            }

            if (m_VrButtonComponentItemClick)
            {
                m_VrButtonComponentItemClick.enabled = _isVr;
            }

            if (m_VrStuffPivotBuyButton)
            {
                m_VrStuffPivotBuyButton.SetActive(_isVr);
            }

            if (m_VrButtonComponentBuyClick)
            {
                m_VrButtonComponentBuyClick.enabled = _isVr;
            }
        }

        /// <summary>
        /// Equal counts as affordable: balance 500 and price 500 return true. Requires
        /// WndStartScreenWheels.Instance and m_CurrentProduct to be set before it is called.
        /// </summary>
        public bool IsCanBuyItem()
        {
            int _playerMudra = WndStartScreenWheels.Instance.m_CurrentMudra;
            if (_playerMudra >= m_CurrentProduct.m_Price)
                return true;
            return false;
        }
        /// <summary>
        /// Nothing happens when the balance is too low; otherwise the handler's return value
        /// decides whether the unlock sound, ApplyItem and the pack refresh run, in that order.
        /// </summary>
        public void OnClickBuy()
        {
            Debug.Log("OneEngineUpgradeButton : OnClickBuy");
            if (IsCanBuyItem())
            {
                _IsItemPurchased = WorkShopData.Instance.m_WheelPurchaseHandler.PurchaseItem(m_CurrentProduct);
                if (_IsItemPurchased)
                {
                    StartScreen.StartScreenRootUiCtrl.Instance.PlaySnd_UnlockCar();
                    m_CurrentProduct.ApplyItem();
                    WndStartScreenWheels.Instance.RefreshCurrentWheelPacks();
                }
            }
        }

        /// <summary>
        /// Start and OnEnable both refresh the VR state, so it is re-read each time the entry is
        /// re-enabled.
        /// </summary>
        void Start()
        {
            RefreshVrMode();
        }
        private void OnEnable()
        {
            RefreshVrMode();
        }
    }
}
