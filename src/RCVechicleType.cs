using UnityEngine;
using System;
using UnityEngine.UI;

public enum VechicleType
{
    Cars,
    Trucks,
    Rovers,
    ElectricVehicles,
    Hovercrafts,
    Spacecraft,
    Car,
    HoverCraft,
    RACECAR
}

/// <summary>
/// ScriptableObject holding one vehicle model's settings; the stat properties read the controller
/// on its prefab, so they are only as current as that prefab.
/// </summary>
public class RCVechicleType : ScriptableObject
{
    #region STATE_PROPERTY_DELCARATION
    public string Name = " ";               //car model name

    public int UnlockCredits;               //Setting on how mch credit need to unlock this particular vechicle  
    public int CarID;                       //Vechile Unique id
    public GameObject Prefab;               //Car Prefab game objetct
    public Color m_Color;
    public GameObject[] AIPrefabs;          //Ai car prefab
    public VechicleType Type;               //car Type
    public int UnlockRacePoints;            //Setting on how mch race point need to unlock this particular vechicle  

    private RCC_CarControllerV3 m_CarController;    // store the rcc CarControllerV3 object from prefab

    private RHCHovercraftController m_HovercraftController; // store the rcc Hover controller script object from prefab

    #endregion

    //Constructor
    public RCVechicleType()
    {
        Name = "Vechicle Name";
        Prefab = null;
    }

    //Return _Car Controller Object from Assigned Prefabs
    public RCC_CarControllerV3 CarController
    {
        get
        {
            // The lookup is cached, but a prefab that has no RCC_CarControllerV3 leaves the cache
            // null, so GetComponent runs again on every read.
            if (m_CarController == null && Prefab != null)          //if car controller is null and prefabs is not null then find CarControllerv3 script from prefabs
            {
                m_CarController = Prefab.GetComponent<RCC_CarControllerV3>();
            }
            // The null-prefab check comes after the lookup, so a cleared prefab logs an error on
            // every read instead of returning a stale cached controller.
            if(Prefab == null)                                      //if prefabs is null then update assign new car controller
            {
                Debug.LogError("Please Update RCVechicleType");
                return null;
            }
            return m_CarController;
        }
    }

    //Return _HoverCraft Object from Assigned Prefabs
    public RHCHovercraftController HovercraftController           
    {
        get
        {
            // Same caching as CarController: a prefab without RHCHovercraftController repeats the
            // lookup each time.
            if (m_HovercraftController == null && Prefab != null)          //if hov controller is null and prefabs is not null then find CarControllerv3 script from prefabs
            {
                m_HovercraftController = Prefab.GetComponent<RHCHovercraftController>();
            }
            if (Prefab == null)                                      //if prefabs is null then update assign new car controller
            {
                Debug.LogError("Please Update RCVechicleType");
                return null;
            }
            return m_HovercraftController;
        }
    }

    //Return Assigned Car Top Speed
    public float TopSpeed
    {
        get
        {
            float _TopSpeed = 0;
            // Every type reads the car controller (the categories Cars, Trucks... as the old Car and
            // HoverCraft), so a hovercraft reports its top speed only when its prefab also carries
            // RCC_CarControllerV3; otherwise 0.
            switch (Type)
            {
                case VechicleType.Car:
                case VechicleType.HoverCraft:
                default:
                    {
                        if (CarController != null)                  
                        {
                            _TopSpeed = CarController.maxspeed;
                        }
                    }
                    break;

            }
            return _TopSpeed;
        }
    }

    //Return Assigned Car Power from car controller  
    public float Power
    {
        get
        {
            if (CarController != null)
            {
                //horse power /rpm
                return Mathf.RoundToInt(CarController.maxEngineRPM * CarController.engineTorque / 63025f);
            }
            return 0;
        }
    }

    // Handling is mostly the strength and optimization of specific rigidbody and wheel collider components.
    public float Handling                                      
    {
        get
        {
            if (CarController != null)
            {
                // A plain sum of the three assist thresholds and steer helper strength, with no
                // weighting, so raising any one of them raises the score.
                return CarController.ESPThreshold + CarController.ABSThreshold + CarController.TCSThreshold + CarController.steerHelperStrength;
            }
            return 0;
            
        }
    }

    /// <summary>
    /// Smaller for higher torque; the drive type sets the factor (RWD 0.8, AWD 0.2, other 0.6).
    /// Example: torque 300 on RWD gives 18000 / 300 * 0.8 = 48.
    /// </summary>
    public float Acceleration
    {
        get
        {
            if (CarController != null)
                {
                if (CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.RWD)
                {
                    // 18000 is an int and torque a float, so this is float division; zero torque
                    // gives infinity, not an exception.
                    return (float)Math.Round((18000 / CarController.engineTorque * 0.8f), 2);
                }
                else if (CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.AWD)
                {
                        return (float)Math.Round((18000 / CarController.engineTorque * 0.2f), 2);
                }
                else { 
                        return (float)Math.Round((18000 / CarController.engineTorque * 0.6f), 2);
                    }
                }
                // Without a controller every stat reads 0, so the UI cannot tell a missing prefab
                // apart from a real zero.
                return 0;
        }
    }
    //-------------------------------------------------//

    public RCVechicleTypeUpgraded GetUpgradedCarSpecs(Garage.CarEngineUpgrade _selectedEngineUpgrade)
    {

        // A new object is built on each call; the specs on this asset are never changed by an
        // upgrade.
        RCVechicleTypeUpgraded upgradedCarSpecs = new RCVechicleTypeUpgraded();
        upgradedCarSpecs.Calculate(this, _selectedEngineUpgrade);
        return upgradedCarSpecs;

    }
}



/// <summary>
/// Stats after an upgrade, worked out with the same formulas as RCVechicleType so that base and
/// upgraded values can be compared.
/// </summary>
public class RCVechicleTypeUpgraded
{
    #region PROPERTY
    public float m_TopSpeed;
    public float m_Power;
    public float m_Handling;
    public float m_Acceleration;
    #endregion

    #region PUBLICF
    public RCVechicleTypeUpgraded()
    {
    }

    public void Calculate(RCVechicleType _curCarSpecs, Garage.CarEngineUpgrade _selectedEngineUpgrade)
    {

        // Top speed comes straight from the upgrade result; the base top speed plays no part here.
        m_TopSpeed = _selectedEngineUpgrade.m_TopSpeedResult;

        float _MaxEngineRpmResult = _selectedEngineUpgrade.m_MaxEngineRpmResult;
        float _EngineTorqueResult = _selectedEngineUpgrade.m_EngineTorqueResult;
        // Same horsepower formula as RCVechicleType.Power, but fed with the upgrade's RPM and
        // torque.
        m_Power = Mathf.RoundToInt(_MaxEngineRpmResult * _EngineTorqueResult / 63025f);


        float _ESPThresholdResult = _selectedEngineUpgrade.m_ESPThresholdResult;
        float _ABSThresholdResult = _selectedEngineUpgrade.m_ABSThresholdResult;
        float _TCSThresholdResult = _selectedEngineUpgrade.m_TCSThresholdResult;
        float _steerHelperStrengthResult = _selectedEngineUpgrade.m_steerHelperStrengthResult;
        m_Handling = _ESPThresholdResult + _ABSThresholdResult + _TCSThresholdResult + _steerHelperStrengthResult; ;
        // Handling is rounded to 2 places here, while the base Handling property is not rounded.
        m_Handling = (float)Math.Round(m_Handling, 2);

        // Acceleration
        if (_curCarSpecs.CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.RWD)
        {
            // This dereferences CarController without a null check, so a vehicle with no prefab or
            // no controller throws here; the drive type always comes from the base car.
            m_Acceleration = (float)Math.Round((18000 / _EngineTorqueResult * 0.8f), 2);
        }
        else if (_curCarSpecs.CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.AWD)
        {
            m_Acceleration = (float)Math.Round((18000 / _EngineTorqueResult * 0.2f), 2);
        }
        else{ 
            m_Acceleration = (float)Math.Round((18000 / _EngineTorqueResult * 0.6f), 2);
        }
        //-------------------------------------------------//

    }

    #endregion
}
