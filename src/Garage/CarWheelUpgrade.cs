/*
 * Models one wheel upgrade pack as a ScriptableObject: a wheel prefab and mass, suspension, spring
 * and forward and sideways friction values laid out like wheel collider settings, plus a price and
 * UI text. Purchase and apply work as they do for the engine pack. PlayerPrefs keys are built from
 * the car name and pack ID, and the workshop's wheel handler clears the other packs and re-reads
 * their state. Apply keys use their own prefix, while purchase keys are the car name + pack ID
 * exactly as for engine packs.
 */
using UnityEngine;

namespace Garage
{
    [CreateAssetMenu(fileName = "CARNAME_WheelUpgrade_", menuName = "Assets/Create/Wheel Upgrade for car", order = 3)]

    public class CarWheelUpgrade : ScriptableObject
    {
        /// <summary>
        /// Joined with the car name to form both PlayerPrefs keys; an engine pack with the same ID
        /// on the same car shares the unprefixed purchase key.
        /// </summary>
        public string m_PackID;
        public Texture m_Preview;
        public GameObject m_WheelPrefab;



        [Header("Ui:")]
        public string m_UiName;
        public string m_UiPackNum;

        public int m_Price;

        [Header("Wheel Collider setup:")]
        public float m_Mass;
        public float m_Radius;
        public float m_WheelDampingRate;
        public float m_SuspensionDistance;
        public float m_ForceAppPointDistance;


        [Header("Suspension Spring:")]
        public float m_Spring;
        public float m_Damper;
        public float m_TargetPosition;


        [Header("Forward Friction:")]
        public float m_ExtremiumSlip;
        public float m_ExtremiumValue;
        public float m_AsymptoteSlip;
        public float m_AsymptoteValue;
        public float m_Stiftness;

        [Header("Sideways Friction:")]
        public float m_ExtremiumSlipSide;
        public float m_ExtremiumValueSide;
        public float m_AsymptoteSlipSide;
        public float m_AsymptoteValueSide;
        public float m_StiftnessSide;


        [Header("Will refresh from prefs:")]
        public bool m_IsPurchased;
        public bool m_IsApplyed;

        [Header("Debug:")]
        public string m_CarName = string.Empty;


        /// <summary>
        /// The apply key is this prefix + car name + pack ID; because this prefix differs from the
        /// engine prefix, engine and wheel apply flags never share a key.
        /// </summary>
        private const string _APPLY_PREFIX = "ApplyedWheel_";
        /// <summary>
        /// Same order as the engine pack: set the flag, clear the other packs through the wheel
        /// handler, save, then re-read all wheel packs and refresh the selected car's wheels.
        /// Always returns true.
        /// </summary>
        public bool ApplyItem()
        {
            m_IsApplyed = true;
            WorkShopData.Instance.m_WheelPurchaseHandler.UnApplyOthers(this);
            SaveApplyedToPrefs(true, m_CarName);
            WorkShopData.Instance.m_WheelPurchaseHandler.RefreshApplyedState();
            return true;
        }

        /// <summary>
        /// Clears the flag and writes 0 to this pack's apply key for m_CarName.
        /// </summary>
        public void UnApplyCurrent()
        {
            m_IsApplyed = false;
            SaveApplyedToPrefs(false, m_CarName);
        }

        private void UnApplyOthers()
        {
            if (WorkShopData.Instance == null || WorkShopData.Instance.m_SelectedCar == null)  // now Must be refreshed from prefs
            {
                return;
            }

            WorkShopData.Instance.m_WheelPurchaseHandler.UnApplyOthers(this);
        }

        private void SaveApplyedToPrefs(bool _isApplyed, string _carName)
        {
            string _rezultKeyPref = _APPLY_PREFIX + _carName + m_PackID;
            int _isNeedApply = 0;
            if (_isApplyed == true)
            {
                _isNeedApply = 1;
            }

            Debug.Log("OneEngineUpgrade : SaveApplyedToPrefs : _rezultKeyPref=" + _rezultKeyPref + " _isNeedApply=" + _isNeedApply);
            PlayerPrefs.SetInt(_rezultKeyPref, _isNeedApply);
        }

        /// <summary>
        /// A missing key reads as not applied; any stored nonzero value sets the flag, and
        /// m_IsApplyed is overwritten in both cases.
        /// </summary>
        public bool ReadApplyedStateFromPrefs(string _carName)
        {
            string _rezultKeyPref = _APPLY_PREFIX + _carName + m_PackID;
            int _isNeedApply = 0;
            if (PlayerPrefs.HasKey(_rezultKeyPref) == true)
            {
                _isNeedApply = PlayerPrefs.GetInt(_rezultKeyPref);
            }

            if (_isNeedApply == 0)
            {
                m_IsApplyed = false;
                return false;
            }
            else
            {
                m_IsApplyed = true;
                return true;
            }

        }

        /// <summary>
        /// Spends m_Price from the stored coin total only when the total covers it, records the
        /// purchase and refreshes the wheels window's display; otherwise no coins change and the
        /// flag is cleared.
        /// </summary>
        public bool PurchaseItem(string _carName)
        {
            int _priceOfThis = m_Price;
            int _totalMoney = PrefsManager.getInstance().getTotalCoinsCollected(0);
            if (_totalMoney >= _priceOfThis)
            {
                _totalMoney -= _priceOfThis;
                PrefsManager.getInstance().setTotalCoinsCollected(_totalMoney);
                SavePurchasedToPrefs(_carName);
                m_IsPurchased = true;
                WndStartScreenWheels.Instance.RefreshMudra();
                Debug.Log("OneEngineUpgrade : PurchaseItem : SUCCESS");
                return true;
            }
            else
            {
                m_IsPurchased = false;
                Debug.LogError("Not have money");
                return false;
            }

        }

        /// <summary>
        /// Skips the write when the workshop singleton or its selected car is absent.
        /// </summary>
        private void SavePurchasedToPrefs(string _carName)
        {
            if (WorkShopData.Instance == null || WorkShopData.Instance.m_SelectedCar == null ) // handler already refreshed from prefs
            {
                return;
            }

            string _packName = m_PackID;
            string _rezultKeyPref = _carName + _packName;
            Debug.LogError("SAVE PURCHASED _rezultKeyPref= " + _rezultKeyPref);
            PlayerPrefs.SetInt(_rezultKeyPref, 1);
        }

        /// <summary>
        /// A missing key reads as 0, which means not purchased; m_IsPurchased is always
        /// overwritten.
        /// </summary>
        public bool ReadPurchaseStateFromPrefs(string _carName)
        {
            string _packName = m_PackID;
            string _rezultKeyPref = _carName + _packName;
            Debug.LogError("READ PURCHASED _rezultKeyPref= " + _rezultKeyPref);
            int _isPurchased = 0;
            if (PlayerPrefs.HasKey(_rezultKeyPref) == true)
            {
                _isPurchased = PlayerPrefs.GetInt(_rezultKeyPref);
                Debug.LogError("TRUE = " + _isPurchased);
            }
            else
            {
                Debug.LogError("FALSE = " + _isPurchased);
            }

            if (_isPurchased == 0)
            {
                m_IsPurchased = false;
                return false;
            }
            else
            {
                m_IsPurchased = true;
                return true;
            }


        }

    }
}
