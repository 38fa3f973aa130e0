/*
 * Holds the workshop's upgrade catalogue and purchase handlers as a singleton that survives scene
 * loads. Awake keeps the first instance, moves it to the root and marks it DontDestroyOnLoad,
 * while later copies destroy themselves. GetEngineUpgrades and GetWheelUpgrades scan every CarSet
 * whose m_CarName equals the given name and collect its non-null upgrades. SetCurrentCar records
 * the car and its vehicle type name and passes both to the engine and wheel handlers.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    public class WorkShopData : MonoBehaviour
    {
        /// <summary>
        /// Set by the first Awake and null before it; duplicates never replace it.
        /// </summary>
        public static WorkShopData Instance;

        // car - upagade
        public CarSetsAll m_AllCarsSets;

        // preis -is applyed
        public HandlerApplyedEngineUpgrade m_EnginePurchaseHandler;
        public HandlerApplyedWheelUpgrade m_WheelPurchaseHandler;

        [Header("DEBUG auto filled:")]
        public string m_CarName;
        /// <summary>
        /// Filled by SetCurrentCar, which WorkShopCar calls from its OnEnable.
        /// </summary>
        public WorkShopCar m_SelectedCar;

        /// <summary>
        /// Returns null when the catalogue is missing and an empty list when no set matches. Sets
        /// sharing a name are concatenated in list order: two "X" sets with 2 and 1 upgrades give 3
        /// entries. Destroyed or unassigned entries fail Unity's bool check and are skipped.
        /// </summary>
        public List<CarEngineUpgrade> GetEngineUpgrades(string _carName)
        {
            Debug.Log("GetEngineUpgrades : GetEngineUpgrades : car name=" + _carName);
            if (m_AllCarsSets == null)
            {
                Debug.LogError("WorkShopData : GetEngineUpgrades : m_EngineUpgradesAsset == null . Please setup it in prefab " + transform.name + " public field m_EngineUpgradesAsset");
                return null;
            }
            List<CarEngineUpgrade> _allFoCar = new List<CarEngineUpgrade>();
            foreach (CarSet _carSet in m_AllCarsSets.m_CarsSetsList)
            {
                if(_carName == _carSet.m_CarName)
                {
                    foreach (CarEngineUpgrade _upgarde in _carSet.m_EngineUpgrades)
                    {
                        if (_upgarde)
                        {
                            _allFoCar.Add(_upgarde);
                        }
                    }
                }
            }

            return _allFoCar;
        }

        /// <summary>
        /// Follows the same rules as GetEngineUpgrades, but over each set's wheel upgrades.
        /// </summary>
        public List<CarWheelUpgrade> GetWheelUpgrades(string _carName)
        {
            Debug.Log("GetEngineUpgrades : GetWheelUpgrades : car name=" + _carName);
            if (m_AllCarsSets == null)
            {
                Debug.LogError("WorkShopData : GetWheelUpgrades : m_WheelUpgradesAsset == null . Please setup it in prefab " + transform.name + " public field m_EngineUpgradesAsset");
                return null;
            }
            List<CarWheelUpgrade> _allFoCar = new List<CarWheelUpgrade>();
            foreach (CarSet _carSet in m_AllCarsSets.m_CarsSetsList)
            {
                if (_carName == _carSet.m_CarName)
                {
                    foreach (CarWheelUpgrade _upgarde in _carSet.m_WheelUpgrades)
                    {
                        if (_upgarde)
                        {
                            _allFoCar.Add(_upgarde);
                        }
                    }
                }
            }

            return _allFoCar;
        }

        /// <summary>
        /// _workshopCar must be non-null. If the car has no RCVehicle, m_CarName keeps the previous
        /// car's name, and both handlers receive that name.
        /// </summary>
        public void SetCurrentCar(WorkShopCar _workshopCar)
        {
            m_SelectedCar = _workshopCar;
            RCVehicle _vechile = _workshopCar.transform.GetComponent<RCVehicle>();
            if (_vechile)
            {
                m_CarName = _vechile.VechicleType.Name;
            }

            if (m_EnginePurchaseHandler)
            {
                m_EnginePurchaseHandler.SetCurrentCar(_workshopCar, m_CarName);
            }
            else
            {
                Debug.LogError("WorkShopData : SetCurrentCar : m_EnginePurchaseHandler == null");
            }

            if (m_WheelPurchaseHandler)
            {
                m_WheelPurchaseHandler.SetCurrentCar(_workshopCar, m_CarName);
            }
            else
            {
                Debug.LogError("WorkShopData : SetCurrentCar : m_WheelPurchaseHandler == null");
            }
        }

        /// <summary>
        /// The early return keeps a duplicate from overwriting Instance. The parent is cleared
        /// first because DontDestroyOnLoad applies only to root GameObjects.
        /// </summary>
        void Awake()
        {
            if (Instance != null)
            {
                Destroy(gameObject);
                return;
            }
            Instance = this;
            transform.parent = null;
            DontDestroyOnLoad(gameObject);

        }

    }
}
