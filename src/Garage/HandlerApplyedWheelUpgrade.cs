/*
 * Does for the current car's wheel packs what the engine handler does for engine packs.
 * SetCurrentCar fetches the packs, reads their purchase and applied flags from prefs, and stamps
 * the car name for later writes; there is no stat calculation step. A wheel pack calls back into
 * UnApplyOthers and RefreshApplyedState when it is applied, and the latter also asks the selected
 * car to refresh its wheel upgrade.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Garage
{
    public class HandlerApplyedWheelUpgrade : MonoBehaviour
    {
        [Header("Current set:")]
        public List<CarWheelUpgrade> m_CurrentWheelUpgrades;

        [Header("Applyed upgrade:")]
        public CarWheelUpgrade m_ApplyedUpgrade;

        [Header("DEBUG auto filled:")]
        public WorkShopCar m_SelectedCar;
        public string m_CurCarName;

        /// <summary>
        /// SetCarNames runs last, so the reads before it use m_CurCarName directly while later
        /// apply and unapply writes use the stamped name.
        /// </summary>
        public void SetCurrentCar(WorkShopCar _workshopCar, string _carName)
        {
                m_SelectedCar = _workshopCar;
                m_CurCarName = _carName;

                m_CurrentWheelUpgrades = WorkShopData.Instance.GetWheelUpgrades(m_CurCarName);

                RefreshPurchasedState();

            bool _isApplyed = RefreshApplyedState();

            SetCarNames(m_CurCarName);
        }

        private void RefreshPurchasedState()
        {
            foreach (var _item in m_CurrentWheelUpgrades)
            {
                if(_item)
                {
                    _item.ReadPurchaseStateFromPrefs(m_CurCarName);
                }
            }
        }

        /// <summary>
        /// Stops at the first applied pack, so later packs keep their earlier runtime flags, and
        /// m_ApplyedUpgrade stays unchanged when no pack is applied. The selected car's wheels are
        /// refreshed in both cases.
        /// </summary>
        public bool RefreshApplyedState()
        {
            bool _isApplyed = false;
            foreach (var _item in m_CurrentWheelUpgrades)
            {

                if (_item)
                {
                    _isApplyed = _item.ReadApplyedStateFromPrefs(m_CurCarName);
                }

                if(_isApplyed == true)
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
                WorkShopData.Instance.m_SelectedCar.Refresh_WheelUpgradeOnStart();
            }
            else
            {
                Debug.LogError("HandlerApplyedEngineUpgrade : RefreshApplyedState : WorkShopData.Instance OR WorkShopData.Instance.m_SelectedCar == null");
            }
            return _isApplyed;
        }

        private void SetCarNames(string _carName)
        {
            foreach (var _item in m_CurrentWheelUpgrades)
            {
                if (_item)
                {
                    _item.m_CarName = _carName;
                }
            }
        }

        public bool IsItemPurchased(CarWheelUpgrade _item)
        {
            bool _isPurchased = _item.m_IsPurchased;
            return _isPurchased;
        }

        public bool IsItemApplyed(CarWheelUpgrade _item)
        {
            bool _isAplyed = _item.m_IsApplyed;
            return _isAplyed;
        }

        public bool PurchaseItem(CarWheelUpgrade _item)
        {
            bool _isPurchased = _item.PurchaseItem(m_CurCarName);
            return _isPurchased;
        }

        /// <summary>
        /// Clears the flag and apply key of every pack but the excluded one; nothing happens when
        /// the workshop has no selected car.
        /// </summary>
        public void UnApplyOthers(CarWheelUpgrade _excludeItem)
        {
            if (WorkShopData.Instance == null || WorkShopData.Instance.m_SelectedCar == null)  // now Must be refreshed from prefs
            {
                return;
            }

            foreach (var _item in m_CurrentWheelUpgrades)
            {
                Debug.Log("HandlerApplyedWheelUpgrade : UnApplyOthers: " + _item.m_PackID);
                if (_item == _excludeItem)
                {
                    continue;
                }

                _item.UnApplyCurrent();
            }
        }

        public List<CarWheelUpgrade> GetUpgradesForCar()
        {
            return m_CurrentWheelUpgrades;
        }

        /// <summary>
        /// Returns the first pack whose runtime flag is set, or null when none is.
        /// </summary>
        public CarWheelUpgrade GetApplyedUpgradeForCar()
        {
            foreach (var _item in m_CurrentWheelUpgrades)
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
