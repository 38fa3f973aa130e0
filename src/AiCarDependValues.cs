/*
 * Scales an AI car's handling from the main player's car so the AI keeps pace. Start finds the
 * car's RCC controllers, registers the car with LevelDefinitionManager and subscribes to the race
 * start event. ApplyDefinition copies the player car's settings and multiplies six of them by
 * factors from an AiCarDefinition. Once the race starts, RefreshRanks runs every two seconds: it
 * reads ranks from RCRankCalculation, and ReCalculateDefinition picks either the level definition
 * or a stronger one built from the player's car. The inspector fields mirror these values for
 * debugging.
 */
using UnityEngine;

public class AiCarDependValues : MonoBehaviour
{
    public bool d_IsShowDebugCube;
    [Header("Debug ULIMIT ALL:")]
    [SerializeField]
    bool d_isUnlimitAll;
    public float m_CurrentSpeed;



    [Header("Debug values. Is can work")]
    public bool m_IsRaceStarted;

    [Header("Debug components:")]
    public RCC_CarControllerV3 m_CarCtrl;
    /// <summary>
    /// Set by FoundComponents. ApplyDefinition writes the scaled top speed here so the AI driver
    /// aims for the same limit as the car.
    /// </summary>
    public RCC_AICarController m_AiCarCtrl;
    /// <summary>
    /// The player's car, taken from the last applied definition. ReCalculateDefinition builds its
    /// dynamic definition from it, so it stays null until ApplyDefinition has run once.
    /// </summary>
    public RCC_CarControllerV3 m_MainCarCtrl;

    [Header("Debug dynamic difficulty:")]
    public bool m_IsBeginRefresh;
    public float m_MainPlayerSkill;
    public int m_CurrentAiRank;
    public int m_MainPlayerRank;
    public int m_RacersCount;

    [Space]
    [Header("Dinamic skill:")]
    public float d_DinamicSkillAdded;

    [Header("Debug definition:")]
    public AiCarDefinition m_LevelDefinition;
    public AiCarDefinition m_DinamicDefinition;

    [Header("Debug definition:")]
    public float _maxSpeedMainCar;
    public float _maxSpeedIncreaseFactor;
    public float _maxSpeedAiRezult;

    [Space]
    public float _engineTorqueMainCar;
    public float _engineTorqueIncreaseFactor;
    public float _engineTorqueAiRezult;

    [Space]
    public float _MaxEngineRPMMainCar;
    public float _MaxEngineRPMIncreaseFactor;
    public float _MaxEngineRPMAiRezult;

    [Space]
    public float _MinEngineRPMMainCar;
    public float _MinEngineRPMIncreaseFactor;
    public float _MinEngineRPMAiRezult;

    [Space]
    public float _GearShiftingDelayMainCar;
    public float _GearShiftingDelayIncreaseFactor;
    public float _GearShiftingDelayAiRezult;

    [Space]
    public float _DownForceMainCar;
    public float _DownForceIncreaseFactor;
    public float _DownForceAiRezult;

    GameObject d_DebugFolower;

    /// <summary>
    /// Guards UpdateUnlimitAll so the factor 2 definition is built only once per component.
    /// </summary>
    bool _isUnlimitSeted;
    /// <summary>
    /// Дергается через интервалы, но только в гонке
    /// </summary>
    void RefreshRanks()
    {
        // Checked here as well as in ReCalculateDefinition so m_IsBeginRefresh is not set for a
        // car that has no definition.
        if (m_LevelDefinition == null)
        {
            Debug.LogError("AiCarDependValues : ReCalculateDefinition : m_LevelDefinition == null on car name = " + transform.name);
            return;
        }
        m_IsBeginRefresh = true;

        if (RCRankCalculation.Instance)
        {
            if (RCRankCalculation.Instance.m_MainPlayerRankedCar != null)
            {
                m_MainPlayerRank = RCRankCalculation.Instance.m_MainPlayerRankedCar.m_CarRank;
            }

            m_CurrentAiRank = RCRankCalculation.Instance.GetRankByCarName(transform.name);
            m_RacersCount = RCRankCalculation.Instance.GetRacersCount();
        }
        else
        {
            Debug.LogError("AiCarDependValues : RefreshRanks : RCRankCalculation.Instance == null");
        }
        ReCalculateDefinition();
    }
    /// <summary>
    /// Calculate, or change AI definition...
    /// </summary>
    void ReCalculateDefinition()
    {
        if (m_LevelDefinition == null)
        {
            Debug.LogError("AiCarDependValues : ReCalculateDefinition : m_LevelDefinition == null on car name = " + transform.name);
            return;
        }
        if (d_isUnlimitAll) { return; }

        // Rank 1 is first, so a positive diff means the AI is behind the player. Example: AI rank
        // 5 and player rank 3 give diff 2, and the boost branch runs.
        float diff = m_CurrentAiRank - m_MainPlayerRank;
        //if AI is not behind main player, apply default definition
        if (diff <= 0)
        {
            ApplyDefinition(m_LevelDefinition, false);
            d_DinamicSkillAdded = 0;
        }
        else    //else calculate approptiate dynamic speed of AI
        {
            //If main player is first, we lost...
            if (m_MainPlayerRank == 1)
            {
                d_DinamicSkillAdded = 1;
            }
            else
            {
                // The boost is the share of racers behind the player. Example: 6 racers, player
                // rank 3 give (6 - 3) / 6 = 0.5. A rank that was never read stays 0 and gives 6 /
                // 6 = 1.
                d_DinamicSkillAdded = ((float)m_RacersCount *1f - m_MainPlayerRank * 1f) / ((float)m_RacersCount *1f);
                if (d_DinamicSkillAdded > 1) { d_DinamicSkillAdded = 1; }
            }


            float increaseValue = 0;

            // Example: a level factor of 0.2 plus 0.5 gives 0.7, which goes to the AiCarDefinition
            // built from the player's car.
            increaseValue = m_LevelDefinition.m_MainIncreaseFactor + d_DinamicSkillAdded;

            m_DinamicDefinition = new AiCarDefinition(m_MainCarCtrl, increaseValue);
            ApplyDefinition(m_DinamicDefinition, false);
        }
    }

    void FoundComponents()
    {
        m_CarCtrl = transform.GetComponent<RCC_CarControllerV3>();
        m_AiCarCtrl = transform.GetComponent<RCC_AICarController>();
        if (m_CarCtrl == null)
        {
            Debug.LogError("AiMaxSpeedChanger : RCC_CarControllerV3 == null");
        }
        if (m_AiCarCtrl == null)
        {
            Debug.LogError("AiMaxSpeedChanger : RCC_AICarController == null");
        }
    }
    /// <summary>
    /// Regs this car into list of manager
    /// </summary>
    void RegistrateAiCar()
    {
        if (LevelDefinitionManager.Instance)
        {
            LevelDefinitionManager.Instance.RegistrateAiCar(this);
        }
        else
        {
            Debug.LogError("AiCarDependValues : RegistrateAiCar : LevelDefinitionManager.Instance == null");
        }
    }

    /// <summary>
    /// Overwrites the AI car's settings from the definition's player car. Every listed field is
    /// copied first, then top speed, engine torque, RPM limits, gear delay and downforce are
    /// multiplied by the definition's factors. The order matters: the multiplications read the
    /// player's values, not earlier AI values.
    /// </summary>
    public void ApplyDefinition(AiCarDefinition _definition, bool _isSaveDefaultDefinition)
    {
		Debug.Log("AI : Defenition apply... for " + transform.name);

        if (_isSaveDefaultDefinition)
        {
            m_LevelDefinition = _definition;
        }

        // Recorded before the null checks, so the skill field updates even when a controller is
        // missing. Example: a factor of 0.25 shows 25.
        m_MainPlayerSkill = _definition.m_MainIncreaseFactor * 100f;

        if (m_CarCtrl == null)
        {
            Debug.LogError("AiCarDependValues : ApplyDefinition : RCC_CarControllerV3 == null");
            return;
        }
        if (m_AiCarCtrl == null)
        {
            Debug.LogError("AiCarDependValues : ApplyDefinition : RCC_AICarController == null");
            return;
        }

        m_MainCarCtrl = _definition.m_MainPlayerCarCtrl;

        m_CarCtrl.maxspeed = m_MainCarCtrl.maxspeed;
        m_CarCtrl.biasedWheelTorque = m_MainCarCtrl.biasedWheelTorque;
        m_CarCtrl.engineTorqueCurve = m_MainCarCtrl.engineTorqueCurve;
        m_CarCtrl.gearSpeed = m_MainCarCtrl.gearSpeed;
        m_CarCtrl.gearShiftingDelay = m_MainCarCtrl.gearShiftingDelay;
        m_CarCtrl.engineTorque = m_MainCarCtrl.engineTorque;
        m_CarCtrl.maxEngineRPM = m_MainCarCtrl.maxEngineRPM;
        m_CarCtrl.minEngineRPM = m_MainCarCtrl.minEngineRPM;
        m_CarCtrl.engineInertia = m_MainCarCtrl.engineInertia;
        m_CarCtrl.steerAngle = m_MainCarCtrl.steerAngle;
        m_CarCtrl.highspeedsteerAngle = m_MainCarCtrl.highspeedsteerAngle;
        m_CarCtrl.highspeedsteerAngleAtspeed = m_MainCarCtrl.highspeedsteerAngleAtspeed;
        m_CarCtrl.antiRollFrontHorizontal = m_MainCarCtrl.antiRollFrontHorizontal;
        m_CarCtrl.antiRollRearHorizontal = m_MainCarCtrl.antiRollRearHorizontal;
        m_CarCtrl.antiRollVertical = m_MainCarCtrl.antiRollVertical;
        m_CarCtrl.downForce = m_MainCarCtrl.downForce;


        m_CarCtrl.maxspeed = m_MainCarCtrl.maxspeed * _definition.m_IncreaseFactorMaxSpeed;
        // The AI driver's speed target follows the scaled car limit, so both limits stay equal.
        m_AiCarCtrl.maximumSpeed = m_CarCtrl.maxspeed;

        m_CarCtrl.engineTorque = m_MainCarCtrl.engineTorque * _definition.m_IncreaseFactorEngineTorque;
        m_CarCtrl.maxEngineRPM = m_MainCarCtrl.maxEngineRPM * _definition.m_IncreaseFactorMaxEngineRPM;
        m_CarCtrl.minEngineRPM = m_MainCarCtrl.minEngineRPM * _definition.m_IncreaseFactorMinEngineRPM;
        m_CarCtrl.gearShiftingDelay = m_MainCarCtrl.gearShiftingDelay * _definition.m_IncreaseGearShiftingDelay;
        m_CarCtrl.downForce = m_MainCarCtrl.downForce * _definition.m_IncreaseDownForce;

        // Inertia is fixed at 0.1 whatever the player's car uses, overriding the value copied
        // above.
        m_CarCtrl.engineInertia = 0.1f;
    }


    /// <summary>
    /// Stores one setting as a triple (player value, factor, AI result) in the inspector fields.
    /// The methods after it do the same for the other scaled settings.
    /// </summary>
    void DebugSetMaxSpeedValues(float _mainCarMaxSpeed, float _incFactor, float _maxSpeedAiRez)
    {
        _maxSpeedMainCar = _mainCarMaxSpeed;
        _maxSpeedIncreaseFactor = _incFactor;
        _maxSpeedAiRezult = _maxSpeedAiRez;
    }
    void DebugEngineTorqueValues(float _mainCarEngineTorque, float _incFactor, float _EngineTorqueAiRez)
    {
        _engineTorqueMainCar = _mainCarEngineTorque;
        _engineTorqueIncreaseFactor = _incFactor;
        _engineTorqueAiRezult = _EngineTorqueAiRez;
    }
    void DebugMaxEngineRPMValues(float _mainCarMaxEngineRPM, float _incFactor, float _MaxEngineRPMAiRez)
    {
        _MaxEngineRPMMainCar = _mainCarMaxEngineRPM;
        _MaxEngineRPMIncreaseFactor = _incFactor;
        _MaxEngineRPMAiRezult = _MaxEngineRPMAiRez;
    }
    void DebugMinEngineRPMValues(float _mainCarMinEngineRPM, float _incFactor, float _MinEngineRPMAiRez)
    {
        _MinEngineRPMMainCar = _mainCarMinEngineRPM;
        _MinEngineRPMIncreaseFactor = _incFactor;
        _MinEngineRPMAiRezult = _MinEngineRPMAiRez;
    }
    void DebugGearShiftingDelay(float _mainCarGearShiftingDelay, float _incFactor, float _GearShiftingDelayAiRez)
    {
        _GearShiftingDelayMainCar = _mainCarGearShiftingDelay;
        _GearShiftingDelayIncreaseFactor = _incFactor;
        _GearShiftingDelayAiRezult = _GearShiftingDelayAiRez;
    }
    void DebugDownForce(float _mainCarDownForce, float _incFactor, float _downForceAiRez)
    {
        _DownForceMainCar = _mainCarDownForce;
        _DownForceIncreaseFactor = _incFactor;
        _DownForceAiRezult = _downForceAiRez;
    }

    void UpdateDebugCube()
    {
    }

    void UpdateUnlimitAll()
    {
        // Needs both controllers: the player car to build the definition from and the AI
        // controller so ApplyDefinition does not stop early.
        if (m_MainCarCtrl == null || m_AiCarCtrl == null) { return; }
        if (d_isUnlimitAll && !_isUnlimitSeted)
        {
            AiCarDefinition def = new AiCarDefinition(m_MainCarCtrl, 2f);
            // The save flag makes this factor 2 definition the new baseline, so later rank
            // refreshes start from it.
            ApplyDefinition(def, true);
            _isUnlimitSeted = true;
            Debug.LogError("============ !!! UNLIMIT AI IS SETED !!! BE WARE, COMMENT ENABLE WHEN NOT NEED !!!");
        }
    }

    void OnRaceStart()
    {
        m_IsRaceStarted = true;

        // The method is found by name, so renaming RefreshRanks stops the refresh without a
        // compile error. The first call comes after 3 seconds, then one every 2 seconds.
        InvokeRepeating("RefreshRanks", 3, 2f);
    }

    void Start()
    {
        FoundComponents();
        RegistrateAiCar();
        RCEventHandler.StartRace += OnRaceStart;
    }
    void OnDestroy()
    {
        // Unsubscribes from the static event so a destroyed car is not called at race start.
        RCEventHandler.StartRace -= OnRaceStart;
    }
    void Update()
    {
        if (m_CarCtrl)
        {
            m_CurrentSpeed = m_CarCtrl.speed;
        }

        UpdateDebugCube();
        UpdateUnlimitAll();

        // Runs after UpdateUnlimitAll so a flag set in the inspector is handled in this frame
        // before being cleared.
        d_isUnlimitAll = false;

    }
}
