/*
 * Shop window for purchasable items. Each time it is enabled, it rebuilds one button per item from
 * Purchaser into the 2D or 3D scroll container, depending on VR mode. Selection and buy clicks are
 * passed to Purchaser, whose success and failure events bring up a result popup in both UIs. A
 * successful purchase adds the item's m_UiValue to the stored coin total. In VR, the prev and next
 * buttons set a target offset that the scroll content eases toward each frame.
 */
using Storage;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

namespace StartScreen
{
    public class WndStartScreenPurchase : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake to the most recently awakened instance.
        /// </summary>
        public static WndStartScreenPurchase Instance;

        [Header("Setup instance:")]
        public GameObject m_OneUiItem_PurchasePrefab;
        public Transform m_ScrollContent_2D;
        public Transform m_ScrollContent_3D;

        [Header("Transaction Result:")]
        public GameObject m_TransactionResultPopup_2D;
        public GameObject m_TransactionResultPopup_3D;

        [Space]
        public Text m_TextTransactionResult2D;
        public Text m_TextTransactionResult3D;

        [Header("Buy Button hiding:")]
        public GameObject m_ButtonBuy_2D;
        public GameObject m_ButtonBuy_3D;

        [Header("Debug:")]
        public PurchaseItemType m_ItemType; //DEBUG
        public List<PurchaseItem> m_CurrentProducts; //DEBUG
        /// <summary>
        /// Kept in step with the spawned children: CleanUp clears it and FillListButtons adds to
        /// it.
        /// </summary>
        public List<OneUiItem_Purchase> m_ListOfButtons; //DEBUG

        //3D steff for scroll
        private RectTransform _3D_Rect;
        /// <summary>
        /// Target anchored position for the 3D scroll content. It stays at zero until a scroll
        /// button is first pressed.
        /// </summary>
        private Vector2 _lepredMovement;
        /// <summary>
        /// Distance in canvas units that one scroll click moves the target.
        /// </summary>
        private float _sens = 200.0f;
        /// <summary>
        /// Multiplied by deltaTime to give the per-frame lerp factor.
        /// </summary>
        private float _speed = 2.0f;
        //3d stuff

        private void SowButtonBuy(bool _isShow)
        {
            // Shows or hides the buy button in both UIs together.
            if (m_ButtonBuy_2D)
            {
                m_ButtonBuy_2D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("!!!");
            }

            if (m_ButtonBuy_3D)
            {
                m_ButtonBuy_3D.SetActive(_isShow);
            }
            else
            {
                Debug.LogError("!!!");
            }
        }

        /// <summary>
        /// Sets both popups and the message together. Hiding passes an empty string, which also
        /// clears the old message.
        /// </summary>
        private void ShowTransactionRezult(bool _IsShow, string _resultText)
        {
            if (m_TransactionResultPopup_2D)
            {
                m_TransactionResultPopup_2D.SetActive(_IsShow);
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : ShowTransactionRezult : m_TransactionResultPopup_2D == null");
            }

            if (m_TransactionResultPopup_3D)
            {
                m_TransactionResultPopup_3D.SetActive(_IsShow);
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : ShowTransactionRezult : m_TransactionResultPopup_3D == null");
            }

            SetTransactionText(_resultText);
        }

        private void SetTransactionText(string _text)
        {
            if (m_TextTransactionResult2D)
            {
                m_TextTransactionResult2D.text = _text;
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : SetTransactionText : m_TextTransactionResult2D == null");
            }

            if (m_TextTransactionResult3D)
            {
                m_TextTransactionResult3D.text = _text;
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : SetTransactionText : m_TextTransactionResult3D == null");
            }
        }

        /// <summary>
        /// Clears old buttons first, then creates one button per item of m_ItemType. The current VR
        /// flag picks the container, and CleanUp reads the same flag, so both work on the same
        /// container.
        /// </summary>
        private void FillListButtons()
        {
            CleanUp();

            m_CurrentProducts = Purchaser.Instance.GetItems(m_ItemType);

            Transform curentParent = null;

            if (GlobalMultiplayerValues.isVRModeEnable)
            {
                curentParent = m_ScrollContent_3D;
            }
            else
            {
                curentParent = m_ScrollContent_2D;
            }

            foreach (PurchaseItem item in m_CurrentProducts)
            {
                // The parent is given at creation, and the local transform is then reset. This
                // keeps the prefab in place and at unit scale even under a scaled world-space 3D
                // canvas.
                GameObject obj = Instantiate(m_OneUiItem_PurchasePrefab, curentParent);

                obj.transform.localPosition = Vector3.zero;
                obj.transform.localScale = Vector3.one;
                obj.transform.localEulerAngles = Vector3.zero;

                OneUiItem_Purchase objUi = obj.transform.GetComponent<OneUiItem_Purchase>();

                objUi.SetCurrentProduct(item);

                m_ListOfButtons.Add(objUi);
            }

            // Only a HorizontalLayoutGroup on the container triggers the re-layout step.
            HorizontalLayoutGroup horLay = curentParent.GetComponent<HorizontalLayoutGroup>();

            if (horLay)
            {
                StartCoroutine(ReEnableHorizontalLayoutGroup(horLay));
            }
        }

        /// <summary>
        /// Turns the layout group off and back on after the frame ends. This forces it to recompute
        /// positions once the buttons from the same frame and the destroyed old ones are settled.
        /// </summary>
        IEnumerator ReEnableHorizontalLayoutGroup(HorizontalLayoutGroup _horLayGroup)
        {
            _horLayGroup.enabled = false;
            yield return new WaitForEndOfFrame();
            _horLayGroup.enabled = true;
        }

        /// <summary>
        /// Destroys every child of the current mode's container and clears the button list. Unity
        /// defers Destroy to the end of the frame, so removing children while iterating over them
        /// here does not disturb the loop.
        /// </summary>
        private void CleanUp()
        {
            Transform curentParent = null;

            if (GlobalMultiplayerValues.isVRModeEnable)
            {
                curentParent = m_ScrollContent_3D;
            }
            else
            {
                curentParent = m_ScrollContent_2D;
            }

            foreach (Transform item in curentParent)
            {
                Destroy(item.gameObject);
            }

            m_ListOfButtons.Clear();
        }

        //"Public"

        public void OnClick_Close()
        {
            Debug.Log("WndStartScreenPurchase : OnClickClose");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowPurchaseScreen(false);
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : OnClickClose : StartScreenRootUiCtrl.Instance == null");
            }
        }

        /// <summary>
        /// Marks only the clicked button as selected and clears the rest, then tells Purchaser
        /// which product to buy. A button not in the list leaves every button cleared but is still
        /// passed on.
        /// </summary>
        public void OnClick_AnyItem(OneUiItem_Purchase _clickedItem)
        {
            foreach (OneUiItem_Purchase item in m_ListOfButtons)
            {
                if (item == _clickedItem)
                {
                    item.SetSelected(true);
                }
                else
                {
                    item.SetSelected(false);
                }
            }

            if (Purchaser.Instance)
            {
                Purchaser.Instance.SetSelectedProduct(_clickedItem.m_CurrentProduct);
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : OnClickedAnyItem : Purchaser.Instance == null");
            }
        }

        public void OnClick_BuySelectedItem()
        {
            Debug.Log("WndStartScreenPurchase : OnClick_BuySelectedItem");

            if (Purchaser.Instance)
            {
                Purchaser.Instance.BuySelectedProduct();
            }
            else
            {
                Debug.LogError("WndStartScreenPurchase : Purchaser.Instance == null");
            }
        }

        public void OnClick_VrScrollNext()
        {
            MoveScrollRight(false);
        }

        public void OnClick_VrScrollPrev()
        {
            MoveScrollRight(true);
        }

        /// <summary>
        /// When the argument is true, the target moves 200 units left of the current position; when
        /// false, 200 units right. For example, x 0 gives -200 for Prev and 200 for Next. The
        /// target is measured from the current position, not the old target, so a click during
        /// easing starts from wherever the content is.
        /// </summary>
        private void MoveScrollRight(bool _isRight)
        {
            // Brings layout up to date before the position is read.
            Canvas.ForceUpdateCanvases();

            // The RectTransform is found lazily on the first click. Until then, UpdateScrolPos_3D
            // has nothing to move.
            if(_3D_Rect == null)
            {
                _3D_Rect = m_ScrollContent_3D.GetComponent<RectTransform>();
            }
            
            if(_3D_Rect == null)
            {
                Debug.LogError("WndStartScreenPurchase : MoveScrollRight : _3D_Rect == null");
                return;
            }


            if (_isRight)
            {
                _lepredMovement = _3D_Rect.anchoredPosition + Vector2.left * _sens;
            }

            if (!_isRight)
            {
                _lepredMovement = _3D_Rect.anchoredPosition - Vector2.left * _sens;
            }
        }

        /// <summary>
        /// Eases the 3D content toward the target every frame in VR. At 60 fps the factor is about
        /// 0.033, so each frame covers roughly 3% of the remaining gap.
        /// </summary>
        private void UpdateScrolPos_3D()
        {
            if(!GlobalMultiplayerValues.isVRModeEnable || _3D_Rect == null)
            {
                return;
            }
            
            _3D_Rect.anchoredPosition = Vector2.Lerp(_3D_Rect.anchoredPosition, _lepredMovement, Time.deltaTime * _speed);
        }

        /// <summary>
        /// Handler for Purchaser's consumable event. It reads the stored coins, adds the item's
        /// m_UiValue (100 plus 50 gives 150), and writes the result back. A null item writes the
        /// old total unchanged. It then shows the success popup and refreshes the level selection
        /// views.
        /// </summary>
        private void OnSucces(PurchaseEventArgs args, PurchaseItem _item)
        {
            int previousMoney = PrefsManager.getInstance().getTotalCoinsCollected(0);
            if (_item == null)
            {
                Debug.LogError("WndStartScreenPurchase : OnSucces : _item == null");
            }
            else
            {
                previousMoney += _item.m_UiValue;
            }

            PrefsManager.getInstance().setTotalCoinsCollected(previousMoney);

            ShowTransactionRezult(true, "Succes!");

            LevelSelectionMenuManger.Instance.ShowSeason();
            LevelSelectionMenuManger.Instance.ShowLevel();
        }

        /// <summary>
        /// Shows the failure reason's enum name as the popup text.
        /// </summary>
        private void OnFailed(Product product, PurchaseFailureReason failureReason)
        {
            ShowTransactionRezult(true, failureReason.ToString());
        }

        //"Internal"
        private void Awake()
        {
            Instance = this;
            // Fixes the listed item type, overriding any inspector value before the first OnEnable
            // fill.
            m_ItemType = PurchaseItemType.MUDRA;
            ShowTransactionRezult(false, string.Empty);
        }

        void Start()
        {
            // The handlers are attached to Purchaser's static events in Start and removed in
            // OnDestroy. These must stay paired, or a destroyed window would keep receiving
            // purchase results.
            Purchaser.OnPurchaseConsumable += OnSucces;
            Purchaser.PurchaseFailed += OnFailed;
        }

        void Update()
        {
            UpdateScrolPos_3D();
        }

        private void OnEnable()
        {
            // Rebuilds the list and hides any old result every time the window is shown, so item
            // lists and the VR mode are read fresh.
            FillListButtons();
            ShowTransactionRezult(false, string.Empty);
        }

        private void OnDestroy()
        {
            Purchaser.OnPurchaseConsumable -= OnSucces;
            Purchaser.PurchaseFailed -= OnFailed;
        }
    }
}
