/*
 * Runs the garage showroom. It shows one vehicle category at a time by activating that category's
 * pivot object, whose children are the display vehicles, and it tracks the shown vehicle by its
 * sibling index. ShowFirstCar opens a category: it switches the pivot, disables gameplay
 * components on each vehicle there, builds PaintShopStructure from saved or default colors, and
 * shows the vehicle whose index was stored in PrefsManager. Stepping, painting and unlocking write
 * the choice and colors back to PrefsManager and GlobalMultiplayerValues, and push specs and lock
 * state to the StartScreen.WndStartScreenCarSelect singleton. CurrentCarIndex,
 * ZoneTypePivot_CURRENT and PaintShopStructure are shared state that has to stay aligned for these
 * steps to work.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    /// <summary>
    /// Scene singleton reached through Instance. Nothing here switches categories on its own;
    /// callers start with ShowFirstCar and then use the step, name and color methods.
    /// </summary>
    public class PaintShopCarManager : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake, so it stays null until this component has awoken. A later instance
        /// overwrites an earlier one.
        /// </summary>
        public static PaintShopCarManager Instance;

        //структура данных покрасочной

        //----------------
        //set specs
        [Header("Debug locked car:")]
        public bool m_IsCarLocked;

        //----------------
        //set specs
        [Header("Debug current car color")]
        public Color CurentCarColor;
        /// <summary>
        /// FillStructure rebuilds this with one entry per child of ZoneTypePivot_CURRENT, in
        /// sibling order. Because of that, PaintShopStructure[CurrentCarIndex] describes the
        /// vehicle that is currently shown.
        /// </summary>
        public List<PaintshopStruct> PaintShopStructure;

        //----------------
        //set specs
        [Header("Debug current car:")]
        RCVehicle curVech;

        //----------------
        //set specs
        [Header("Debug current car type specs:")]
        public RCVechicleType CurrentCarSpecs;

        //debug current car
        [Header("Debug current car")]
        public Transform CurrentCarTransform; //for external bots

        //debug current Index
        public int CurrentCarIndex;


        //ссылка на родителей типов авто

        //debug current Type
        [Header("Debug Current Type")]
        public VechicleType CurrentCarType;
        public GameObject ZoneTypePivot_CARS;
        public GameObject ZoneTypePivot_TRUCKS;
        public GameObject ZoneTypePivot_ROVERS;
        public GameObject ZoneTypePivot_ELECTRIC;
        public GameObject ZoneTypePivot_HOVERCRAFTS;
        public GameObject ZoneTypePivot_SPACECRAFT;

        /// <summary>
        /// Holds the pivot of the active category. Only the ShowOnly methods assign it, and every
        /// other method that walks or indexes vehicles reads it.
        /// </summary>
        Transform ZoneTypePivot_CURRENT;

        /// <summary>
        /// RefreshCarLock assigns this from RaceCityVehicleManager.getinstance(). UnlockCar and
        /// UnlockCarWithoutMoney use it without fetching it again, so it must already be set from
        /// the inspector or by an earlier RefreshCarLock.
        /// </summary>
        public RaceCityVehicleManager m_RaceCityVehicleManager;  //local cache

        /// <summary>
        /// RefreshAllCarsSpecs fills this. Before the first such call it is null, and GetAllSpecs
        /// returns null.
        /// </summary>
        List<RCVechicleType> _allSpecs;
        /// <summary>
        /// Wait in seconds used by SetColordelayed before it applies a color.
        /// </summary>
        public float SetColordelayedTime = 0.5f;

        /// <summary>
        /// Works out whether the shown vehicle is owned and whether the player could afford it,
        /// then hands both answers to the car-select window.
        /// </summary>
        public void RefreshCarLock()
        {
            Debug.Log(">>>>>>>>>>>>>>>>RefreshCarLock :");

            if (CurrentCarTransform == null)
            {
                Debug.LogError("PaintShopCarManager : RefreshCarLock : CurrentCarTransform == null");
                return;
            }

            // curVech is cached and fetched again whenever it is not the shown car's
            // (ShowCarSettingsName and ShowCarPrefabName change the car without RefreshCurrentCarSpecs).
            if (curVech == null || curVech.transform != CurrentCarTransform)
            {
                curVech = CurrentCarTransform.GetComponent<RCVehicle>();
            }
            if (curVech == null)
            {
                Debug.LogError("PaintShopCarManager : RefreshCarLock : RCVehicle components == null");
                return;
            }

            // Both prices are read from the vehicle's type data and compared against the totals
            // that PrefsManager has saved.
            int _unlockCredits = curVech.VechicleType.UnlockCredits;

            int _unlockRacePoints = curVech.VechicleType.UnlockRacePoints;

            PrefsManager instance = PrefsManager.getInstance();

            int _totalCredits = instance.getTotalCoinsCollected();
            float _totalRCPoints = instance.getRCTotalRacePoints();

            m_RaceCityVehicleManager = RaceCityVehicleManager.getinstance();
            // Ownership comes only from RaceCityVehicleManager. m_IsCarLocked mirrors it for
            // inspection.
            bool _unlocked = m_RaceCityVehicleManager.isvehicleUnlocked(curVech.VechicleType.CarID);
            m_IsCarLocked = !_unlocked;

            Debug.Log("PaintShopCarManager : RefreshCarLock  current car need: " +
                "_unlockCredits = " + _unlockCredits +
                " _unlockRacePoints = " + _unlockRacePoints);

            Debug.Log("PaintShopCarManager : RefreshCarLock : player saved: " +
                "totalCredits = " + _totalCredits +
                " totalRCPoints = " + _totalRCPoints);

            Debug.Log("PaintShopCarManager : RefreshCarLock : unlocked =" + _unlocked);

            // Affordability is checked even for vehicles that are already unlocked. For example,
            // 600 credits and 15 race points against a price of 500 and 20 gives false, because 15
            // < 20. The int price is widened to float for the race-point comparison.
            bool _isCanBuy = false;
            if (_totalCredits >= _unlockCredits &&
                _totalRCPoints >= _unlockRacePoints)
            {
                _isCanBuy = true;
            }
            else
            {
                _isCanBuy = false;
            }

            //отправка из синглтона напрямую без ивентов
            Debug.Log("<<<<<<<<<<<<<<<<RefreshCarLock END");

            // The window receives locked = !_unlocked together with both prices and the
            // affordability flag. If the window is absent, only an error is logged.
            if (StartScreen.WndStartScreenCarSelect.Instance)
            {
                StartScreen.WndStartScreenCarSelect.Instance.SetLocked(!_unlocked, _unlockCredits, _unlockRacePoints, _isCanBuy);
            }
            else
            {
                Debug.LogError("PaintShopCarManager : RefreshCarLock : WndStartScreenCarSelect.Instance == null");
            }
        }

        /// <summary>
        /// Buys the vehicle held in curVech. That field is set by RefreshCurrentCarSpecs or
        /// RefreshCarLock, so one of them must have run for the shown vehicle first.
        /// </summary>
        public void UnlockCar()
        {
            if (curVech == null)
            {              
                Debug.LogError("PaintShopCarManager : RefreshCarLock : RCVehicle components == null");
                return;
            }

            PrefsManager instance = PrefsManager.getInstance();

            int _unlockCredits = curVech.VechicleType.UnlockCredits;
            int _unlockRacePoints = curVech.VechicleType.UnlockRacePoints;

            int _totalCredits = instance.getTotalCoinsCollected();
            float _totalRCPoints = instance.getRCTotalRacePoints();

            // This repeats the affordability test from RefreshCarLock against fresh totals, so
            // stale window state cannot approve a purchase.
            bool _isCanBuy = false;
            if (_totalCredits >= _unlockCredits &&
                _totalRCPoints >= _unlockRacePoints)
            {
                _isCanBuy = true;
            }
            else
            {
                _isCanBuy = false;
            }

            if (!_isCanBuy)
            {
                Debug.LogError("PaintShopCarManager : UnlockCar : TRYED UNLOCK CAR BUT NOT HAVE MONEY");
                return;
            }

            // Only credits are deducted. For example, 1200 credits and a price of 1000 leaves 200.
            // Race points are compared but not spent.
            instance.setTotalCoinsCollected(_totalCredits - _unlockCredits);
            m_RaceCityVehicleManager.updateVehicleUnlockState(curVech.VechicleType.CarID, false);
            // Rereads the lock state so the window shows the change straight away.
            RefreshCarLock();
        }

        /// <summary>
        /// Unlocks the vehicle in curVech with no price check and no deduction. Like UnlockCar, it
        /// relies on curVech and m_RaceCityVehicleManager already being set.
        /// </summary>
        public void UnlockCarWithoutMoney()
        {
            m_RaceCityVehicleManager.updateVehicleUnlockState(curVech.VechicleType.CarID, false);
            RefreshCarLock();
        }

        //пополняет покрасочную, заполняет структуру покрасочной
        //все нужные данные включая текущие сохраненые цвета
        public void FillStructure()
        {
            Debug.Log("PaintShopCarManager : FillStructure");

            // Cleared before the pivot check, so when no category is active the list is left empty
            // instead of holding stale entries.
            PaintShopStructure.Clear();

            if (ZoneTypePivot_CURRENT == null)
            {
                Debug.LogError("PaintShopCarManager : FillStructure : ZoneTypePivot_CURRENT == null");
                return;
            }

            //filling
            foreach (Transform obj in ZoneTypePivot_CURRENT.transform)
            {
                RCVehicle _RCVehicle = obj.GetComponent<RCVehicle>();

                PrefsManager prefsManager = PrefsManager.getInstance();
                PaintShopOneCar _PaintShopOneCar = obj.GetComponent<PaintShopOneCar>();

                // The saved color is keyed by the vehicle type's Name. When nothing is saved, the
                // color currently on the model is used as the default.
                bool _isColorSaved = prefsManager.IsSomeColorSaved(_RCVehicle.VechicleType.Name);

                // The struct is declared without new, so all three fields are assigned below
                // before it is added; the compiler's definite-assignment check requires this.
                PaintshopStruct _paintshopStruct;
                if (!_isColorSaved)
                {
                    Color _color = _PaintShopOneCar.GetColorRaw();
                    _paintshopStruct.CurrentSavedColor = _color;
                }
                else
                {
                    Color _veryfy1 = prefsManager.GetColor(_RCVehicle.VechicleType.Name);
                    _paintshopStruct.CurrentSavedColor = _veryfy1;
                }

                _paintshopStruct.CurrentCarSpecs = _RCVehicle;
                _paintshopStruct.OnePaintShopComponent = _PaintShopOneCar;

                PaintShopStructure.Add(_paintshopStruct);
            }
        }

        //возвращает текущие параметры машины
        public RCVechicleType GetCurrentCarSpecs()
        {
            return CurrentCarSpecs;
        }

        //возвращает параметры машины с апгрейдом двигла, с учетом новых характеристик
        public RCVechicleTypeUpgraded GetUpgradedCarSpecs(CarEngineUpgrade _selectedEngineUpgrade)
        {
            // This instance is replaced by the result computed on CurrentCarSpecs. The method
            // therefore needs CurrentCarSpecs to have been set by RefreshCurrentCarSpecs.
            RCVechicleTypeUpgraded _RCVechicleUpgraded = new RCVechicleTypeUpgraded();

            _RCVechicleUpgraded = CurrentCarSpecs.GetUpgradedCarSpecs(_selectedEngineUpgrade);

            return _RCVechicleUpgraded;
        }

        // if current car new - set specs to text  !!!!!!!!!!!!!!!!!!!!!!!
        void RefreshCurrentCarSpecs()
        {
            Debug.Log("PaintShopCarManager : RefreshCurrentCarSpecs");

            if (CurrentCarTransform == null)
            {
                Debug.LogError("PaintShopCarManager : RefreshCurrentCarSpecs : CurrentCarTransform == null");
                return;
            }

            curVech = CurrentCarTransform.GetComponent<RCVehicle>();
            if (!curVech)
            {
                Debug.LogError("PaintShopCarManager : RefreshCurrentCarSpecs : curVech == null");
                return;
            }

            // If the type data is missing, the error is logged but the window is still told to
            // refresh.
            CurrentCarSpecs = curVech.VechicleType;

            if (!CurrentCarSpecs)
            {
                Debug.LogError("PaintShopCarManager : RefreshCurrentCarSpecs : CurrentCarSpecs == null");
            }

            //new stuff

            if (StartScreen.WndStartScreenCarSelect.Instance)
            {
                StartScreen.WndStartScreenCarSelect.Instance.RefreshSpecs();
            }
            else
            {
                Debug.LogError("PaintShopCarManager : RefreshCurrentCarSpecs : WndStartScreenCarSelect.Instance == null");
            }
        }



        //перепосчитывает максимальные и минимальные значения параметров тачек
        public void RefreshAllCarsSpecs()
        {
            _allSpecs = new List<RCVechicleType>();
            RefreshAllSpecsInPivot(ZoneTypePivot_CARS.transform);
            RefreshAllSpecsInPivot(ZoneTypePivot_ELECTRIC.transform);

            Debug.Log("PaintShopCarManager : RefreshAllCarsSpecs : count cars = " + _allSpecs.Count);

            if (StartScreen.WndStartScreenCarSelect.Instance)
            {
                StartScreen.WndStartScreenCarSelect.Instance.RecalculateMaxMinValues(_allSpecs);
            }
            else
            {
                Debug.LogError("PaintShopCarManager : RefreshAllCarsSpecs : WndStartScreenCarSelect.Instance == null");
            }


        }

        /// <summary>
        /// Adds the type data of each direct child that has RCVehicle, whether the child is active
        /// or not. Children without the component are skipped.
        /// </summary>
        void RefreshAllSpecsInPivot(Transform _pivot)
        {
            foreach (Transform obj in _pivot.transform)
            {
                RCVehicle _RCVehicle = obj.GetComponent<RCVehicle>();

                if (_RCVehicle != null)
                {
                    RCVechicleType _RCVechicleType = _RCVehicle.VechicleType;
                    _allSpecs.Add(_RCVechicleType);
                }
            }
        }


        public List<RCVechicleType> GetAllSpecs()
        {
            return _allSpecs;
        }

        //покрасить тачку в индекс этим цветом и сохранить цвет в структуре паинт шопа и в префс
        public void CarApplyColor(int curIndex, Color color)
        {
            PaintShopStructure[curIndex].OnePaintShopComponent.SetColorRaw(color);

            // List<T> indexing returns a copy of a struct, so the entry is copied, changed and
            // written back whole. Assigning the field directly on the indexer would not compile.
            PaintshopStruct _newStructure = PaintShopStructure[curIndex];
            _newStructure.CurrentSavedColor = color;
            PaintShopStructure[curIndex] = _newStructure;

            PrefsManager PM = PrefsManager.getInstance();
            string _carName = PaintShopStructure[curIndex].CurrentCarSpecs.VechicleType.Name;
            PM.SetColor(_carName, color);

            SaveCurColorToGlobalMultiPlayer(color); //для инктерфейса мультиплера
        }

        /// <summary>
        /// Has to be started with StartCoroutine. CurrentCarIndex is read only after the wait, so
        /// if the player steps to another car during the delay, that new car gets the color.
        /// </summary>
        public IEnumerator SetColordelayed(Color color)
        {
            yield return new WaitForSeconds(SetColordelayedTime);

            CarApplyColor(CurrentCarIndex, color);
        }

        /// <summary>
        /// Keeps the inspector copy and GlobalMultiplayerValues.SelectedBodyColor equal.
        /// </summary>
        void SaveCurColorToGlobalMultiPlayer(Color c)
        {
            CurentCarColor = c;
            GlobalMultiplayerValues.SelectedBodyColor = CurentCarColor; //перед стартом мултиплера покраситься в свой цвет
        }

        //---------------colors settings finish

        //show and set info specs 
        public void ShowFirstCar(VechicleType type)
        {
            Debug.Log("PaintShopCarZone : ShowFirstCar type=" + type);

            //0
            SetCarType(type);

            KillUnusedCompAllCars();

            //пополнение структуры покрасочной
            FillStructure();

            //1
            if (!ZoneTypePivot_CURRENT)
            {
                Debug.LogError("PaintShopCarZone : ShowFirstCar : ZoneTypePivot_CURRENT == null. Not seted type, or zone pivot");
                return;
            }

            //2
            HideCurrentCar();

            //3
            int _savedTransformIndex = GetSavedIndexCarFromPrefs(type);  //3a getting index
            Transform _firstCar = ZoneTypePivot_CURRENT.GetChild(_savedTransformIndex); //3b

            if (_firstCar)
            {
                _firstCar.gameObject.SetActive(true);
                CurrentCarTransform = _firstCar; //for external bots
                CurrentCarIndex = _savedTransformIndex;
            }
            else
            {
                Debug.LogError("PaintShopCarZone : ShowFirstCar : ZoneTypePivot_CURRENT.GetChild(0) = NULL");
            }

            //4
            RefreshCurrentCarSpecs();

            // Must follow RefreshCurrentCarSpecs, because it publishes CurrentCarSpecs to
            // GlobalMultiplayerValues.
            SaveCurrrentCarForGamePlay();

            //get saved color from indx
            Color c = PaintShopStructure[CurrentCarIndex].CurrentSavedColor;
            PaintShopStructure[CurrentCarIndex].OnePaintShopComponent.SetColorRaw(c);
            SaveCurColorToGlobalMultiPlayer(c);
        }

        /// <summary>
        /// show car by index +1 and hide current
        /// </summary>
        public void ShowCarNext()
        {
            Debug.Log("PaintShopCarManager : ShowCarNext");

            if (!ZoneTypePivot_CURRENT)
            {
                Debug.LogError("PaintShopCarManager : ShowCarNext : ZoneTypePivot_CURRENT == null. Not seted type, or zone pivot");
                return;
            }

            int count = ZoneTypePivot_CURRENT.childCount;

            // Allows the step only while a next child exists. For example, with count 5, index 3
            // moves to 4, and index 4 is refused and logged. There is no wrap-around.
            if (CurrentCarIndex + 1 <= count - 1)
            {
                CurrentCarIndex = CurrentCarIndex + 1;

                Transform car = ZoneTypePivot_CURRENT.GetChild(CurrentCarIndex);
                if (car)
                {
                    HideCurrentCar();
                    car.gameObject.SetActive(true);
                    CurrentCarTransform = car; //for external bots
                }

                // Specs are refreshed before RefreshCarLock and SaveCurrrentCarForGamePlay,
                // because those read the vehicle and CurrentCarSpecs that this call sets.
                RefreshCurrentCarSpecs();

                RefreshCarLock();

                SaveCurrrentCarForGamePlay();
                // The index is stored under the type read from the vehicle's specs, which is what
                // GetSavedIndexCarFromPrefs later uses to look it up.
                SaveIndexCarToPrefs(CurrentCarSpecs.Type, CurrentCarIndex);

                // Here the color is applied from a coroutine after the frame ends, not at once as
                // in ShowCarPrev.
                StartCoroutine(SetColorBodyThrowframe());
            }
            else
            {
                Debug.LogError("PaintShopCarZone : ShowCarNext : MAX RANGE. Count cars = " +
                    count + " need index = " + (CurrentCarIndex + 1));
            }
        }

        /// <summary>
        /// Waits for WaitForEndOfFrame, then applies and publishes the saved color of whichever
        /// index is current at that moment.
        /// </summary>
        IEnumerator SetColorBodyThrowframe()
        {
            yield return new WaitForEndOfFrame();
            Color ColorRaw = PaintShopStructure[CurrentCarIndex].CurrentSavedColor;
            PaintShopStructure[CurrentCarIndex].OnePaintShopComponent.SetColorRaw(ColorRaw);
            SaveCurColorToGlobalMultiPlayer(ColorRaw);
        }

        /// <summary>
        /// show car by index -1 and hide current
        /// </summary>
        public void ShowCarPrev()
        {
            Debug.Log("PaintShopCarZone : ShowCarPrev");

            if (!ZoneTypePivot_CURRENT)
            {
                Debug.LogError("PaintShopCarZone : ShowCarPrev : ZoneTypePivot_CURRENT == null. Not seted type, or zone pivot");
                return;
            }

            int count = ZoneTypePivot_CURRENT.childCount;

            // Refuses to step below index 0. For example, index 0 would need -1, so the step is
            // only logged.
            if (CurrentCarIndex - 1 >= 0)
            {
                CurrentCarIndex = CurrentCarIndex - 1;

                Transform car = ZoneTypePivot_CURRENT.GetChild(CurrentCarIndex);
                if (car)
                {
                    HideCurrentCar();
                    car.gameObject.SetActive(true);
                    CurrentCarTransform = car; //for external bots
                }

                RefreshCurrentCarSpecs();

                RefreshCarLock();

                SaveCurrrentCarForGamePlay();
                SaveIndexCarToPrefs(CurrentCarSpecs.Type, CurrentCarIndex);

                //get saved color from indx
                Color c = PaintShopStructure[CurrentCarIndex].CurrentSavedColor;
                PaintShopStructure[CurrentCarIndex].OnePaintShopComponent.SetColorRaw(c);
                SaveCurColorToGlobalMultiPlayer(c);
            }
            else
            {
                Debug.LogError("PaintShopCarZone : ShowCarPrev : MIN RANGE. Count cars = " +
                    count + " need index = " + (CurrentCarIndex - 1));
            }
        }

        //тут сохраняем выбранный транспорт, чтобы он спавнился в игре в гараже автоматом
        void SaveCurrrentCarForGamePlay()
        {
            // Stores the index within the current category's pivot as the selected vehicle and
            // publishes the type data for multiplayer.
            PrefsManager.getInstance().setSelectedVehicle(CurrentCarIndex);
            GlobalMultiplayerValues.SelectedVehilce = CurrentCarSpecs;
        }

        /// <summary>
        /// Deactivates only the vehicle in CurrentCarTransform and leaves that field pointing at
        /// it, so the next show path overwrites it.
        /// </summary>
        void HideCurrentCar()
        {
            Debug.Log("PaintShopCarZone : HideCurrentCar");

            if (CurrentCarTransform)
            {
                CurrentCarTransform.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Finds the vehicle by the Name on its RCVechicle component. It activates each match and
        /// deactivates every other child that has the component; children without it are left as
        /// they are.
        /// </summary>
        public void ShowCarSettingsName(string s)
        {
            Debug.Log("PaintShopCarZone : ShowCarSettingsName");

            if (!ZoneTypePivot_CURRENT)
            {
                Debug.LogError("PaintShopCarZone : ShowCarSettingsName : ZoneTypePivot_CURRENT == null. Not seted type, or zone pivot");
                return;
            }

            bool isFinded = false;
            foreach (Transform obj in ZoneTypePivot_CURRENT)
            {
                RCVechicle _RCVehicle = obj.GetComponent<RCVechicle>();

                if (_RCVehicle)
                {
                    if (_RCVehicle.Name == s)
                    {
                        obj.gameObject.SetActive(true);
                        CurrentCarTransform = obj; //for external bots
                        // When several children match, each one is activated, and the last match
                        // decides CurrentCarTransform and CurrentCarIndex.
                        CurrentCarIndex = obj.GetSiblingIndex();
                        isFinded = true;
                    }
                    else
                    {
                        obj.gameObject.SetActive(false);
                    }
                }
            }

            if (!isFinded)
            {
                Debug.LogError("PaintShopCarZone : ShowCarSettingsName : isFinded == false " +
                    " in parent = " + ZoneTypePivot_CURRENT.name + " . When try found transform name = " + s);
            }
        }

        /// <summary>
        /// Same as ShowCarSettingsName, except that it matches on the GameObject name, so every
        /// child without a match is hidden.
        /// </summary>
        public void ShowCarPrefabName(string s)
        {
            Debug.Log("PaintShopCarZone : ShowCarPrefabName");

            if (!ZoneTypePivot_CURRENT)
            {
                Debug.LogError("PaintShopCarZone : ShowCarSettingsName : ZoneTypePivot_CURRENT == null. Not seted type, or zone pivot");
                return;
            }

            bool isFinded = false;
            foreach (Transform obj in ZoneTypePivot_CURRENT)
            {
                if (obj.name == s)
                {
                    obj.gameObject.SetActive(true);
                    CurrentCarTransform = obj; //for external bots
                    CurrentCarIndex = obj.GetSiblingIndex();
                    isFinded = true;
                }
                else
                {
                    obj.gameObject.SetActive(false);
                }
            }

            if (!isFinded)
            {
                Debug.LogError("PaintShopCarZone : ShowCarPrefabName : isFinded == false " +
                    " in parent = " + ZoneTypePivot_CURRENT.name + " . When try found transform name = " + s);
            }
        }

        /// <summary>
        /// Sets CurrentCarType and delegates to a ShowOnly method. For an enum value with no case,
        /// nothing else changes.
        /// </summary>
        public void SetCarType(VechicleType type)
        {
            Debug.Log("PaintShopCarZone : SetCarType : type = " + type);

            CurrentCarType = type;

            switch (type)
            {
                case VechicleType.Cars:
                    ShowOnlyCars();
                    break;
                case VechicleType.Trucks:
                    ShowOnlyTracks();
                    break;
                case VechicleType.Rovers:
                    ShowOnlyRovers();
                    break;
                case VechicleType.ElectricVehicles:
                    ShowOnlyElectricVehicles();
                    break;
                case VechicleType.Hovercrafts:
                    ShowOnlyHovercrafts();
                    break;
                case VechicleType.Spacecraft:
                    ShowOnlySpacecraft();
                    break;
            }
        }

        /// <summary>
        /// Each ShowOnly method hides all pivots first. If its own pivot field is unassigned, every
        /// category ends up hidden and ZoneTypePivot_CURRENT keeps its previous value.
        /// </summary>
        void ShowOnlyCars()
        {
            Debug.Log("PaintShopCarZone : ShowOnlyCars");

            HideAllTypesCars();

            if (ZoneTypePivot_CARS)
            {
                ZoneTypePivot_CARS.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_CARS.transform;
            }
        }

        void ShowOnlyTracks()
        {
            Debug.Log("PaintShopCarZone : ShowOnlyTracks");

            HideAllTypesCars();

            if (ZoneTypePivot_TRUCKS)
            {
                ZoneTypePivot_TRUCKS.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_TRUCKS.transform;
            }
        }

        void ShowOnlyRovers()
        {
            Debug.Log("PaintShopCarZone : ShowOnlyRovers");

            HideAllTypesCars();

            if (ZoneTypePivot_ROVERS)
            {
                ZoneTypePivot_ROVERS.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_ROVERS.transform;
            }
        }

        void ShowOnlyElectricVehicles()
        {
            Debug.Log("PaintShopCarZone : ShowOnlyElectricVehicles");

            HideAllTypesCars();

            if (ZoneTypePivot_ELECTRIC)
            {
                ZoneTypePivot_ELECTRIC.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_ELECTRIC.transform;
            }
            else
            {
                Debug.LogError("ShowOnlyElectricVehicles : ZoneTypePivot_ELECTRIC == null");
            }
        }

        void ShowOnlyHovercrafts()
        {
            Debug.Log("PaintShopCarZone : ShowOnlyHovercrafts");

            HideAllTypesCars();

            if (ZoneTypePivot_HOVERCRAFTS)
            {
                ZoneTypePivot_HOVERCRAFTS.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_HOVERCRAFTS.transform;
            }
            else
            {
                Debug.LogError("ShowOnlyElectricVehicles : ZoneTypePivot_HOVERCRAFTS == null");
            }

        }

        void ShowOnlySpacecraft()
        {
            Debug.Log("PaintShopCarZone : ShowOnlySpacecraft");

            HideAllTypesCars();

            if (ZoneTypePivot_SPACECRAFT)
            {
                ZoneTypePivot_SPACECRAFT.SetActive(true);
                ZoneTypePivot_CURRENT = ZoneTypePivot_SPACECRAFT.transform;
            }
            else
            {
                Debug.LogError("ShowOnlyElectricVehicles : ZoneTypePivot_SPACECRAFT == null");
            }

        }

        /// <summary>
        /// Deactivates every assigned category pivot and skips any that are null.
        /// </summary>
        void HideAllTypesCars()
        {
            Debug.Log("PaintShopCarZone : HideAllTypesCars");

            if (ZoneTypePivot_CARS)
            {
                ZoneTypePivot_CARS.SetActive(false);
            }

            if (ZoneTypePivot_TRUCKS)
            {
                ZoneTypePivot_TRUCKS.SetActive(false);
            }

            if (ZoneTypePivot_ROVERS)
            {
                ZoneTypePivot_ROVERS.SetActive(false);
            }

            if (ZoneTypePivot_ELECTRIC)
            {
                ZoneTypePivot_ELECTRIC.SetActive(false);
            }

            if (ZoneTypePivot_HOVERCRAFTS)
            {
                ZoneTypePivot_HOVERCRAFTS.SetActive(false);
            }

            if (ZoneTypePivot_SPACECRAFT)
            {
                ZoneTypePivot_SPACECRAFT.SetActive(false);
            }

        }

        //загруженные префабчики тачек со всеми тяжелыми дефолтными скриптами,
        //надо выключить лишнее
        void KillUnusedCompAllCars()
        {
            if (ZoneTypePivot_CURRENT == null)
            {
                Debug.LogError("PaintShopCarManager : KillUnusedCompAllCars : ZoneTypePivot_CURRENT == null");
                return;
            }

            foreach (Transform i in ZoneTypePivot_CURRENT.transform)
            {
                if (i == null)
                {
                    Debug.LogError("!!!");
                }
                else
                {
                    KillUnusedComponents(i);
                }
            }
        }

        /// <summary>
        /// Switches off driving, camera, checkpoint, replay, map, scoring, boost and reset
        /// behaviours on the vehicle root. Tail lights are put into demo mode instead of being
        /// disabled.
        /// </summary>
        void KillUnusedComponents(Transform car)
        {
            Debug.Log("PaintShopCarManager : KillUnusedComponents [from car ptebab] name = " +
                car.name);
            RCC_CarControllerV3 CC = car.GetComponent<RCC_CarControllerV3>();
            if (CC)
            {
                CC.enabled = false;
            }

            RCC_CameraConfig RCC_CamConf = car.GetComponent<RCC_CameraConfig>();
            if (RCC_CamConf)
            {
                RCC_CamConf.enabled = false;
            }

            RCCheckPointCounter checkPointCounter = car.GetComponent<RCCheckPointCounter>();
            if (checkPointCounter)
            {
                checkPointCounter.enabled = false;
            }

            RCVehicleManager RCVM = car.GetComponent<RCVehicleManager>();
            if (RCVM)
            {
                RCVM.enabled = false;
            }


            RCReplayHandler REPLAY = car.GetComponent<RCReplayHandler>();
            if (REPLAY)
            {
                REPLAY.enabled = false;
            }

            RCVehicleMapHandler RC_VMH = car.GetComponent<RCVehicleMapHandler>();
            if (RC_VMH)
            {
                RC_VMH.enabled = false;
            }


            GamePlay.OffroadBrackes OFFB = car.GetComponent<GamePlay.OffroadBrackes>();
            if (OFFB)
            {
                OFFB.enabled = false;
            }

            GamePlay.OnAirCounter OAR = car.GetComponent<GamePlay.OnAirCounter>();
            if (OAR)
            {
                OAR.enabled = false;
            }


            GamePlay.CarOpponentCollisionCounter COCC
                = car.GetComponent<GamePlay.CarOpponentCollisionCounter>();
            if (COCC)
            {
                COCC.enabled = false;
            }

            GamePlay.PerfectDriveCounter PDCC
                = car.GetComponent<GamePlay.PerfectDriveCounter>();
            if (PDCC)
            {
                PDCC.enabled = false;
            }


            GamePlay.NosCtrl NCTRL = car.GetComponent<GamePlay.NosCtrl>();
            if (NCTRL)
            {
                NCTRL.enabled = false;
            }

            TailLightCtrl TLC = car.GetComponent<TailLightCtrl>();
            if (TLC)
            {
                TLC.SetDemoMode();
            }

            CarReseter CRESET = car.GetComponent<CarReseter>();
            if (CRESET)
            {
                CRESET.enabled = false;
            }

            //еще на объектах дочерних
            RCC_WheelCollider[] WheelCols = car.GetComponentsInChildren<RCC_WheelCollider>(); //не true так как при включении
            // Without includeInactive, wheel colliders on inactive children are not found or
            // disabled here.
            foreach (RCC_WheelCollider component in WheelCols)
            {
                if (component)
                {
                    component.enabled = false;
                }
            }

            // GetComponentInChildren returns only the first match, so only one character
            // controller is disabled and its GameObject deactivated.
            RCC_CharacterController RCcharContr = car.GetComponentInChildren<RCC_CharacterController>();
            if (RCcharContr)
            {
                RCcharContr.enabled = false;
                RCcharContr.gameObject.SetActive(false);
            }

            // Cameras and lights are searched with includeInactive set to true, so those on
            // inactive children are disabled too.
            Camera[] cams = car.GetComponentsInChildren<Camera>(true);
            foreach (Camera component in cams)
            {
                if (component)
                {
                    component.enabled = false;
                }
            }

            Light[] lights = car.GetComponentsInChildren<Light>(true);
            foreach (Light component in lights)
            {
                if (component)
                {
                    component.enabled = false;
                }
            }

            // Only the first engine sound found is disabled, and its GameObject is deactivated
            // along with it.
            RealisticEngineSound SOUND = car.GetComponentInChildren<RealisticEngineSound>();
            if (SOUND)
            {
                SOUND.enabled = false;
                SOUND.gameObject.SetActive(false);
            }

        }

        /// <summary>
        /// One saved index per VechicleType, so each category remembers its own last shown vehicle.
        /// </summary>
        void SaveIndexCarToPrefs(VechicleType type, int index)
        {
            PrefsManager PM = PrefsManager.getInstance();
            PM.SetSelectedCar(type, index);
        }

        /// <summary>
        /// Returns whatever PrefsManager stores for the type. ShowFirstCar uses the value directly
        /// as a child index.
        /// </summary>
        int GetSavedIndexCarFromPrefs(VechicleType type)
        {
            PrefsManager PM = PrefsManager.getInstance();
            int result = PM.GetSelectedCar(type);

            return result;
        }

        /// <summary>
        /// Sets the singleton early so that other components can reach it in their own Start
        /// methods.
        /// </summary>
        void Awake()
        {
            Instance = this; //new stuff
        }
    }
}
