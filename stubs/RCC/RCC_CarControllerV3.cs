// Stand-in for the Realistic Car Controller asset's car controller (plain kinematic car; with the
// game's own additions: the NOS/boost API and DamageRation; see README).
// With the engine running and canControl, the throttle (player: RCC_MobileButtons and the Vertical /
// Horizontal axes; AI: RCC_AICarController) raises speed (km/h) toward maxspeed; the car moves along
// its forward vector (through its Rigidbody's velocity when it has one) and turns toward its steer.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public enum WheelType { RWD, AWD }
    public enum IndicatorsOn { }

    public WheelType _wheelTypeChoise = WheelType.RWD;
    public bool AIController;
    public bool canControl = true;
    public bool engineRunning;
    public bool highBeamHeadLightsOn;

    // Driving values: maxspeed (km/h), engineTorque (sets the acceleration), steer angles (degrees).
    public float maxspeed = 220f;
    public float engineTorque = 1500f;
    public float steerAngle = 40f;
    public float highspeedsteerAngle = 15f;
    public float highspeedsteerAngleAtspeed = 100f;

    // Held for the game's upgrade and AI tuning code; the plain car does not use them.
    public float maxEngineRPM = 7000f;
    public float minEngineRPM = 1000f;
    public float engineInertia = 1f;
    public float gearShiftingDelay = 0.35f;
    public float[] gearSpeed;
    public float[] engineTorqueCurve;
    public bool biasedWheelTorque;
    public float antiRollFrontHorizontal = 5000f;
    public float antiRollRearHorizontal = 5000f;
    public float antiRollVertical;
    public float downForce = 25f;
    public bool ABS = true;
    public bool TCS = true;
    public bool ESP = true;
    public float ABSThreshold = 0.35f;
    public float TCSThreshold = 0.5f;
    public float ESPThreshold = 0.5f;
    public float steerHelperStrength = 0.1f;

    public Transform FrontLeftWheelTransform;
    public Transform FrontRightWheelTransform;
    public Transform RearLeftWheelTransform;
    public Transform RearRightWheelTransform;

    public bool useNOS = true;
    // 1 normally; the boost's acceleration multiplier while a boost runs.
    public float boostInput = 1f;
    // 0..10, grows with the speed of each collision.
    public float DamageRation;

    public float speed { get; private set; }

    // Inputs of this step: set by RCC_AICarController for an AI car, read from the player's controls otherwise.
    internal float gasInput, brakeInput, steerInput, handbrakeInput;

    private const float WheelBase = 2.6f;
    private const float BoostSpeedFactor = 1.25f;
    private float m_NosValue;
    private float m_NosMaxValue = 100f;
    private float m_NosDecreaseFactor = 0.5f;
    private bool m_NosRegenerate = true;
    private bool m_NosStarted;
    private bool m_AIBoost;
    private Rigidbody m_Rigid;

    private void Awake()
    {
        m_Rigid = GetComponent<Rigidbody>();
    }

    public void KillOrStartEngine()
    {
        engineRunning = !engineRunning;
    }

    public void StartVehicleEngine()
    {
        engineRunning = true;
    }

    #region NOS
    public void SetMaxNosMaxValue(float value)
    {
        m_NosMaxValue = value;
        m_NosValue = Mathf.Min(m_NosValue, m_NosMaxValue);
    }

    public void AddNOS(float value)
    {
        m_NosValue = Mathf.Clamp(m_NosValue + value, 0f, m_NosMaxValue);
    }

    public float GetNOSValue()
    {
        return m_NosValue;
    }

    public bool IsHaveNosToUse()
    {
        return m_NosValue > 0f;
    }

    public bool GetIsNosStarted()
    {
        return m_NosStarted || m_AIBoost;
    }

    // Decrease of the tank per physics step while boosting (also the regeneration step, quartered).
    public void SetNosDecreaseFactor(float factor)
    {
        m_NosDecreaseFactor = factor;
    }

    public void SetEnableNOSregenerate(bool isEnabled)
    {
        m_NosRegenerate = isEnabled;
    }

    // Player boost: lasts while the tank does, or until StopBoost.
    public void StartBoost(float boost)
    {
        if (!useNOS || m_NosValue <= 0f)
        {
            return;
        }
        m_NosStarted = true;
        boostInput = boost;
    }

    // AI boost: does not use the tank; ends with StopBoost (RCC_AICarController.SetNosUse(false)).
    public void StartBoostAI(bool isStarted, float boost)
    {
        m_AIBoost = isStarted;
        boostInput = isStarted ? boost : 1f;
    }

    public void StopBoost()
    {
        m_NosStarted = false;
        m_AIBoost = false;
        boostInput = 1f;
    }

    private void UpdateNOS()
    {
        if (m_NosStarted)
        {
            m_NosValue = Mathf.Max(0f, m_NosValue - m_NosDecreaseFactor);
            if (m_NosValue <= 0f)
            {
                StopBoost();
            }
        }
        else if (m_NosRegenerate)
        {
            m_NosValue = Mathf.Min(m_NosMaxValue, m_NosValue + m_NosDecreaseFactor * 0.25f);
        }
    }
    #endregion

    // The player's controls: the mobile buttons (when they drive no other car) and the input axes.
    internal static void ReadPlayerInputs(RCC_CarControllerV3 car, out float gas, out float brake, out float steer, out float handbrake)
    {
        float vertical = Input.GetAxis("Vertical");
        gas = Mathf.Max(0f, vertical);
        brake = Mathf.Max(0f, -vertical);
        steer = Input.GetAxis("Horizontal");
        handbrake = 0f;
        RCC_MobileButtons buttons = RCC_MobileButtons.Instance;
        if (buttons && (buttons.mainCar == null || buttons.mainCar == car))
        {
            gas = Mathf.Max(gas, buttons.GetGasValue());
            brake = Mathf.Max(brake, buttons.GetBrakevalue());
            handbrake = buttons.GetHandBrakevalue();
        }
    }

    private void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        if (!AIController)
        {
            ReadPlayerInputs(this, out gasInput, out brakeInput, out steerInput, out handbrakeInput);
        }
        bool drive = engineRunning && canControl;
        float gas = drive ? gasInput : 0f;
        float brake = drive ? brakeInput : 0f;
        float handbrake = drive ? handbrakeInput : 0f;
        float steer = drive ? Mathf.Clamp(steerInput, -1f, 1f) : 0f;

        // Speed is read back from the body, so anything that stops or moves the body is seen.
        if (m_Rigid)
        {
            speed = Vector3.Dot(m_Rigid.velocity, transform.forward) * 3.6f;
        }

        UpdateNOS();
        float cap = GetIsNosStarted() ? maxspeed * BoostSpeedFactor : maxspeed;
        float accel = engineTorque / 40f * boostInput;
        float v = speed;
        if (gas > 0f && v < cap)
        {
            v = Mathf.Min(cap, v + accel * gas * dt);
        }
        if (brake > 0f)
        {
            // Braking to a stop, then reversing up to a quarter of maxspeed.
            v = v > 0f ? Mathf.Max(0f, v - 80f * brake * dt) : Mathf.Max(-maxspeed * 0.25f, v - accel * 0.5f * brake * dt);
        }
        if (handbrake > 0f)
        {
            v = Toward(v, 0f, 50f * handbrake * dt);
        }
        if (gas <= 0f && brake <= 0f)
        {
            v = Toward(v, 0f, 5f * dt);
        }
        if (v > cap)
        {
            v = Toward(v, cap, 20f * dt);
        }
        speed = v;

        // Turning: less steer angle at high speed; yaw rate of a car with a 2.6 m wheelbase.
        float angle = Mathf.Lerp(steerAngle, highspeedsteerAngle, Mathf.Abs(speed) / Mathf.Max(1f, highspeedsteerAngleAtspeed)) * steer;
        float yaw = speed / 3.6f * (float)System.Math.Tan(angle * Mathf.Deg2Rad) / WheelBase * Mathf.Rad2Deg * dt;
        transform.rotation = Quaternion.AngleAxis(yaw, transform.up) * transform.rotation;

        Vector3 velocity = transform.forward * (speed / 3.6f);
        if (m_Rigid)
        {
            m_Rigid.velocity = velocity;
        }
        else
        {
            transform.position += velocity * dt;
        }
    }

    // v moved toward target by at most step.
    internal static float Toward(float v, float target, float step)
    {
        return v < target ? Mathf.Min(v + step, target) : Mathf.Max(v - step, target);
    }

    private void OnCollisionEnter(Collision collision)
    {
        DamageRation = Mathf.Min(10f, DamageRation + Mathf.Abs(speed) / 100f);
    }
}
