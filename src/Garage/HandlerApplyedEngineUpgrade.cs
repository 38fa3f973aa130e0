/*
 * Keeps the engine packs of the car currently shown in the workshop, along with their state.
 * SetCurrentCar fetches the car's packs, reads their purchase flags from prefs, computes each
 * pack's stat results from the car's reference values, and reads the applied flags. It then stamps
 * the car name on each pack so that later apply and unapply writes use it. A pack calls back into
 * UnApplyOthers and RefreshApplyedState when it is applied.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    public class HandlerApplyedEngineUpgrade : MonoBehaviour
    {

        [Header("Current set:")]
        public List<CarEngineUpgrade> m_CurrentEngUpgrades;

        [Header("Applyed upgrade:")]
        public CarEngineUpgrade m_ApplyedUpgrade;

        [Header("DEBUG auto filled:")]
        public WorkShopCar m_SelectedCar;
        public string m_CurCarName;

        /// <summary>
        /// The order matters: RecalculateValuesWithPercents needs m_SelectedCar set first, and
        /// SetCarNames comes last. The reads before it pass m_CurCarName directly, while later
        /// apply writes rely on the stamped name.
        /// </summary>
        public void SetCurrentCar(WorkShopCar _workshopCar, string _carName)
        {
            m_SelectedCar = _workshopCar;
            m_CurCarName = _carName;

            m_CurrentEngUpgrades = WorkShopData.Instance.GetEngineUpgrades(m_CurCarName);

            RefreshPurchasedState();
            RecalculateValuesWithPercents(m_CurrentEngUpgrades);

            bool _isApplyed = RefreshApplyedState();

            SetCarNames(m_CurCarName);

        }

        private void RefreshPurchasedState()
        {
            // Null list entries are skipped here and in the other refresh loops.
            foreach (var _item in m_CurrentEngUpgrades)
            {
                if (_item)
                {
                    _item.ReadPurchaseStateFromPrefs(m_CurCarName);
                }
            }
        }

        /// <summary>
        /// Takes the list as a parameter but uses m_SelectedCar as the reference source for every
        /// pack.
        /// </summary>
        private void RecalculateValuesWithPercents(List<CarEngineUpgrade> _engUpgrades)
        {
            foreach (var _upgrade in _engUpgrades)
            {
                if (_upgrade)
                {
                    _upgrade.CalculatePercentsValues(m_SelectedCar);
                }
            }
        }

        /// <summary>
        /// Stops at the first pack that reads as applied, so packs after it keep their earlier
        /// runtime flags. When no pack is applied, m_ApplyedUpgrade keeps its previous value. The
        /// selected car is told to refresh its engine upgrade in either case, and the return value
        /// says whether an applied pack was found.
        /// </summary>
        public bool RefreshApplyedState()
        {
            bool _isApplyed = false;
            foreach (var _item in m_CurrentEngUpgrades)
            {

                if (_item)
                {
                    // A null entry keeps the previous result, which can only be false, since a
                    // true result ends the loop.
                    _isApplyed = _item.ReadApplyedStateFromPrefs(m_CurCarName);
                }

                if (_isApplyed == true)
                {
                    break;
                }
            }

            if (_isApplyed == true)
            {
                m_ApplyedUpgrade = GetApplyedUpgradeForCar();
            }

            if (WorkShopData.Instance && WorkShopData.Instance.m_SelectedCar)
            {
                WorkShopData.Instance.m_SelectedCar.Refresh_EngineUpgradeOnStart();
            }
            else
            {
                Debug.LogError("HandlerApplyedEngineUpgrade : RefreshApplyedState : WorkShopData.Instance OR WorkShopData.Instance.m_SelectedCar == null");
            }
            return _isApplyed;
        }

        private void SetCarNames(string _carName)
        {
            foreach (var _item in m_CurrentEngUpgrades)
            {
                if (_item)
                {
                    _item.m_CarName = _carName;
                }
            }
        }

        public bool IsItemPurchased(CarEngineUpgrade _item)
        {
            bool _isPurchased = _item.m_IsPurchased;
            return _isPurchased;
        }

        public bool IsItemApplyed(CarEngineUpgrade _item)
        {
            bool _isAplyed = _item.m_IsApplyed;
            return _isAplyed;
        }

        public bool PurchaseItem(CarEngineUpgrade _item)
        {
            bool _isPurchased = _item.PurchaseItem(m_CurCarName);
            return _isPurchased;
        }

        /// <summary>
        /// Clears the flag and writes 0 to the apply key of every pack except the excluded one;
        /// does nothing when the workshop has no selected car.
        /// </summary>
        public void UnApplyOthers(CarEngineUpgrade _excludeItem)
        {
            if (WorkShopData.Instance == null || WorkShopData.Instance.m_SelectedCar == null)  // now Must be refreshed from prefs
            {
                return;
            }

            foreach (var _item in m_CurrentEngUpgrades)
            {
                Debug.Log("OneEngineUpgrade : UnApplyOthers: " + _item.m_PackID);
                if (_item == _excludeItem)
                {
                    continue;
                }

                _item.UnApplyCurrent();
            }
        }

        public List<CarEngineUpgrade> GetUpgradesForCar()
        {
            return m_CurrentEngUpgrades;
        }

        /// <summary>
        /// Returns the first pack whose runtime flag is set, or null when none is. It reads the
        /// flags, not prefs, so it reflects the last refresh.
        /// </summary>
        public CarEngineUpgrade GetApplyedUpgradeForCar()
        {
            foreach (var _item in m_CurrentEngUpgrades)
            {

                if (_item.m_IsApplyed == true)
                {
                    return _item;
                }
            }


            return null;
        }

    }
}
