/*
 * Models one engine upgrade pack as a ScriptableObject asset. It holds inspector data (price, UI
 * text, and a max value and percent for each stat) plus runtime purchased and applied flags that
 * are stored in PlayerPrefs per car. PurchaseItem spends coins and writes a purchase key.
 * ApplyItem marks this pack applied, asks the workshop's engine handler to clear the other packs,
 * saves, and then has the handler re-read every pack's applied flag. CalculatePercentsValues
 * copies a car's reference stats and places each result that many percent of the way from the
 * reference value to the max. The read methods take the car name as a parameter, while apply and
 * unapply build keys from m_CarName, which the handler fills in.
 */
using UnityEngine;

namespace Garage
{
    [CreateAssetMenu(fileName = "CARNAME_EngineUpgrade_3", menuName = "Assets/Create/Engine Upgrade for car", order = 3)]

    public class CarEngineUpgrade : ScriptableObject
    {
        /// <summary>
        /// Joined with the car name to form both PlayerPrefs keys, so it must differ between the
        /// engine packs of one car or those packs share their flags.
        /// </summary>
        public string m_PackID;
        public Texture m_Preview;


        [Header("Ui:")]
        public string m_UiName;
        public string m_UiPackNum;

        /// <summary>
        /// Compared against the stored coin total in PurchaseItem and against the engine window's
        /// m_CurrentMudra by the UI button; a total equal to the price counts as affordable.
        /// </summary>
        public int m_Price;


        [Header( "Specs used in charts:")]
        // Specs used in charts
        public float m_TopSpeedAddVal;
        public float m_MaxEngineRpmAddVal;
        public float m_EngineTorqueAddVal;
        public float m_ESPThresholdAddVal;
        public float m_ABSThresholdAddVal;
        public float m_TCSThresholdAddVal;
        public float m_steerHelperStrengthAddVal;


        /// <summary>
        /// Each percent is how far the result goes along the span from Ref to Max: 0 gives Ref, 100
        /// gives Max, and values outside that range are not clamped.
        /// </summary>
        [Header("Percens setup:")]
        // percens setup
        public float m_TopSpeedPercents;
        public float m_MaxEngineRpmPercens;                  
        public float m_EngineTorquePercents;
        public float m_ESPThresholdPercents;
        public float m_ABSThresholdPercents;
        public float m_TCSThresholdPercents;
        public float m_steerHelperStrengthPercents;


        // max values
        [Header("Max values:")]
        public float m_TopSpeedMax;            // must be set
        /// <summary>
        /// Each Max is read only as the upper end of its stat's span in CalculatePercentsValues; if
        /// it is below Ref, the span is negative and a positive percent lowers the result.
        /// </summary>
        public float m_MaxEngineRpmMax;        // must be set
        public float m_EngineTorqueMax;        // must be set
        public float m_ESPThresholdMax;         // must be set
        public float m_ABSThresholdMax;        // must be set
        public float m_TCSThresholdMax;        // must be set
        public float m_steerHelperStrengthMax; // must be set


        // percents calculated
        [Header("Debug percents calculated:")]
        public float m_TopSpeedResult;
        /// <summary>
        /// The Result fields are overwritten every time CalculatePercentsValues runs, which the
        /// handler does on each car selection, so inspector edits to them do not last.
        /// </summary>
        public float m_MaxEngineRpmResult;
        public float m_EngineTorqueResult;
        public float m_ESPThresholdResult;
        public float m_ABSThresholdResult;
        public float m_TCSThresholdResult;
        public float m_steerHelperStrengthResult;


        // default referenced
        [Header("Debug default referenced:")]
        public float m_TopSpeedRef;
        /// <summary>
        /// The Ref fields hold the values of the last WorkShopCar passed to
        /// CalculatePercentsValues.
        /// </summary>
        public float m_MaxEngineRpmRef;
        public float m_EngineTorqueRef;
        public float m_ESPThresholdRef;
        public float m_ABSThresholdRef;
        public float m_TCSThresholdRef;
        public float m_steerHelperStrengthRef;

        /// <summary>
        /// These flags live on the asset object itself, so every list holding this asset sees the
        /// same values; the Read...FromPrefs methods overwrite them whenever a handler refreshes a
        /// car.
        /// </summary>
        [Header("Will refresh from prefs:")]
        public bool m_IsPurchased;
        public bool m_IsApplyed;

        /// <summary>
        /// Set by the handler's SetCarNames; ApplyItem and UnApplyCurrent build their PlayerPrefs
        /// key from this field rather than from a parameter.
        /// </summary>
        [Header("Debug:")]
        public string m_CarName = string.Empty;

        /// <summary>
        /// The apply key is this prefix + car name + pack ID, e.g. car A with pack B gives
        /// ApplyedEgine_AB; the purchase key is the car name + pack ID with no prefix.
        /// </summary>
        private const string _APPLY_PREFIX = "ApplyedEgine_";
        /// <summary>
        /// The order matters: the flag is set before UnApplyOthers, which skips this pack, then
        /// saved, and only then does RefreshApplyedState re-read every pack from prefs and tell the
        /// selected car to refresh its engine upgrade. Refreshing before the save would read this
        /// pack's old value. Always returns true.
        /// </summary>
        public bool ApplyItem()
        {
            m_IsApplyed = true;
            WorkShopData.Instance.m_EnginePurchaseHandler.UnApplyOthers(this);
            SaveApplyedToPrefs(true, m_CarName);
            WorkShopData.Instance.m_EnginePurchaseHandler.RefreshApplyedState();
            return true;
        }

        /// <summary>
        /// Clears the flag and writes 0 to this pack's apply key for m_CarName; the handler calls
        /// this for every pack except the one being applied.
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

            WorkShopData.Instance.m_EnginePurchaseHandler.UnApplyOthers(this);
        }

        /// <summary>
        /// PlayerPrefs holds ints, so the bool is stored as 1 or 0; the reads treat any nonzero
        /// value as applied.
        /// </summary>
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
        /// A missing key counts as not applied, and any stored nonzero value, not just 1, sets the
        /// flag. m_IsApplyed is overwritten in both cases, which also clears stale runtime state.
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
        /// Reads the coin total and proceeds only if it is at least m_Price. For example, 500 coins
        /// and a price of 300 leave 200, which is stored back; the purchase is then recorded and
        /// the engine window's display is refreshed. On failure no coins change and the flag is
        /// cleared.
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
                WndStartScreenEngine.Instance.RefreshMudra();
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
        /// Writes 1 to the car name + pack ID key only when the workshop singleton and its selected
        /// car both exist; otherwise no key is written.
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
        /// Mirrors ReadApplyedStateFromPrefs but uses the unprefixed key; a missing key reads as 0,
        /// which means not purchased, and m_IsPurchased is always overwritten.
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

        /// <summary>
        /// Every stat follows Result = Ref + (Max - Ref) / 100 * Percents, using the Ref values
        /// copied from the given car in the first step.
        /// </summary>
        public void CalculatePercentsValues(WorkShopCar _currentCar)
        {
            // add inspector specific reference values to default
            m_TopSpeedRef = _currentCar.m_TopSpeedRef;
            m_MaxEngineRpmRef = _currentCar.m_MaxEngineRpmRef;
            m_EngineTorqueRef = _currentCar.m_EngineTorqueRef;
            m_ESPThresholdRef = _currentCar.m_ESPThresholdRef;
            m_ABSThresholdRef = _currentCar.m_ABSThresholdRef;
            m_TCSThresholdRef = _currentCar.m_TCSThresholdRef;
            m_steerHelperStrengthRef = _currentCar.m_steerHelperStrengthRef;

            // add to values from chart percents 
            float _maxWithRef = m_TopSpeedMax - m_TopSpeedRef;
            // Worked example: Max 200, Ref 150 and Percents 40 give a span of 50, then 50 / 100 *
            // 40 = 20, so the result is 170.
            float _withPercents = (_maxWithRef / 100f) * m_TopSpeedPercents;
            // The chart add values are set to 0 here rather than to the computed percent amount;
            // the computed amounts only reach the Result fields.
            m_TopSpeedAddVal = 0f;

            float _maxWithRefRpm = m_MaxEngineRpmMax - m_MaxEngineRpmRef;
            float _withPercentsRpm = (_maxWithRefRpm / 100f) * m_MaxEngineRpmPercens;
            m_MaxEngineRpmAddVal = 0f;

            float _maxWithRefTorque = m_EngineTorqueMax - m_EngineTorqueRef;
            float _withPercentsTorque = (_maxWithRefTorque / 100f) * m_EngineTorquePercents;
            m_EngineTorqueAddVal = 0f;

            // controllers add percents values
            float _maxWithRefESP = m_ESPThresholdMax - m_ESPThresholdRef;
            // The three assist thresholds and the steer helper use the same span formula as the
            // engine stats.
            float _withPercentsESP = (_maxWithRefESP / 100f) * m_ESPThresholdPercents;
            m_ESPThresholdAddVal = 0f;

            float _maxWithRefABS = m_ABSThresholdMax - m_ABSThresholdRef;
            float _withPercentsABS = (_maxWithRefABS / 100f) * m_ABSThresholdPercents;
            m_ABSThresholdAddVal = 0f;

            float _maxWithRefTCS = m_TCSThresholdMax - m_TCSThresholdRef;
            float _withPercentsTCS = (_maxWithRefTCS / 100f) * m_TCSThresholdPercents;
            m_TCSThresholdAddVal = 0f;

            float _maxWithRefHelper = m_steerHelperStrengthMax - m_steerHelperStrengthRef;
            float _withPercentsHelper = (_maxWithRefHelper / 100f) * m_steerHelperStrengthPercents;
            m_steerHelperStrengthAddVal = 0f;

            // results: percents value + ref
            m_TopSpeedResult = _withPercents + m_TopSpeedRef;
            m_MaxEngineRpmResult = _withPercentsRpm + m_MaxEngineRpmRef;
            m_EngineTorqueResult = _withPercentsTorque + m_EngineTorqueRef;
            m_ESPThresholdResult = _withPercentsESP + m_ESPThresholdRef;
            m_ABSThresholdResult = _withPercentsABS + m_ABSThresholdRef;
            m_TCSThresholdResult = _withPercentsTCS + m_TCSThresholdRef;
            m_steerHelperStrengthResult = _withPercentsHelper + m_steerHelperStrengthRef;

        }


    }
}
