/*
 * Runs the garage's wheel-pack page for the current car. Each time the window is enabled it reads
 * the coin total from PrefsManager, the car from PaintShopCarManager and the pack list from
 * WorkShopData's wheel purchase handler, then gives pack n to button n+1 and its 3D twin. A click
 * marks the clicked button as selected. If that button reports the pack can't be bought and the
 * pack isn't owned, it shows a price message; an owned pack is applied instead. Update polls the
 * back keys and hides the message after three seconds.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using StartScreen;

namespace Garage
{
    /// <summary>
    /// Wheel-upgrade shop, the wheel twin of WndStartScreenEngine. Up to four wheel packs of the
    /// current car are mirrored on 2D and 3D buttons; clicking an owned pack applies it, and the
    /// buttons' Buy spends coins through the wheel purchase handler.
    /// </summary>
    public class WndStartScreenWheels : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake, so it points to the instance that woke last.
        /// </summary>
        public static WndStartScreenWheels Instance;

        /// <summary>
        /// Button n+1 shows pack index n of m_WheelUpgrades. Any button may be left empty: the
        /// selection and applied loops skip null buttons, but filling one logs an error.
        /// </summary>
        [Header("Buttons 2D:")]
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_1;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_2;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_3;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_4;

        [Header("Buttons 3D:")]
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_1_3D;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_2_3D;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_3_3D;
        [SerializeField] public OneWheelUpgradeButton m_WheelUpgrade_4_3D;

        /// <summary>
        /// Holds the same List object as the purchase handler, not a copy, so it is the handler's
        /// current list.
        /// </summary>
        [Header("Current wheel packs:")]
        public List<CarWheelUpgrade> m_WheelUpgrades;

        /// <summary>
        /// Null until RefreshCarSpecs succeeds; if PaintShopCarManager is missing, it keeps the
        /// previous value.
        /// </summary>
        public RCVechicleType specs;
        public string m_CarName;

        [Header("CurrentMudra")]
        [SerializeField] public Text m_CurrentMudraText_2d;
        [SerializeField] public Text m_CurrentMudraText_3d;

        /// <summary>
        /// Holds the last value passed to SetMudra and is used only for display.
        /// </summary>
        public int m_CurrentMudra = 0;
        /// <summary>
        /// Holds the pack of the last valid click; OnEnable clears it.
        /// </summary>
        public CarWheelUpgrade m_SelectedWheelUpgrade;

        [Header("When cant buy wheels:")]
        [SerializeField] public GameObject m_LockedMessagePivot_2D;
        [SerializeField] public GameObject m_LockedMessagePivot_3D;
        [SerializeField] public Text m_LockedMessageMudra_2D;
        [SerializeField] public Text m_LockedMessageMudra_3D;
        /// <summary>
        /// Holds the Time.time of the last show or hide, which UpdateHideLockedMessage measures
        /// against.
        /// </summary>
        private float _messageShowedTime;
        private bool _isMessageShowed;
        /// <summary>
        /// Holds the clicked pack's m_Price, which becomes the text of the locked message.
        /// </summary>
        private int _needMudraToBuy;

        /// <summary>
        /// Back fires only after both a press and a release have been seen, as in the engine window.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;


        /// <summary>
        /// Fills the buttons with the packs of the current car; a car with fewer than four packs
        /// leaves the remaining buttons as they are.
        /// </summary>
        public void RefreshCurrentWheelPacks()
        {
            // Without specs there is no car, so neither the name nor the packs are read.
            if (specs == null)
            {
                Debug.LogError("WndStartScreenWheels : RefreshCurrentWheelPacks : specs == null. Cant refresh");
                return;
            }

            m_CarName = specs.Name;

            // If the handler can't be reached, m_WheelUpgrades keeps whatever it already held, and
            // the buttons are filled from that list.
            if (WorkShopData.Instance && WorkShopData.Instance.m_WheelPurchaseHandler)
            {
                m_WheelUpgrades = WorkShopData.Instance.m_WheelPurchaseHandler.m_CurrentWheelUpgrades;
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : RefreshCurrentWheelPacks : WorkShopData.Instance OR m_WheelPurchaseHandler == null");
            }

            // Stays null when the field was never assigned and the handler was unreachable.
            if (m_WheelUpgrades == null)
            {
                Debug.LogError("WndStartScreenWheels : RefreshCurrentWheelPacks : m_WheelUpgrades == null");
                return;
            }

            // With only two packs, for example, the calls for indices 2 and 3 return at once, so
            // buttons 3 and 4 keep the packs they showed before.
            FillButtons(0, m_WheelUpgrade_1, m_WheelUpgrade_1_3D);
            FillButtons(1, m_WheelUpgrade_2, m_WheelUpgrade_2_3D);
            FillButtons(2, m_WheelUpgrade_3, m_WheelUpgrade_3_3D);
            FillButtons(3, m_WheelUpgrade_4, m_WheelUpgrade_4_3D);
        }

        private void FillButtons(int _packIndex, OneWheelUpgradeButton _button2d, OneWheelUpgradeButton _button3d)
        {
            // An index past the end or a null entry leaves both twins untouched.
            if (_packIndex >= m_WheelUpgrades.Count || m_WheelUpgrades[_packIndex] == null)
            {
                return;
            }

            FillOneButton(_button2d, m_WheelUpgrades[_packIndex]);
            FillOneButton(_button3d, m_WheelUpgrades[_packIndex]);
        }

        private void FillOneButton(OneWheelUpgradeButton _button, CarWheelUpgrade _upgrade)
        {
            if (_button)
            {
                _button.SetCurrentUpgrade(_upgrade);
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : FillOneButton : _button == null");
            }
        }

        public void RefreshMudra()
        {
            // Coins are read fresh from saved prefs each time, so the display follows purchases.
            int currentMudra = PrefsManager.getInstance().getTotalCoinsCollected(0);
            SetMudra(currentMudra);
        }

        /// <summary>
        /// A missing text is logged on its own, and the other text is still written.
        /// </summary>
        public void SetMudra(int _val)
        {
            m_CurrentMudra = _val;

            if (m_CurrentMudraText_2d != null)
            {
                m_CurrentMudraText_2d.text = m_CurrentMudra.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : SetMudra :  m_CurrentMudraText_2d == null");
            }

            if (m_CurrentMudraText_3d != null)
            {
                m_CurrentMudraText_3d.text = m_CurrentMudra.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : SetMudra :  m_CurrentMudraText_3d == null");
            }
        }

        /// <summary>
        /// The current car's specs come from the paint-shop car manager; only the car name is used
        /// here.
        /// </summary>
        public void RefreshCarSpecs()
        {
            if (PaintShopCarManager.Instance)
            {
                specs = PaintShopCarManager.Instance.GetCurrentCarSpecs();
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : RefreshCarSpecs : PaintShopCarManager.Instance == null");
            }
        }

        //------------------------

        public void OnClick_AnyItem(OneWheelUpgradeButton _clickedItem)
        {
            // A button that has no pack yet can't be selected.
            if (_clickedItem == null || _clickedItem.m_CurrentProduct == null)
            {
                Debug.LogError("WndStartScreenWheels : OnClick_AnyItem : _clickedItem OR its m_CurrentProduct == null");
                return;
            }

            m_SelectedWheelUpgrade = _clickedItem.m_CurrentProduct;

            // Clears the selection marker on all eight buttons, then marks only the clicked one,
            // not its twin.
            UnselectAll();
            _clickedItem.ShowSelectedPivot(true);

            // Stored before ShowLockedMessage, which writes this value into the message text.
            _needMudraToBuy = m_SelectedWheelUpgrade.m_Price;

            // For example, an unowned pack with IsCanBuyItem false shows the message. An owned
            // pack never shows it, whatever IsCanBuyItem returns.
            if (_clickedItem.IsCanBuyItem() == false && !m_SelectedWheelUpgrade.m_IsPurchased)
            {
                ShowLockedMessage(true);
            }

            // Owned packs are applied at once, and only the clicked button stays marked applied.
            if (m_SelectedWheelUpgrade.m_IsPurchased)
            {
                // Clears the applied marker on all eight buttons first. Only the clicked button is
                // marked applied afterwards; its twin is not.
                UnApplyAllUI();
                m_SelectedWheelUpgrade.ApplyItem();
                _clickedItem.ShowApplyedPivot(true);
            }
        }

        private void UnselectAll()
        {
            if (m_WheelUpgrade_1) m_WheelUpgrade_1.ShowSelectedPivot(false);
            if (m_WheelUpgrade_2) m_WheelUpgrade_2.ShowSelectedPivot(false);
            if (m_WheelUpgrade_3) m_WheelUpgrade_3.ShowSelectedPivot(false);
            if (m_WheelUpgrade_4) m_WheelUpgrade_4.ShowSelectedPivot(false);

            if (m_WheelUpgrade_1_3D) m_WheelUpgrade_1_3D.ShowSelectedPivot(false);
            if (m_WheelUpgrade_2_3D) m_WheelUpgrade_2_3D.ShowSelectedPivot(false);
            if (m_WheelUpgrade_3_3D) m_WheelUpgrade_3_3D.ShowSelectedPivot(false);
            if (m_WheelUpgrade_4_3D) m_WheelUpgrade_4_3D.ShowSelectedPivot(false);
        }

        public void UnApplyAllUI()
        {
            if (m_WheelUpgrade_1) m_WheelUpgrade_1.ShowApplyedPivot(false);
            if (m_WheelUpgrade_2) m_WheelUpgrade_2.ShowApplyedPivot(false);
            if (m_WheelUpgrade_3) m_WheelUpgrade_3.ShowApplyedPivot(false);
            if (m_WheelUpgrade_4) m_WheelUpgrade_4.ShowApplyedPivot(false);

            if (m_WheelUpgrade_1_3D) m_WheelUpgrade_1_3D.ShowApplyedPivot(false);
            if (m_WheelUpgrade_2_3D) m_WheelUpgrade_2_3D.ShowApplyedPivot(false);
            if (m_WheelUpgrade_3_3D) m_WheelUpgrade_3_3D.ShowApplyedPivot(false);
            if (m_WheelUpgrade_4_3D) m_WheelUpgrade_4_3D.ShowApplyedPivot(false);
        }

        /// <summary>
        /// The message hides itself 3 seconds after it was shown.
        /// </summary>
        private void ShowLockedMessage(bool _isShow)
        {
            // Each pivot is optional, and a missing one is skipped without logging.
            if (m_LockedMessagePivot_2D)
            {
                m_LockedMessagePivot_2D.SetActive(_isShow);
            }
            if (m_LockedMessagePivot_3D)
            {
                m_LockedMessagePivot_3D.SetActive(_isShow);
            }

            // Stamped on hide as well. Hiding clears _isMessageShowed, which stops the timer
            // check.
            _messageShowedTime = Time.time;
            _isMessageShowed = _isShow;

            // The price text is written only when the message is shown, so a hidden message keeps
            // its old text.
            if (_isShow)
            {
                SetLockedText(_needMudraToBuy.ToString());
            }
        }

        private void UpdateHideLockedMessage()
        {
            if (!_isMessageShowed) return;

            // Shown at Time.time 10.0, the message hides on the first frame after 13.0. Another
            // locked click while it is shown stamps the time again, which restarts the three
            // seconds.
            if (Time.time - _messageShowedTime > 3f)
            {
                ShowLockedMessage(false);
            }
        }

        private void SetLockedText(string needMudra)
        {
            if (m_LockedMessageMudra_2D)
            {
                m_LockedMessageMudra_2D.text = needMudra;
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : SetLockedText : m_LockedMessageMudra_2D == null");
            }

            if (m_LockedMessageMudra_3D)
            {
                m_LockedMessageMudra_3D.text = needMudra;
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : SetLockedText : m_LockedMessageMudra_3D == null");
            }
        }

        /// <summary>
        /// Switches to the garage screen first; the click sound still plays if that switch is
        /// skipped for lack of the root controller.
        /// </summary>
        public void OnClick_Back()
        {
            Debug.Log("WndStartScreenWheels : OnClick_Back");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Garage();
            }
            else
            {
                Debug.LogError("WndStartScreenWheels : OnClick_Back : StartScreenRootUiCtrl.Instance == null");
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
                Debug.LogError("WndStartScreenWheels : PlayClicklSnd : StartScreenRootUiCtrl.Instance == null");
            }
        }

        /// <summary>
        /// Same keys as the engine window: Escape, or a release of Jump or Cancel.
        /// </summary>
        void UpdateBackButton()
        {
            // A release of Jump or Cancel satisfies this check and the next one in the same frame,
            // so back fires at once. Escape sets the down flag on its press frame and the up flag
            // on its release frame.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackDown = true;
            }

            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackUp = true;
            }

            // Both flags are reset after firing, so the next back needs a fresh down and up.
            if (isBackDown && isBackUp)
            {
                OnClick_Back();
                isBackDown = false;
                isBackUp = false;
            }
        }

        /// <summary>
        /// Order matters: RefreshCarSpecs sets specs, and RefreshCurrentWheelPacks returns early
        /// while specs is null.
        /// </summary>
        private void RefreshAllData()
        {
            RefreshMudra();
            RefreshCarSpecs();
            RefreshCurrentWheelPacks();
        }

        //------------ Unity: -----------

        void Awake()
        {
            Instance = this;

            // Hides both pivots at startup and clears _isMessageShowed, so UpdateHideLockedMessage
            // does nothing until a locked click.
            ShowLockedMessage(false);
        }

        void Update()
        {
            UpdateBackButton();

            UpdateHideLockedMessage();
        }

        /// <summary>
        /// Each opening of the window reads coins, car and packs again; the previous selection is
        /// dropped because it may belong to another car.
        /// </summary>
        void OnEnable()
        {
            m_SelectedWheelUpgrade = null;
            RefreshAllData();
        }

    }

}
