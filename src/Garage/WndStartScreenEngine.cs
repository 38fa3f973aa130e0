/*
 * Drives the engine-upgrade window of the garage start screen, which has a 2D layout and a 3D (VR)
 * layout that are updated side by side. On Awake and on each OnEnable it reloads the coin balance,
 * recomputes the spec bars and fills the four upgrade buttons of each layout from the workshop's
 * current packs. Clicking a button selects it. If the item cannot be bought, a timed locked
 * message shows its price. If the item is already purchased, it is applied. Either way the specs
 * are redrawn. Update polls the back inputs and hides the locked message after three seconds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using StartScreen;

namespace Garage
{ 
    public class WndStartScreenEngine : MonoBehaviour
    {

        /// <summary>
        /// Set in Awake to the instance that woke most recently, so other code can reach this
        /// window statically.
        /// </summary>
        public static WndStartScreenEngine Instance;

        /// <summary>
        /// Two parallel sets of four buttons; slot N of the 2D set and slot N of the 3D set receive
        /// the same upgrade entry.
        /// </summary>
        [Header("Buttons 2D:")]
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_1;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_2;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_3;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_4;

        [Header("Buttons 3D:")]
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_1_3D;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_2_3D;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_3_3D;
        [SerializeField] public OneEngineUpgradeButton m_EngUpgrade_4_3D;

        [Header("Current engine packs:")]
        public List<CarEngineUpgrade> m_EngineUpgrades;

        /// <summary>
        /// Spec sheet of the car on display; filled by RefreshSpecs from the paint shop manager and
        /// read by RefreshCurrentEnginePacks for the car name.
        /// </summary>
        public RCVechicleType specs;
        public string m_CarName;

        [Header("CurrentMudra")]
        [SerializeField] public Text m_CurrentMudraText_2d;
        [SerializeField] public Text m_CurrentMudraText_3d;

        public int m_CurrentMudra = 0;
        /// <summary>
        /// Upgrade whose stats RefreshSpecs shows. It is set by clicks. If it is null at refresh
        /// time, it is filled with the upgrade already applied to the car, and it is kept across
        /// later refreshes.
        /// </summary>
        public CarEngineUpgrade m_SelectedEngineUpgrade;

        [Header("When cant buy engine:")]
        [SerializeField] public GameObject m_LockedMessagePivot_2D;
        [SerializeField] public GameObject m_LockedMessagePivot_3D;
        [SerializeField] public Text m_LockedMessageMudra_2D;
        [SerializeField] public Text m_LockedMessageMudra_3D;
        /// <summary>
        /// Time.time of the last ShowLockedLevelMessage call, compared against a 3 second timeout
        /// in UpdateHideLockedLevelMessage.
        /// </summary>
        private float _messageShowedTime;
        private bool _isMessageShowed;
        /// <summary>
        /// Price of the last clicked upgrade, written into the locked message.
        /// </summary>
        private int _needMudraToInlockLvl;


        [Header("Specs 3d")]
        public List<OneSpecUi> SpecsUi3d_Cars;
        public List<OneSpecUi> SpecsUi3d_Trucks;

        [Header("Specs 2d")]
        public List<OneSpecUi> SpecsUi2d_Cars;
        public List<OneSpecUi> SpecsUi2d_Trucks;

        //Debug:
        [Header("Debug:")]
        [SerializeField] public VechicleType CarType;

        /// <summary>
        /// Back is triggered only once both flags are set; see UpdateBackButton.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;


        /// <summary>
        /// Needs specs, so it runs after RefreshSpecs in RefreshAllData. When WorkShopData is
        /// missing, the list keeps its previous contents.
        /// </summary>
        public void RefreshCurrentEnginePacks()
        {
            if (specs == null)
            {
                Debug.LogError("WndStartScreenEngine : RefreshCurrentEnginePacks : specs == null. Cant refresh");
                return;
            }

            m_CarName = specs.Name;

            if (WorkShopData.Instance)
            {
                m_EngineUpgrades = WorkShopData.Instance.m_EnginePurchaseHandler.m_CurrentEngUpgrades;
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : RefreshCurrentEnginePacks : WorkShopData.Instance == null");
            }

            // When any entries are present, entries 0 to 3 go to buttons 1 to 4 in both layouts,
            // so the list is read as holding four packs.
            if (m_EngineUpgrades.Count > 0)
            {
                FillOneButton(m_EngUpgrade_1, m_EngineUpgrades[0]);
                FillOneButton(m_EngUpgrade_2, m_EngineUpgrades[1]);
                FillOneButton(m_EngUpgrade_3, m_EngineUpgrades[2]);
                FillOneButton(m_EngUpgrade_4, m_EngineUpgrades[3]);

                FillOneButton(m_EngUpgrade_1_3D, m_EngineUpgrades[0]);
                FillOneButton(m_EngUpgrade_2_3D, m_EngineUpgrades[1]);
                FillOneButton(m_EngUpgrade_3_3D, m_EngineUpgrades[2]);
                FillOneButton(m_EngUpgrade_4_3D, m_EngineUpgrades[3]);
            }
        }

        public void RefreshMudra()
        {
            // Reads the saved coin total, passing 0 as given, and pushes it to both labels.
            int currentMudra = PrefsManager.getInstance().getTotalCoinsCollected(0);
            SetMudra(currentMudra);
        }

        /// <summary>
        /// Each label is updated on its own, so a missing 2D label does not stop the 3D one; each
        /// missing label is logged.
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
                Debug.LogError("WndStartScreenEngine : SetMudra :  m_CurrentMudraText_2d == null");
            }

            if (m_CurrentMudraText_3d != null)
            {
                m_CurrentMudraText_3d.text = m_CurrentMudra.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : SetMudra :  m_CurrentMudraText_3d == null");
            }

        }


        /// <summary>
        /// Uses Unity's object truth test, so an unassigned or destroyed button is logged and
        /// skipped instead of filled.
        /// </summary>
        private void FillOneButton(OneEngineUpgradeButton _button, CarEngineUpgrade _upgrade)
        {
            if (_button)
            {
                _button.SetCurrentUpgrade(_upgrade);
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : FillOneButton : _button == null");
            }
        }

        //------------------------

        public void OnClick_AnyItem(OneEngineUpgradeButton _clickedItem)
        {

            // Button callback. Order matters: the selection is stored first, all eight buttons are
            // deselected before the clicked one is marked, and RefreshSpecs runs last so it shows
            // the stats of the new selection. Only the clicked button gets the selected mark, not
            // its twin in the other layout.
            m_SelectedEngineUpgrade = _clickedItem.m_CurrentProduct;

            UnselectAll();
            _clickedItem.ShowSelectedPivot(true);

            _needMudraToInlockLvl = m_SelectedEngineUpgrade.m_Price;
                      
            // The locked message appears only when the item can neither be bought nor is already
            // owned; an owned item never shows it, whatever the balance.
            if (_clickedItem.IsCanBuyItem() == false && !_clickedItem.m_CurrentProduct.m_IsPurchased)
            {
                ShowLockedLevelMessage(true);
            }

            // An owned item is applied at once. The applied mark is cleared on all eight buttons
            // before the clicked one gets it, so afterwards only the clicked button shows it.
            if (m_SelectedEngineUpgrade.m_IsPurchased)
            {             
                UnApplyAllUI();
                m_SelectedEngineUpgrade.ApplyItem();
                _clickedItem.ShowApplyedPivot(true);
            }


            RefreshSpecs();
        }

        private void UnselectAll()
        {
            if (m_EngUpgrade_1) m_EngUpgrade_1.ShowSelectedPivot(false);
            if (m_EngUpgrade_2) m_EngUpgrade_2.ShowSelectedPivot(false);
            if (m_EngUpgrade_3) m_EngUpgrade_3.ShowSelectedPivot(false);
            if (m_EngUpgrade_4) m_EngUpgrade_4.ShowSelectedPivot(false);

            if (m_EngUpgrade_1_3D) m_EngUpgrade_1_3D.ShowSelectedPivot(false);
            if (m_EngUpgrade_2_3D) m_EngUpgrade_2_3D.ShowSelectedPivot(false);
            if (m_EngUpgrade_3_3D) m_EngUpgrade_3_3D.ShowSelectedPivot(false);
            if (m_EngUpgrade_4_3D) m_EngUpgrade_4_3D.ShowSelectedPivot(false);
        }

        /// <summary>
        /// Public so other code can clear the applied marks; unassigned or destroyed buttons are
        /// skipped without logging.
        /// </summary>
        public void UnApplyAllUI()
        {
            if (m_EngUpgrade_1) m_EngUpgrade_1.ShowApplyedPivot(false);
            if (m_EngUpgrade_2) m_EngUpgrade_2.ShowApplyedPivot(false);
            if (m_EngUpgrade_3) m_EngUpgrade_3.ShowApplyedPivot(false);
            if (m_EngUpgrade_4) m_EngUpgrade_4.ShowApplyedPivot(false);

            if (m_EngUpgrade_1_3D) m_EngUpgrade_1_3D.ShowApplyedPivot(false);
            if (m_EngUpgrade_2_3D) m_EngUpgrade_2_3D.ShowApplyedPivot(false);
            if (m_EngUpgrade_3_3D) m_EngUpgrade_3_3D.ShowApplyedPivot(false);
            if (m_EngUpgrade_4_3D) m_EngUpgrade_4_3D.ShowApplyedPivot(false);
        }

        /// <summary>
        /// Stamps the time and sets the shown flag even when hiding, as Awake does, so the timeout
        /// in UpdateHideLockedLevelMessage follows either call. The price text is written only when
        /// showing.
        /// </summary>
        private void ShowLockedLevelMessage(bool _isShow)
        {
            if (m_LockedMessagePivot_2D)
            {
                m_LockedMessagePivot_2D.SetActive(_isShow);
            }
            if (m_LockedMessagePivot_3D)
            {
                m_LockedMessagePivot_3D.SetActive(_isShow);
            }

            _messageShowedTime = Time.time;
            _isMessageShowed = true;

            if (_isShow)
            {
                SetLockedLevelText(_needMudraToInlockLvl.ToString());
            }
        }

        private void UpdateHideLockedLevelMessage()
        {
            if (!_isMessageShowed) return;
          

            // Example: a message shown at Time.time 10.0 is hidden on the first frame where
            // Time.time passes 13.0. Both pivots are deactivated and polling stops until the next
            // show.
            if (Time.time - _messageShowedTime > 3f )
            {
                if (m_LockedMessagePivot_2D)
                {
                    m_LockedMessagePivot_2D.SetActive(false);
                }

                if (m_LockedMessagePivot_3D)
                {
                    m_LockedMessagePivot_3D.SetActive(false);
                }

                _isMessageShowed = false;
            }
        }



        /// <summary>
        /// Writes the same text to both labels, logging each label that is missing.
        /// </summary>
        private void SetLockedLevelText(string needMudra)
        {
            if (m_LockedMessageMudra_2D)
            {
                m_LockedMessageMudra_2D.text = needMudra;
            }
            else
            {
                Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageMudra_2D == null");
            }

            if (m_LockedMessageMudra_3D)
            {
                m_LockedMessageMudra_3D.text = needMudra;
            }
            else
            {
                Debug.LogError("WndStartScreenRaceSelect : SetLockedLevelText : m_LockedMessageMudra_3D == null");
            }
        }

        /// <summary>
        /// Routes one value to the spec rows of the visible layout: the 3D lists in VR mode, the 2D
        /// lists otherwise. Without the root UI controller it falls back to the 2D lists. A CarType
        /// other than Cars, ElectricVehicles or Trucks updates nothing.
        /// </summary>
        public void SetOneSpecValue(string specName, float newValue)
        {
            bool isVr = false;
            if (StartScreenRootUiCtrl.Instance)
            {
                isVr = StartScreenRootUiCtrl.Instance.GetIsVrMode();
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : RefreshMode : StartScreenRootUiCtrl.Instance  == null");
            }

            if (isVr)
            {
                if (CarType == VechicleType.Cars || CarType == VechicleType.ElectricVehicles)
                {
                    SetSpec_ByKey(SpecsUi3d_Cars, specName, newValue);
                }

                if (CarType == VechicleType.Trucks)
                {
                    SetSpec_ByKey(SpecsUi3d_Trucks, specName, newValue);
                }
            }

            if (!isVr)
            {
                if (CarType == VechicleType.Cars || CarType == VechicleType.ElectricVehicles)
                {
                    SetSpec_ByKey(SpecsUi2d_Cars, specName, newValue);
                }

                if (CarType == VechicleType.Trucks)
                {
                    SetSpec_ByKey(SpecsUi2d_Trucks, specName, newValue);
                }
            }
        }


        /// <summary>
        /// Uses an exact, case-sensitive name match. Every matching row is updated, and when
        /// nothing matches all rows stay unchanged.
        /// </summary>
        private void SetSpec_ByKey(List<OneSpecUi> specList, string specName, float newValue)
        {
            foreach (OneSpecUi oneSpec in specList)
            {
                if (specName == oneSpec.Name)
                {
                    oneSpec.SpecComponent.SetNewValue(newValue);
                }
            }
        }

        //Called when showed - after click item
        public void RefreshSpecs()
        {
            // Steps run in a fixed order. Ranges are recomputed from all cars before any value is
            // set. Base values come from the car specs and are replaced by upgraded values when an
            // upgrade is selected or applied.
            Debug.Log("WndStartScreenEngine : RefreshSpecs");
           
            if (PaintShopCarManager.Instance)
            {
                specs = PaintShopCarManager.Instance.GetCurrentCarSpecs();

                List<RCVechicleType> specsForMaxMin = PaintShopCarManager.Instance.GetAllSpecs();
                // Resets the bar ranges on every refresh, so they follow the current set of cars.
                RecalculateMaxMinValues(specsForMaxMin);
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : RefreshSpecs : PaintShopCarManager.Instance == null");
            }

            if (specs == null)
            {
                Debug.LogError("WndStartScreenEngine : RefreshSpecs : specs == null. Cant refresh");
                return;
            }

            float acceleration = specs.Acceleration;
            float handling = specs.Handling;
            float power = specs.Power;
            float topSpeed = specs.TopSpeed;

            // Only fills a missing selection; a clicked selection survives later refreshes,
            // including those from OnEnable.
            if (m_SelectedEngineUpgrade == null)
            {
                m_SelectedEngineUpgrade = WorkShopData.Instance.m_EnginePurchaseHandler.GetApplyedUpgradeForCar();
            }

            if (m_SelectedEngineUpgrade)
            {
                RCVechicleTypeUpgraded EngineUpgradedSpecs = PaintShopCarManager.Instance.GetUpgradedCarSpecs(m_SelectedEngineUpgrade);
                                
                acceleration = EngineUpgradedSpecs.m_Acceleration;
                handling = EngineUpgradedSpecs.m_Handling;
                power = EngineUpgradedSpecs.m_Power;
                topSpeed = EngineUpgradedSpecs.m_TopSpeed;              
            }
            else
            {
                Debug.LogError("WndStartScreenEngine : RefreshSpecs : m_SelectedEngineUpgrade == null");
            }

            // These literal keys must equal the Name of the OneSpecUi rows, or the row is not
            // updated.
            SetOneSpecValue("Acceleration", acceleration);
            SetOneSpecValue("Handling", handling);
            SetOneSpecValue("Power", power);
            SetOneSpecValue("Top Speed", topSpeed);
        }

        /// <summary>
        /// Finds the min and max of each stat across all given vehicles and stores them on the rows
        /// named Handling, Acceleration, Top Speed and Power in the 2D and 3D car lists. It then
        /// pushes widened ranges for all four lists to their components. LINQ Min and Max throw on
        /// an empty sequence, so at least one vehicle is required. Truck rows keep their serialized
        /// MinValue and MaxValue.
        /// </summary>
        public void RecalculateMaxMinValues(List<RCVechicleType> _allSpecs)
        {
            float AccelerationMin = _allSpecs.Min(t => t.Acceleration);
            float AccelerationMax = _allSpecs.Max(t => t.Acceleration);

            float handlingMin = _allSpecs.Min(t => t.Handling);
            float handlingMax = _allSpecs.Max(t => t.Handling);

            float powerMin = _allSpecs.Min(t => t.Power);
            float powerMax = _allSpecs.Max(t => t.Power);

            float topSpeedMin = _allSpecs.Min(t => t.TopSpeed);
            float topSpeedMax = _allSpecs.Max(t => t.TopSpeed);

            //We have to update this data only in this Lists:
            foreach (OneSpecUi oneSpec in SpecsUi3d_Cars)
            {
                if (oneSpec.Name == "Handling")
                {
                    oneSpec.MinValue = handlingMin;
                    oneSpec.MaxValue = handlingMax;
                }
                if (oneSpec.Name == "Acceleration")
                {
                    oneSpec.MinValue = AccelerationMin;
                    oneSpec.MaxValue = AccelerationMax;
                }
                if (oneSpec.Name == "Top Speed")
                {
                    oneSpec.MinValue = topSpeedMin;
                    oneSpec.MaxValue = topSpeedMax;
                }
                if (oneSpec.Name == "Power")
                {
                    oneSpec.MinValue = powerMin;
                    oneSpec.MaxValue = powerMax;
                }
            }

            foreach (OneSpecUi oneSpec in SpecsUi2d_Cars)
            {
                if (oneSpec.Name == "Handling")
                {
                    oneSpec.MinValue = handlingMin;
                    oneSpec.MaxValue = handlingMax;
                }
                if (oneSpec.Name == "Acceleration")
                {
                    oneSpec.MinValue = AccelerationMin;
                    oneSpec.MaxValue = AccelerationMax;
                }
                if (oneSpec.Name == "Top Speed")
                {
                    oneSpec.MinValue = topSpeedMin;
                    oneSpec.MaxValue = topSpeedMax;
                }
                if (oneSpec.Name == "Power")
                {
                    oneSpec.MinValue = powerMin;
                    oneSpec.MaxValue = powerMax;
                }
            }

            SpecsSetMaxMinValues();
        }


        /// <summary>
        /// Copies each row's Name into its component's label across all four lists.
        /// </summary>
        private void SpecsSetUiNames()
        {
            SpecsSetUiNamesForList(SpecsUi3d_Cars);
            SpecsSetUiNamesForList(SpecsUi3d_Trucks);
            SpecsSetUiNamesForList(SpecsUi2d_Cars);
            SpecsSetUiNamesForList(SpecsUi2d_Trucks);
        }

        private void SpecsSetUiNamesForList(List<OneSpecUi> specList)
        {
            foreach (OneSpecUi oneSpec in specList)
            {
                string name = oneSpec.Name;
                oneSpec.SpecComponent.SetNameUI(name);
            }
        }


        private void SpecsSetMaxMinValues()
        {
            SpecsSetMaxMinValuesForList(SpecsUi3d_Cars);
            SpecsSetMaxMinValuesForList(SpecsUi3d_Trucks);
            SpecsSetMaxMinValuesForList(SpecsUi2d_Cars);
            SpecsSetMaxMinValuesForList(SpecsUi2d_Trucks);
        }

        /// <summary>
        /// Worked example: MinValue 20 and MaxValue 120 give dist 100 and prc 10, so the bar spans
        /// 10 to 130. If min equals max, the range stays that single value.
        /// </summary>
        private void SpecsSetMaxMinValuesForList(List<OneSpecUi> specList)
        {
            foreach (OneSpecUi oneSpec in specList)
            {
                float spec_min = oneSpec.MinValue;
                float spec_max = oneSpec.MaxValue;

                float dist = spec_max - spec_min;
                float prc = dist * 0.1f;         //add 10% to each value, because we must be on every parametr row in the middle
                spec_min -= prc;
                spec_max += prc;

                oneSpec.SpecComponent.SetMinValue(spec_min);
                oneSpec.SpecComponent.SetMaxValue(spec_max);
            }
        }


        /// <summary>
        /// Returns to the garage window, then plays the click sound.
        /// </summary>
        public void OnClick_Back()
        {
            Debug.Log("WndStartScreenPaintShop : OnClickedBack");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Garage();
            }
            else
            {
                Debug.LogError("WndStartScreenStickers : OnClickedBack : StartScreenRootUiCtrl.Instance == null");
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
        /// Escape sets the down flag on press and the up flag on release, so back fires on the
        /// release frame. A Jump or Cancel release sets both flags in the same frame and fires at
        /// once. Both flags are cleared after firing.
        /// </summary>
        void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackDown = true;
            }

            if (Input.GetKeyUp(KeyCode.Escape) || Input.GetButtonUp("Jump") || Input.GetButtonUp("Cancel"))
            {
                isBackUp = true;
            }

            if (isBackDown && isBackUp)
            {
                OnClick_Back();
                isBackDown = false;
                isBackUp = false;
            }

        }

        /// <summary>
        /// Order matters: RefreshSpecs sets specs, which RefreshCurrentEnginePacks needs before it
        /// can fill the buttons.
        /// </summary>
        private void RefreshAllData()
        {
            RefreshMudra();
            RefreshSpecs();
            RefreshCurrentEnginePacks();
        }

        //------------ Unity: -----------

        void Awake()
        {
            // Hides the locked message before any click, then loads the window. Unity calls
            // OnEnable after Awake on an active object, so the data loads a second time on first
            // show.
            Instance = this;

            ShowLockedLevelMessage(false);

            RefreshAllData();
        }

        void Update()
        {
            // Runs every frame: back input polling first, then the locked message timeout.
            UpdateBackButton();

            UpdateHideLockedLevelMessage();
        }

        void OnEnable()
        {
            // Reloads balance, specs and buttons each time the window is enabled again, picking up
            // changes made elsewhere.
            RefreshAllData();
        }

    }

}
