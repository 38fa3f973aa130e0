/*
 * Applies workshop upgrades to the RCC car controller on the same GameObject. Awake snapshots the
 * controller's unmodified speed, RPM, torque, ESP/ABS/TCS thresholds and steer-helper strength;
 * Start then asks WorkShopData.Instance's handlers for the applied wheel and engine upgrades and
 * applies them. An engine upgrade computes its results from this car and writes them onto the
 * controller, keeping read-back copies for inspection. A wheel upgrade replaces each wheel
 * transform's children with an instance of the upgrade's prefab and hides the wheel's own
 * renderer, while a null upgrade restores the defaults. OnEnable registers this car as
 * WorkShopData's current car.
 */
using UnityEngine;

namespace Garage
{
    public class WorkShopCar : MonoBehaviour {

        [Header("Debug val:")]
        public RCC_CarControllerV3 m_MyCarCtrl;

        [Header("Non upgarded default values:")]
        public float m_TopSpeedRef;
        public float m_MaxEngineRpmRef;
        public float m_EngineTorqueRef;
        public float m_ESPThresholdRef;
        public float m_ABSThresholdRef;
        public float m_TCSThresholdRef;
        public float m_steerHelperStrengthRef;

        [Header("Debug upgraded values:")]
        public float _maxSpeed_CtrlTmp;

        public float _maxEngineRpm_CtrlTmp;
        public float _engineTorque_CtrlTmp;
        public float _ESPThreshold_CtrlTmp;
        public float _ABSThreshold_CtrlTmp;
        public float _TCSThreshold_CtrlTmp;
        public float _steerHelperStrength_CtrlTmp;

        private RCVehicle _vechComp;

        /// <summary>
        /// When no controller is found this logs and leaves the reference fields unchanged.
        /// </summary>
        void RefreshReferencedValues()
        {
            if (!RefreshCarCtrl())
            {
                Debug.LogError("WorkShopCar : RefreshReferencedValues : RCC_CarControllerV3 == null on object " + transform.name);
                return;
            }

            m_TopSpeedRef = m_MyCarCtrl.maxspeed;
            m_MaxEngineRpmRef = m_MyCarCtrl.maxEngineRPM;
            m_EngineTorqueRef = m_MyCarCtrl.engineTorque;
            m_ESPThresholdRef = m_MyCarCtrl.ESPThreshold;
            m_ABSThresholdRef = m_MyCarCtrl.ABSThreshold;
            m_TCSThresholdRef = m_MyCarCtrl.TCSThreshold;
            m_steerHelperStrengthRef = m_MyCarCtrl.steerHelperStrength;

        }


        /// <summary>
        /// Returns null when the data singleton or the RCVehicle component is missing; otherwise
        /// returns whatever the wheel handler reports for its current car, which OnEnable sets
        /// through WorkShopData.SetCurrentCar.
        /// </summary>
        CarWheelUpgrade GetApplyedWheelUpgrade()
        {
            if (WorkShopData.Instance == null)
            {
                return null;
            }
            RCVehicle _rCVehicle = transform.GetComponent<RCVehicle>();
            if (_rCVehicle == null)
            {
                Debug.LogError("WorkShopCar : GetApplyedEngineUpgrade : _rCVehicle == null . Cant found component");
                return null;
            }
            string _carName = _rCVehicle.VechicleType.Name;
            CarWheelUpgrade _wheelUpgrade = WorkShopData.Instance.m_WheelPurchaseHandler.GetApplyedUpgradeForCar();
            return _wheelUpgrade;
        }


        /// <summary>
        /// Undoes SetVisualToTransform on all four wheels by destroying every child and re-enabling
        /// each wheel transform's own renderer. Unity's Destroy takes effect at the end of the
        /// frame, so the children remain in the hierarchy until then.
        /// </summary>
        public void ApplyWheelVisualDefault()
        {
            if (!RefreshCarCtrl())
            {
                return;
            }
            Transform frontLeftTransform = m_MyCarCtrl.FrontLeftWheelTransform;
            Transform frontRightTransform = m_MyCarCtrl.FrontRightWheelTransform;
            Transform rearLeftTransform = m_MyCarCtrl.RearLeftWheelTransform;
            Transform rearRightTransform = m_MyCarCtrl.RearRightWheelTransform;

            foreach (Transform child in frontLeftTransform.transform)
            {
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }

            foreach (Transform child in frontRightTransform.transform)
            {
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }

            foreach (Transform child in rearLeftTransform.transform)
            {
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }

            foreach (Transform child in rearRightTransform.transform)
            {
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }

            Renderer renderer = frontLeftTransform.GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = true;
            }

            renderer = frontRightTransform.GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = true;
            }

            renderer = rearLeftTransform.GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = true;
            }

            renderer = rearRightTransform.GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = true;
            }
        }

        /// <summary>
        /// A null upgrade falls back to the default wheel visuals instead of leaving the old
        /// prefabs in place.
        /// </summary>
        void Apply_WheelVisual(CarWheelUpgrade _wheelVisual)
        {
            if (!RefreshCarCtrl())
            {
                return;
            }
            if (_wheelVisual == null)
            {
                ApplyWheelVisualDefault();
                return;
            }
            {
                Transform frontLeftTransform = m_MyCarCtrl.FrontLeftWheelTransform;
                Transform frontRightTransform = m_MyCarCtrl.FrontRightWheelTransform;
                Transform rearLeftTransform = m_MyCarCtrl.RearLeftWheelTransform;
                Transform rearRightTransform = m_MyCarCtrl.RearRightWheelTransform;
                // Left wheels keep the prefab's orientation while right wheels are turned 180
                // degrees about Y so both sides face outward the same way.
                SetVisualToTransform(frontLeftTransform, _wheelVisual,false);
                SetVisualToTransform(frontRightTransform, _wheelVisual,true);
                SetVisualToTransform(rearLeftTransform, _wheelVisual, false);
                SetVisualToTransform(rearRightTransform, _wheelVisual,true);
            }
        }
        /// <summary>
        /// Hides the wheel's original renderer, clears its children and adds one prefab instance at
        /// the local origin, with zero rotation or a 180-degree yaw when mirrored.
        /// </summary>
        void SetVisualToTransform(Transform _t,CarWheelUpgrade _wheelVisual, bool _isNeedMirror)
        {
            Renderer renderer = _t.GetComponent<Renderer>();
            if (renderer)
            {
                renderer.enabled = false;
            }
            foreach (Transform child in _t.transform)
            {
                if (child)
                {
                    GameObject.Destroy(child.gameObject);
                }
            }
            // Instantiated as a child of the wheel transform; the children destroyed above are
            // removed only at frame end, after which the new wheel is the only child.
            GameObject _newWheel = GameObject.Instantiate(_wheelVisual.m_WheelPrefab, _t);
            _newWheel.transform.localPosition = Vector3.zero;
            _newWheel.transform.localEulerAngles = Vector3.zero;

            if (_isNeedMirror)
            {
                _newWheel.transform.localEulerAngles = new Vector3(0, 180, 0);
            }
        }
        /// <summary>
        /// When no upgrade is applied nothing changes here, so the wheels are not reset to
        /// defaults.
        /// </summary>
        public void Refresh_WheelUpgradeOnStart()
        {
            if (WorkShopData.Instance == null)
            {
                Debug.LogError("WorkShopCar : Refresh_WheelUpgradeOnStart : WorkShopData.Instance == null . Cant refresh, will ignore");
                return;
            }
            CarWheelUpgrade _nextWheelUpgrade = GetApplyedWheelUpgrade();
            if (_nextWheelUpgrade == null)
            {
                return;
            }

            ApplyWheelUpgrade(_nextWheelUpgrade);
        }
        /// <summary>
        /// Visuals are applied before colliders, and both calls re-check the controller themselves.
        /// </summary>
        public void ApplyWheelUpgrade(CarWheelUpgrade _wheelUpgrade)
        {
            if (!RefreshCarCtrl())
            {
                return;
            }
            Apply_WheelVisual(_wheelUpgrade);
            ApplyWheelColliders(_wheelUpgrade);
        }
        void ApplyWheelColliders(CarWheelUpgrade _wheelUpgrade)
        {
            if (!RefreshCarCtrl())
            {
                return;
            }
        }
        void SetSettongToWheelCollider(CarWheelUpgrade _wheelUpgrade, WheelCollider _col)
        {
            float tmp_Mass = _wheelUpgrade.m_Mass;
            float tmp_Radius = _wheelUpgrade.m_Radius;
            float tmp_WheelDampingRate = _wheelUpgrade.m_WheelDampingRate;
            float tmp_SuspensionDistance = _wheelUpgrade.m_SuspensionDistance;
            float tmp_ForceAppPointDistance = _wheelUpgrade.m_ForceAppPointDistance;

            float tmp_Spring = _wheelUpgrade.m_Spring;
            float tmp_Damper = _wheelUpgrade.m_Damper;
            float tmp_TargetPosition = _wheelUpgrade.m_TargetPosition;

            float tmp_ExtremiumSlip = _wheelUpgrade.m_ExtremiumSlip;
            float tmp_ExtremiumValue = _wheelUpgrade.m_ExtremiumValue;
            float tmp_AsymptoteSlip = _wheelUpgrade.m_AsymptoteSlip;
            float tmp_AsymptoteValue = _wheelUpgrade.m_AsymptoteValue;
            float tmp_Stiftness = _wheelUpgrade.m_Stiftness;

            float tmp_ExtremiumSlipSide = _wheelUpgrade.m_ExtremiumSlipSide;
            float tmp_ExtremiumValueSide = _wheelUpgrade.m_ExtremiumValueSide;
            float tmp_AsymptoteSlipSide = _wheelUpgrade.m_AsymptoteSlipSide;
            float tmp_AsymptoteValueSide = _wheelUpgrade.m_AsymptoteValueSide;
            float tmp_StiftnessSide = _wheelUpgrade.m_StiftnessSide;


            if (tmp_Mass > 0)
            {
                _col.mass = tmp_Mass;
            }

            if (tmp_Radius > 0)
            {
                _col.radius = tmp_Radius;
            }

            if (tmp_WheelDampingRate > 0)
            {
                _col.wheelDampingRate = tmp_WheelDampingRate;
            }

            if (tmp_SuspensionDistance > 0)
            {
                _col.suspensionDistance = tmp_SuspensionDistance;
            }

            if (tmp_ForceAppPointDistance > 0)
            {
                _col.forceAppPointDistance = tmp_ForceAppPointDistance;
            }
        }

        /// <summary>
        /// With no applied engine upgrade the controller keeps its own values, which then match the
        /// reference fields.
        /// </summary>
        public void Refresh_EngineUpgradeOnStart()
        {
            if (WorkShopData.Instance == null)
            {
                Debug.LogError("WorkShopCar : Refresh_EngineUpgradeOnStart : WorkShopData.Instance == null . Cant refresh, willl ignore");
                return;
            }
            CarEngineUpgrade _nextEngineUpgrade = GetApplyedEngineUpgrade();
            if (_nextEngineUpgrade == null)
            {
                return;
            }

            ApplyEngineUpgrade(_nextEngineUpgrade);
        }

        /// <summary>
        /// Same lookup as for wheels: null when the singleton or the RCVehicle is missing,
        /// otherwise the engine handler's applied upgrade for its current car.
        /// </summary>
        CarEngineUpgrade GetApplyedEngineUpgrade()
        {
            if(WorkShopData.Instance == null)
            {
                return null;
            }
            RCVehicle _rCVehicle = transform.GetComponent<RCVehicle>();
            if(_rCVehicle == null)
            {
                Debug.LogError("WorkShopCar : GetApplyedEngineUpgrade : _rCVehicle == null . Cant found component");
                return null;
            }
            string _carName = _rCVehicle.VechicleType.Name;
            CarEngineUpgrade _engineUpgrade = WorkShopData.Instance.m_EnginePurchaseHandler.GetApplyedUpgradeForCar();
            return _engineUpgrade;
        }

        /// <summary>
        /// CalculatePercentsValues(this) must run first because the seven Result fields copied onto
        /// the controller are read immediately after it.
        /// </summary>
        void ApplyEngineUpgrade(CarEngineUpgrade _engineUpgrade)
        {
            if (!RefreshCarCtrl())
            {
                return;
            }

            _engineUpgrade.CalculatePercentsValues(this);

            m_MyCarCtrl.maxspeed = _engineUpgrade.m_TopSpeedResult;
            m_MyCarCtrl.maxEngineRPM = _engineUpgrade.m_MaxEngineRpmResult;
            m_MyCarCtrl.engineTorque = _engineUpgrade.m_EngineTorqueResult;
            m_MyCarCtrl.ESPThreshold = _engineUpgrade.m_ESPThresholdResult;
            m_MyCarCtrl.ABSThreshold = _engineUpgrade.m_ABSThresholdResult;
            m_MyCarCtrl.TCSThreshold = _engineUpgrade.m_TCSThresholdResult;
            m_MyCarCtrl.steerHelperStrength = _engineUpgrade.m_steerHelperStrengthResult;


            _maxSpeed_CtrlTmp = m_MyCarCtrl.maxspeed;
            _maxEngineRpm_CtrlTmp = m_MyCarCtrl.maxEngineRPM;
            _engineTorque_CtrlTmp = m_MyCarCtrl.engineTorque;
            _ESPThreshold_CtrlTmp = m_MyCarCtrl.ESPThreshold;
            _ABSThreshold_CtrlTmp = m_MyCarCtrl.ABSThreshold;
            _TCSThreshold_CtrlTmp = m_MyCarCtrl.TCSThreshold;
            _steerHelperStrength_CtrlTmp = m_MyCarCtrl.steerHelperStrength;
        }

        /// <summary>
        /// Returns whether a controller was found; m_MyCarCtrl is overwritten every time, including
        /// with null.
        /// </summary>
        bool RefreshCarCtrl()
        {

            m_MyCarCtrl= transform.GetComponent<RCC_CarControllerV3>();
            if(m_MyCarCtrl == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Awake runs before Start, so the reference values are captured before any engine upgrade
        /// overwrites the controller.
        /// </summary>
        private void Awake()
        {
            RefreshReferencedValues();
        }


        /// <summary>
        /// Wheels are refreshed before the engine; both depend on the registration done in
        /// OnEnable.
        /// </summary>
        void Start ()
        {
            Refresh_WheelUpgradeOnStart();
            Refresh_EngineUpgradeOnStart();
        }

        /// <summary>
        /// Unity calls OnEnable before Start, so the handlers receive this car via SetCurrentCar
        /// before Start asks them for applied upgrades; re-enabling the car registers it again.
        /// </summary>
        private void OnEnable()
        {
            if (WorkShopData.Instance)
            {
                WorkShopData.Instance.SetCurrentCar(this);
            }
            else
            {
                Debug.LogError("WorkShopCar : OnEnable : WorkShopData.Instance == null");
            }
        }
    }
}
