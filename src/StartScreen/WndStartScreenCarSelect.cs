/*
 * Drives the start-screen car selection window, which mirrors every piece of state into a 2D set
 * and a 3D (VR) set of UI objects. Button handlers forward to scene singletons
 * (PaintShopCarManager, StartScreenRootUiCtrl, LevelSelectionMenuManger) and then refresh the spec
 * bars, car name and saved balances from PrefsManager and WorkShopData. Lock state comes in
 * through SetLocked, which sets the lock pivots, play buttons, unlock button and required amounts
 * together. Awake pushes the spec names and ranges before Start and OnEnable first fill in values.
 * Update polls back input and slides the car name toward its resting position.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

namespace StartScreen
{
    public class WndStartScreenCarSelect : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake, so the most recently awakened window is the one other scripts reach.
        /// </summary>
        public static WndStartScreenCarSelect Instance;

        /// <summary>
        /// Only Cars and Trucks switch these pivots in ApplyType; each type enables its 2D and 3D
        /// pivot together.
        /// </summary>
        [Header("Show hide car types")]
        public GameObject PivotTypecar_2d_Car;
        public GameObject PivotTypecar_2d_Truck;
        public GameObject PivotTypecar_3d_Car;
        public GameObject PivotTypecar_3d_Truck;

        [Header("Credits and Points 2d")]
        public Text m_TextCredits_2d = null;
        public Text m_TextRacePoints_2d = null;

        [Header("Credits and Points 3d")]
        public Text m_TextCredits_3d = null;
        public Text m_TextRacePoints_3d = null;

        [Header("Credits and Points Need 2d")]
        public Text m_TextCreditsNeed_2d = null;
        public Text m_TextRacePointsNeed_2d = null;
        [Header("Credits and Points Need 3d")]
        public Text m_TextCreditsNeed_3d = null;
        public Text m_TextRacePointsNeed_3d = null;

        [Header("When Car Locked")]
        public GameObject m_PivotCarLocked_2d = null;
        public GameObject m_PivotCarLocked_3d = null;

        [Header("Button Play for hide when locked")]
        public GameObject m_ButtonPlay_2d = null;
        public GameObject m_ButtonPlay_3d = null;
        public CustomButtonDisabler m_ButtonPlayDisabler_2d = null;
        public CustomButtonDisabler m_ButtonPlayDisabler_3d = null;

        [Header("Button Unlock Car")]
        public GameObject m_ButtonUnlockCar_2d = null;
        public GameObject m_ButtonUnlockCar_3d = null;

        [Header("Specs 3d")]
        public Text m_TextCarName_2d = null;
        public Transform m_CarNameStartPoint_2d = null;
        /// <summary>
        /// Each OneSpecUi entry is matched by its Name against the literal keys "Acceleration",
        /// "Handling", "Power" and "Top Speed" used in RefreshSpecs and RecalculateMaxMinValues, so
        /// an entry with any other name never receives a value or a recalculated range.
        /// </summary>
        public List<OneSpecUi> SpecsUi3d_Cars = new List<OneSpecUi>();
        public List<OneSpecUi> SpecsUi3d_Trucks = new List<OneSpecUi>();

        [Header("Specs 2d")]
        public Text m_TextCarName_3d = null;
        public Transform m_CarNameStartPoint_3d = null;
        
        public List<OneSpecUi> SpecsUi2d_Cars = new List<OneSpecUi>();
        public List<OneSpecUi> SpecsUi2d_Trucks = new List<OneSpecUi>();

        [Header("DEBUG CAR TYPE :")]
        public VechicleType CarType = VechicleType.Cars;

        /// <summary>
        /// Latched back-input flags; UpdateBackButton fires only once both are set and then clears
        /// them together.
        /// </summary>
        private bool isBackDown = false;
        private bool isBackUp = false;
        /// <summary>
        /// Last name passed to SetCarName; because it starts empty, the first non-empty name always
        /// counts as a change and resets the name position.
        /// </summary>
        string _preCarName = string.Empty;
        /// <summary>
        /// Resting local positions captured in Awake; UpdateCarNameShowPos eases the name text back
        /// toward them after each reset.
        /// </summary>
        Vector3 _carNamePosNeed_2d = Vector3.zero;
        Vector3 _carNamePosNeed_3d = Vector3.zero;
        Vector3 _carNameNewPos_2d = Vector3.zero;
        Vector3 _carNameNewPos_3d = Vector3.zero;
        
        
        
        #region Events Call
        private void UnlockCar()
        {
            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.UnlockCar();
            }
            else
            {
                Debug.LogError("PaintShopCarManager.Instance : UnlockCar : PaintShopCarManager.Instance == null");
            }
        }

        private void ShowUnlockButton(bool isShow)
        {
            if (m_ButtonUnlockCar_2d)
            {
                m_ButtonUnlockCar_2d.SetActive(isShow);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : ShowUnlockButton : m_ButtonUnlockCar_2d == null");
            }

            if (m_ButtonUnlockCar_3d)
            {
                m_ButtonUnlockCar_3d.SetActive(isShow);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : ShowUnlockButton : m_ButtonUnlockCar_3d == null");
            }
        }

        /// <summary>
        /// Both 2D and 3D lock pivots follow isLocked, and the play buttons become non-interactable
        /// while locked. Example: locked with canUnlock false leaves the play buttons visible but
        /// not interactable; locked with canUnlock true hides them entirely and shows the unlock
        /// button in their place.
        /// </summary>
        public void SetLocked(bool isLocked, int unlockCredits, int unlockRacePoints, bool canUnlock)
        {
            Debug.Log("SetLocked isLocked = "+ isLocked);

            if (m_PivotCarLocked_2d)
            {
                m_PivotCarLocked_2d.SetActive(isLocked);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect ; SetLocked : m_PivotCarLocked_2d == null");
            }

            if (m_PivotCarLocked_3d)
            {
                m_PivotCarLocked_3d.SetActive(isLocked);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect ; SetLocked : m_PivotCarLocked_3d == null");
            }
            
            // Interactability and visibility are separate controls: this call sets
            // interactability, while SetButtonEnabled_Forced below sets whether the play objects
            // are active.
            SetPlayButtonEnabled(!isLocked);
            
            
            // The required amounts are written whether or not the car is locked; only the lock
            // pivots decide whether they are seen.
            SetUnlockInfoNeed(unlockCredits, unlockRacePoints);
            
            

           


            ShowUnlockButton(canUnlock);
            if (canUnlock && isLocked)
            {
                SetButtonEnabled_Forced(false);
            }
            else
            {
                SetButtonEnabled_Forced(true);
            }

            // Balances are re-read here so the totals shown beside the required amounts match what
            // is currently saved.
            RefreshSavedCreditsAndPoints();
        }

        /// <summary>
        /// Applies the state twice per mode: through the CustomButtonDisabler and through the
        /// Button component's interactable flag on the play object.
        /// </summary>
        private void SetPlayButtonEnabled(bool _isEnabled)
        {
            Debug.Log("WndStartScreenCarSelect : SetPlayButtonEnabled = " + _isEnabled);
            if (m_ButtonPlayDisabler_2d)
            {
                m_ButtonPlayDisabler_2d.SetEnabled(_isEnabled);
            }
            else
            {
                Debug.LogError("!!!!");
            }

            if (m_ButtonPlayDisabler_3d)
            {
                m_ButtonPlayDisabler_3d.SetEnabled(_isEnabled);
            }
            else
            {
                Debug.LogError("!!!!");
            }

            if (m_ButtonPlay_2d != null)
            {
                Button _2dButtonComponent = m_ButtonPlay_2d.GetComponent<Button>();
                if (_2dButtonComponent)
                {
                    _2dButtonComponent.interactable = _isEnabled;
                }
                else
                {
                    Debug.LogError("SetPlayButtonEnabled : _2dButtonComponent == null");
                }
            }
            else
            {
                Debug.LogError("SetPlayButtonEnabled : m_ButtonPlay_2d == null");
            }

            if (m_ButtonPlay_3d != null)
            {
                Button _3dButtonComponent = m_ButtonPlay_3d.GetComponent<Button>();
                if (_3dButtonComponent)
                {
                    _3dButtonComponent.interactable = _isEnabled;
                }
                else
                {
                    Debug.LogError("SetPlayButtonEnabled : _3dButtonComponent == null");
                }
            }
            else
            {
                Debug.LogError("SetPlayButtonEnabled : m_ButtonPlay_3d == null");
            }
        }

        /// <summary>
        /// Activates or deactivates the play button objects themselves, so a hidden button cannot
        /// be clicked no matter what its interactable flag is.
        /// </summary>
        private void SetButtonEnabled_Forced(bool _isEnabled)
        {
            if (m_ButtonPlay_2d)
            {
                m_ButtonPlay_2d.SetActive(_isEnabled);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetButtonEnabled_Forced : m_ButtonPlay_2d == null");
            }

            if (m_ButtonPlay_3d)
            {
                m_ButtonPlay_3d.SetActive(_isEnabled);
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetButtonEnabled_Forced : m_ButtonPlay_3d == null");
            }
        }

        private void SetUnlockInfoNeed(int creditsNeed, int racePointsNeed)
        {
            if (m_TextCreditsNeed_2d)
            {
                m_TextCreditsNeed_2d.text = creditsNeed.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetUnlockInfoNeed : m_TextCreditsNeed_2d == null");
            }

            if (m_TextRacePointsNeed_2d)
            {
                m_TextRacePointsNeed_2d.text = racePointsNeed.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetUnlockInfoNeed : m_TextRacePointsNeed_2d == null");
            }

            if (m_TextCreditsNeed_3d)
            {
                m_TextCreditsNeed_3d.text = creditsNeed.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetUnlockInfoNeed : m_TextCreditsNeed_3d == null");
            }
            if (m_TextRacePointsNeed_3d)
            {
                m_TextRacePointsNeed_3d.text = racePointsNeed.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : SetUnlockInfoNeed : m_TextRacePointsNeed_3d == null");
            }
            
            
        }

        /// <summary>
        /// Coins are stored as an int and race points as a float, so the points text shows the
        /// float's default string form, such as "150" or "12.5". Both modes always get the same
        /// values.
        /// </summary>
        private void RefreshSavedCreditsAndPoints()
        {
            PrefsManager pm = PrefsManager.getInstance();
            int savedCredits = pm.getTotalCoinsCollected();
            float savedRcPoints = pm.getRCTotalRacePoints();

            if (m_TextCredits_2d)
            {
                m_TextCredits_2d.text = savedCredits.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshCreditsAndPoints : m_TextCredits_2d == null");
            }

            if (m_TextCredits_3d)
            {
                m_TextCredits_3d.text = savedCredits.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshCreditsAndPoints : m_TextCredits_3d == null");
            }


            if (m_TextRacePoints_2d)
            {
                m_TextRacePoints_2d.text= savedRcPoints.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshCreditsAndPoints : m_TextRacePoints_2d == null");
            }

            if (m_TextRacePoints_3d)
            {
                m_TextRacePoints_3d.text = savedRcPoints.ToString();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshCreditsAndPoints : m_TextRacePoints_2d == null");
            }

        }

        /// <summary>
        /// Each navigation handler asks the root controller to switch screens and then plays the
        /// click sound; if the root controller is missing, the sound call only logs an error too.
        /// </summary>
        public void OnClick_Garage()
        {
            Debug.Log("WndStartScreenCarSelect : OnClick_Garage");
            
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_Garage();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClick_Garage : StartScreenRootUiCtrl.Instance == null");
            }
            PlayClicklSnd();
        }

        public void OnClickStickers()
        {
            Debug.Log("WndStartScreenCarSelect : OnClickStickers");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowStickersScreen();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClickStickers : StartScreenRootUiCtrl.Instance == null");
            }

            PlayClicklSnd();
        }

        public void OnClickPaintShop()
        {
            Debug.Log("WndStartScreenCarSelect : InClickPaintShop");
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_PaintShop();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClickPaintShop : StartScreenRootUiCtrl.Instance == null");
            }
            PlayClicklSnd();
        }

        public void OnClickPlay()
        {
            Debug.Log("WndStartScreenCarSelect : OnClickPlay");
            if (LevelSelectionMenuManger.Instance)
            {
                LevelSelectionMenuManger.Instance.onSelectedCar();
            }
            else
            {
                Debug.LogError("OnClickPlay : WndStartScreenCarSelect : LevelSelectionMenuManger.Instance == null");
            }
            PlayClicklSnd();
        }

        /// <summary>
        /// The manager switches the current car first, so that RefreshSpecs reads the specs of the
        /// newly shown car; swapping these two steps would display the previous car's values.
        /// </summary>
        public void OnClickNextCar()
        {
            Debug.Log("WndStartScreenCarSelect : OnClickNextCar");
            
            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.ShowCarNext();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClickNextCar : PaintShopCarManager.Instance == null");
            }
            RefreshSpecs();
            PlayClicklSnd();
        }

        public void OnClickPrevCar()
        {
            Debug.Log("WndStartScreenCarSelect : OnClickPrevCar");
            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.ShowCarPrev();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClickPrevCar : PaintShopCarManager.Instance == null");
            }
            RefreshSpecs();
            PlayClicklSnd();
        }

        /// <summary>
        /// Unlocking goes through PaintShopCarManager; the unlock sound comes from the root
        /// controller in place of the ordinary click.
        /// </summary>
        public void OnClick_UnlockCar()
        {
            Debug.Log("WndStartScreenCarSelect : OnClick_UnlockCar");
            UnlockCar();

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.PlaySnd_UnlockCar();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClick_UnlockCar : StartScreenRootUiCtrl.Instance == null");
            }
        }
        

        /// <summary>
        /// After the root controller shows race selection, the camera move is chosen from the car
        /// type that LevelSelectionMenuManger reports. Cars, electric vehicles and trucks each
        /// trigger the same move back to race select, and any other type triggers none.
        /// </summary>
        public void OnClickback()
        {
            Debug.Log("WndStartScreenCarSelect : OnClickback");

            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.Show_SelectRace();
                
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClickback : StartScreenRootUiCtrl.Instance == null");
            }
            VechicleType _carType = LevelSelectionMenuManger.Instance.GetCurrentCarType();
            if (StartScreenCameraMotionCtrl.Instance)
            {
                if (_carType == VechicleType.Cars ||
                    _carType == VechicleType.ElectricVehicles)
                {
                    StartScreenCameraMotionCtrl.Instance.PlayBackSelectCar_CARS_toSelectRace();
                }

                if (_carType == VechicleType.Trucks)
                {
                    StartScreenCameraMotionCtrl.Instance.PlayBackSelectCar_CARS_toSelectRace();
                }
            }
            PlayClicklSnd();
        }

        /// <summary>
        /// Calls the manager's no-cost unlock directly, with no click sound and no refresh from
        /// this window.
        /// </summary>
        public void OnClick_UnlockCarWihoutMoney()
        {
            Garage.PaintShopCarManager.Instance.UnlockCarWithoutMoney();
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

        #endregion

        /// <summary>
        /// Mode is read from the root controller; if that controller is missing, isVr stays false
        /// and the 2D lists are written. VR selects the 3D lists, and CarType then picks the car or
        /// truck list within that mode.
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
                Debug.LogError("WndStartScreenMainMenu : RefreshMode : StartScreenRootUiCtrl.Instance  == null");
            }

            if (isVr)
            {
                if (CarType == VechicleType.Cars ||
                    CarType == VechicleType.ElectricVehicles)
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
                if (CarType == VechicleType.Cars ||
                    CarType == VechicleType.ElectricVehicles)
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
        /// Every entry whose Name equals specName is updated, so duplicates all receive the value,
        /// and a name with no match changes nothing.
        /// </summary>
        private void SetSpec_ByKey(List<OneSpecUi> specList, string specName, float newValue)
        {
            foreach (OneSpecUi item in specList)
            {
                if (specName == item.Name)
                {
                    item.SpecComponent.SetNewValue(newValue);
                }
            }
        }

        #region Set Names and Values

        /// <summary>
        /// Base stats come from the manager's current car. If WorkShopData has an engine upgrade
        /// applied, all four values are replaced by the upgraded ones before they reach the bars. A
        /// null spec aborts before any bar or the name is touched.
        /// </summary>
        public  void RefreshSpecs()
        {
            Debug.Log("WndStartScreenCarSelect : RefreshSpecs");

            RCVechicleType specs = null;
            if (Garage.PaintShopCarManager.Instance)
            {
                specs = Garage.PaintShopCarManager.Instance.GetCurrentCarSpecs();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshSpecs : PaintShopCarManager.Instance == null");
            }

            if (specs == null)
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshSpecs : specs == null. Cant refresh");
                return;
            }

            float specAccel = specs.Acceleration;
            float specHandl = specs.Handling;
            float specPower = specs.Power;
            float specSpeed = specs.TopSpeed;

            
            if (Garage.WorkShopData.Instance)
            {
                Garage.CarEngineUpgrade appliedEngine = null;
                appliedEngine = Garage.WorkShopData.Instance.m_EnginePurchaseHandler.GetApplyedUpgradeForCar();
                if (appliedEngine !=null)
                {
                    Garage.WorkShopCar car = Garage.WorkShopData.Instance.m_SelectedCar;
                    // Percent values are computed on the engine for the selected workshop car
                    // before the upgraded specs are requested from that same engine.
                    appliedEngine.CalculatePercentsValues(car);
                    RCVechicleTypeUpgraded upgradedSpec =  Garage.PaintShopCarManager.Instance.GetUpgradedCarSpecs(appliedEngine);
                    specAccel = upgradedSpec.m_Acceleration;
                    specHandl = upgradedSpec.m_Handling;
                    specPower = upgradedSpec.m_Power;
                    specSpeed = upgradedSpec.m_TopSpeed;
                }
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshSpecs : WorkShopData.Instance == null");
            }
            

            // These literal keys must match the OneSpecUi names in the spec lists for any bar to
            // move.
            SetOneSpecValue("Acceleration", specAccel);
            SetOneSpecValue("Handling", specHandl);
            SetOneSpecValue("Power", specPower);
            SetOneSpecValue("Top Speed", specSpeed);

            string carName = specs.Name;

            // Sets the name last; a change of name also snaps the text to its start point.
            SetCarName(carName);
        }

        /// <summary>
        /// Min and max of each stat are taken across every vehicle passed in. LINQ Min/Max throw
        /// InvalidOperationException on an empty list. Only the car lists receive new bounds; truck
        /// lists keep their current bounds but are re-pushed along with the rest in
        /// SpecsSetMaxMinValues.
        /// </summary>
        public void RecalculateMaxMinValues(List<RCVechicleType> _allSpecs)
        {
            // Get HANDLING
            float hanMin = _allSpecs.Min(t => t.Handling);
            float hanMax = _allSpecs.Max(t => t.Handling);

            // Get ACCELERATION
            float accMin = _allSpecs.Min(t => t.Acceleration);
            float accMax = _allSpecs.Max(t => t.Acceleration);

            // Get TOP SPEED
            float topSpeedMin = _allSpecs.Min(t => t.TopSpeed);
            float topSpeedMax = _allSpecs.Max(t => t.TopSpeed);

            // Get POWER
            float powerMin = _allSpecs.Min(t => t.Power);
            float powerMax = _allSpecs.Max(t => t.Power);

           
            foreach (OneSpecUi item in SpecsUi3d_Cars)
            {
                if (item.Name == "Handling")
                {
                    item.MinValue = hanMin;
                    item.MaxValue = hanMax;
                }
                if (item.Name == "Acceleration")
                {
                    item.MinValue = accMin;
                    item.MaxValue = accMax;
                }
                if (item.Name == "Top Speed")
                {
                    item.MinValue = topSpeedMin;
                    item.MaxValue = topSpeedMax;
                }
                if (item.Name == "Power")
                {
                    item.MinValue = powerMin;
                    item.MaxValue = powerMax;
                }
            }

            foreach (OneSpecUi item in SpecsUi2d_Cars)
            {
                if (item.Name == "Handling")
                {
                    item.MinValue = hanMin;
                    item.MaxValue = hanMax;
                }
                if (item.Name == "Acceleration")
                {
                    item.MinValue = accMin;
                    item.MaxValue = accMax;
                }
                if (item.Name == "Top Speed")
                {
                    item.MinValue = topSpeedMin;
                    item.MaxValue = topSpeedMax;
                }
                if (item.Name == "Power")
                {
                    item.MinValue = powerMin;
                    item.MaxValue = powerMax;
                }
            }

            SpecsSetMaxMinValues();
        }

        /// <summary>
        /// Pushes each entry's Name into its UI component; called once from Awake.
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
            foreach (OneSpecUi item in specList)
            {
                string specName = item.Name;
                item.SpecComponent.SetNameUI(specName);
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
        /// Each bar's range is widened by 10% of its span on both sides, so the weakest and
        /// strongest vehicles never sit at an empty or full bar. Example: min 100, max 200 gives a
        /// span of 100 and an extra 10, so the bar runs from 90 to 210. If min equals max, the
        /// extra is zero and both ends stay the same.
        /// </summary>
        private void SpecsSetMaxMinValuesForList(List<OneSpecUi> specList)
        {
            foreach (OneSpecUi item in specList)
            {
                float min = item.MinValue;
                float max = item.MaxValue;
                float range = max - min;

                float extraRange = range * 0.1f;

                min = min - extraRange;
                max = max + extraRange;

                item.SpecComponent.SetMinValue(min);
                item.SpecComponent.SetMaxValue(max);
            }
        }

        private void SetCarName (string _name)
        {
            if (m_TextCarName_2d)
            {
                m_TextCarName_2d.text = _name;
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshSpecs : m_TextCarName_2d == null. Cant refresh");
            }

            if (m_TextCarName_3d)
            {
                m_TextCarName_3d.text = _name;
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : RefreshSpecs : m_TextCarName_3d == null. Cant refresh");
            }

            
            // The reset happens only on a real change, so repeated refreshes of the same car do
            // not restart the slide.
            if (_preCarName != _name)
            {
                ResetCarNamePos();
            }
            _preCarName = _name;
        }

        /// <summary>
        /// Runs every frame from Update and moves only the text for the active mode. Each frame
        /// covers a fraction deltaTime*5 of the remaining gap; at 60 fps that is about 0.083, so
        /// roughly 8% of what remains. Movement stops once the distance falls to 0.01 or below.
        /// </summary>
        private void UpdateCarNameShowPos()
        {
            if (!GlobalMultiplayerValues.isVRModeEnable)
            {
                if (m_TextCarName_2d)
                {
                    float dist = Vector3.Distance(m_TextCarName_2d.transform.position, _carNamePosNeed_2d);
                    if (dist > 0.01f)
                    {
                        m_TextCarName_2d.transform.localPosition = Vector3.Lerp(m_TextCarName_2d.transform.localPosition, _carNamePosNeed_2d, Time.deltaTime * 5f);
                    }
                }
            }

            if (GlobalMultiplayerValues.isVRModeEnable)
            {
                if (m_TextCarName_3d)
                {
                    float dist = Vector3.Distance(m_TextCarName_3d.transform.position, _carNamePosNeed_3d);
                    if (dist > 0.01f)
                    {
                        m_TextCarName_3d.transform.localPosition = Vector3.Lerp(m_TextCarName_3d.transform.localPosition, _carNamePosNeed_3d, Time.deltaTime * 5f);
                    }
                }
            }
        }

        /// <summary>
        /// Snaps the active mode's name text to its start transform; UpdateCarNameShowPos then
        /// eases it back to the resting position captured in Awake, which produces the slide-in.
        /// Both references must be set, or nothing moves.
        /// </summary>
        private void ResetCarNamePos()
        {
            if (!GlobalMultiplayerValues.isVRModeEnable)
            {
                if (m_TextCarName_2d && m_CarNameStartPoint_2d)
                {
                    m_TextCarName_2d.transform.position = m_CarNameStartPoint_2d.transform.position;
                    _carNameNewPos_2d = m_TextCarName_2d.transform.localPosition;
                }
            }

            if (GlobalMultiplayerValues.isVRModeEnable)
            {
                if (m_TextCarName_3d && m_CarNameStartPoint_3d)
                {
                    m_TextCarName_3d.transform.position = m_CarNameStartPoint_3d.transform.position;
                    _carNameNewPos_3d = m_TextCarName_3d.transform.localPosition;
                }
            }
        }

        

        #endregion

        #region Car Type

        /// <summary>
        /// Storing the type changes which spec lists later values go to, and ApplyType swaps the
        /// visible pivots right away.
        /// </summary>
        public void SetCarType(VechicleType type)
        {
            Debug.Log("WndStartScreenCarSelect : SetCarType : type = " + type.ToString());
            CarType = type;
            ApplyType();
        }

        public void SetCarTypeCars()
        {
            Debug.Log("WndStartScreenCarSelect : SetCarTypeCars");
            SetCarType(VechicleType.Cars);
        }

        public void SetCarTypeTrucks()
        {
            Debug.Log("WndStartScreenCarSelect : SetCarTypeTrucks");
            SetCarType(VechicleType.Trucks);
        }

        /// <summary>
        /// Types other than Cars and Trucks match neither branch, so the pivots stay as they were.
        /// </summary>
        private void ApplyType()
        {
            Debug.Log("WndStartScreenCarSelect : ApplyType");

            if (CarType == VechicleType.Cars)
            {
                PivotTypecar_2d_Car.SetActive(true);
                PivotTypecar_3d_Car.SetActive(true);

                PivotTypecar_2d_Truck.SetActive(false);
                PivotTypecar_3d_Truck.SetActive(false);
            }

            

            if (CarType == VechicleType.Trucks)
            {
                PivotTypecar_2d_Car.SetActive(false);
                PivotTypecar_3d_Car.SetActive(false);

                PivotTypecar_2d_Truck.SetActive(true);
                PivotTypecar_3d_Truck.SetActive(true);
            }

        }
        #endregion

        /// <summary>
        /// Escape needs a press and then a release, which may land in different frames; the flags
        /// stay latched in between. A "Jump" or "Cancel" button release sets both flags in one
        /// frame and triggers back at once.
        /// </summary>
        void UpdateBackButton()
        {
            if (Input.GetKeyDown(KeyCode.Escape) ||
                Input.GetButtonUp("Jump") ||
                Input.GetButtonUp("Cancel"))
            {
                isBackDown = true;
            }
            if (Input.GetKeyUp(KeyCode.Escape) ||
                Input.GetButtonUp("Jump") ||
                Input.GetButtonUp("Cancel"))
            {
                isBackUp = true;
            }

            if (isBackDown && isBackUp == true)
            {
                OnClickback();
                isBackDown = false;
                isBackUp = false;
            }

        }

        #region Unity Cycles
        /// <summary>
        /// The car name texts are dereferenced without a check, so both must be assigned. Their
        /// current local positions become the resting targets for the name slide.
        /// </summary>
        private void Awake()
        {
            Instance = this;
            // Names and ranges are pushed here, before any values arrive from Start or OnEnable.
            SpecsSetUiNames();
            SpecsSetMaxMinValues();

            _carNamePosNeed_2d = m_TextCarName_2d.transform.localPosition;
            _carNamePosNeed_3d = m_TextCarName_3d.transform.localPosition;
        }

        /// <summary>
        /// Shows the current car's specs, then asks the manager to refresh the specs of all cars.
        /// </summary>
        private  void Start()
        {
            RefreshSpecs();
            
            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.RefreshAllCarsSpecs();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : PaintShopCarManager.Instance == null");
            }
        }

        private void Update()
        {
            UpdateBackButton();
            UpdateCarNameShowPos();
        }

        /// <summary>
        /// Unity runs OnEnable after Awake and before Start, and again each time the window is
        /// re-shown, so specs and balances are re-read every time this screen returns.
        /// </summary>
        private void OnEnable()
        {

            RefreshSpecs();
            RefreshSavedCreditsAndPoints();
        }

        #endregion

        private void Tests()
        {
            Debug.LogError("!!! WndStartScreenCarSelect : Tests !!!");
        }

        /// <summary>
        /// Adds 100 race points to the saved total, redraws the balances, and asks the manager to
        /// re-evaluate the current car's lock against the new total. The positive check skips the
        /// save when the amount is zero or less.
        /// </summary>
        public void OnClick_AddFakeRcPoints()
        {
            Debug.Log("WndStartScreenCarSelect : OnClick_AddFakeRcPoints");

            float rcPointsToAdd = 100f;

            if (rcPointsToAdd > 0)
            {
                float savedPoints = PrefsManager.getInstance().getRCTotalRacePoints();
                savedPoints += rcPointsToAdd;
                PrefsManager.getInstance().setRCTotalRacePoints(savedPoints);
            }

            RefreshSavedCreditsAndPoints();

            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.RefreshCarLock();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClick_AddFakeRcPoints : PaintShopCarManager.Instance == null");
            }
        }

        /// <summary>
        /// Adds 1000 coins to the saved total, then redraws the balances and re-evaluates the lock
        /// the same way as the race-points handler.
        /// </summary>
        public void OnClick_AddFakeCredits()
        {
            Debug.Log("WndStartScreenCarSelect : OnClick_AddFakeCredits");
            int creditsToAdd = 1000;

            if (creditsToAdd > 0)
            {
                int savedCredits =  PrefsManager.getInstance().getTotalCoinsCollected();
                savedCredits += creditsToAdd;
                PrefsManager.getInstance().setTotalCoinsCollected(savedCredits);
            }
            RefreshSavedCreditsAndPoints();

            if (Garage.PaintShopCarManager.Instance)
            {
                Garage.PaintShopCarManager.Instance.RefreshCarLock();
            }
            else
            {
                Debug.LogError("WndStartScreenCarSelect : OnClick_AddFakeRcPoints : PaintShopCarManager.Instance == null");
            }
        }
    }
}
