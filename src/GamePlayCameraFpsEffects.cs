/*
 * Adds head motion to the camera while RCC_Camera is in FPS mode, by moving and rolling
 * MovingPivot from the player car's motion. The car arrives through the MainRacerEnter event,
 * which caches its Rigidbody and the fourth WheelCollider found under it. Each FPS frame, the
 * wheel's suspension compression and the car's velocity are refreshed first and then eased into
 * the pivot. Sideways velocity shifts and rolls the pivot, forward velocity pulls it back, and
 * compression lifts it, each clamped to small limits. In other camera modes the pivot stays where
 * it last was.
 */
using UnityEngine;

public class GamePlayCameraFpsEffects : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it holds whichever instance woke last.
    /// </summary>
    public static GamePlayCameraFpsEffects Instance;

    public Transform MovingPivot;

    RCC_Camera m_rccCamera;

    public bool Xbounche;
    public bool Zbounche;

    public WheelCollider SomeWheelColiider;

    [Header("Bounch with wheel")]
    public bool IsEnabledBounche = true;
    public float BouncheMultiply = 0.1f;

    [Header("Dedug values:")]

    public Transform CurrentCar;
    public Rigidbody CurrentRigidbody;

    public bool Ybounche = true;
    public WheelCollider CurrentWheel;
    public float springCompression;

    public Vector3 CurrentVelocity;
    public float CurrentVelMagnitude;

    private float m_MaxLeftRightPos = 0.3f;
    private float m_MaxForwardBackPos = 0.3f;

    public bool m_IsComponentWorkNow;

    public void SetCurrentCar(Transform car)
    {
        CurrentCar = car;
        RefresWHeelData(CurrentCar);
        RefreshRigidBody(CurrentCar);
    }

    /// <summary>
    /// Takes index 3 of GetComponentsInChildren, which follows hierarchy order. With fewer than
    /// four wheels, CurrentWheel keeps its previous value.
    /// </summary>
    void RefresWHeelData(Transform car)
    {
        var tmpWheelCollGroup = car.GetComponentsInChildren<WheelCollider>();
        if (tmpWheelCollGroup.Length >= 4)
        {
            CurrentWheel = tmpWheelCollGroup[3];
        }
        else
        {
            Debug.LogError("GamePlayCameraFpsEffects :  RefresWHeelData in car name = " + car.name + " cant find any wheel" );
        }
    }

    void RefreshRigidBody(Transform car)
    {
        CurrentRigidbody = car.GetComponent<Rigidbody>();
        if (!CurrentRigidbody)
        {
            Debug.LogError("GamePlayCameraFpsEffects : RefreshRigidBody on object name = " + car.name + " == NULL");
            return;
        }
    }

    /// <summary>
    /// springCompression is 0 at full extension and grows as the wheel is pushed up. Example: a
    /// suspensionDistance of 0.3 and a measured distance of 0.15 give 1 - 0.5 = 0.5. With no ground
    /// hit, the distance stays at suspensionDistance and the result is 0.
    /// </summary>
    void UpdateWheelData()
    {
        if (!CurrentWheel)
        {
            return;
        }

        float currentWhelDist = CurrentWheel.suspensionDistance;
        WheelHit wheelHit;
        if (CurrentWheel.GetGroundHit(out wheelHit))
        {
            // The ground hit point raised by the wheel radius; its distance to the collider's
            // transform is taken as the current extension.
            Vector3 wheelWorldHit = wheelHit.point + CurrentWheel.transform.up * CurrentWheel.radius;
            currentWhelDist = Vector3.Distance(CurrentWheel.transform.position, wheelWorldHit);
        }
        springCompression = 1 - (currentWhelDist / CurrentWheel.suspensionDistance);
    }

    void UpdateRigidBodyData()
    {
        if (!CurrentRigidbody)
        {
            return;
        }

        CurrentVelocity = CurrentRigidbody.velocity;
        CurrentVelMagnitude = CurrentRigidbody.velocity.magnitude;

    }

    private float filteredlocalVelosityX;

    private float m_LerpedLeftRight;
    private float m_LerpedForwardBack;
    private float m_LerpedUpDown;

    void UpdateApplyToPivot()
    {
        if (!MovingPivot)
        {
            Debug.LogError("");
            return;
        }

        Vector3 localVelocity = MovingPivot.InverseTransformDirection(CurrentVelocity);

        Vector3 tmpLocalPos = MovingPivot.transform.localPosition;

        // The vertical bounce eases faster at low speed, at 100 / speed clamped to 1..5. At 10
        // units/s that is 10, clamped to 5; at 50 it is 2; at 200 it is 0.5, raised to 1. At speed
        // 0 the float division gives infinity, which also clamps to 5.
        float tmpBounchePower = 100 / CurrentVelMagnitude;
        if (tmpBounchePower > 5f)
            tmpBounchePower = 5f;
        if (tmpBounchePower < 1f)
            tmpBounchePower = 1f;

        // smoothly interpolate to the target position (using frame rate independent interpolation)
        m_LerpedLeftRight = Mathf.Lerp(m_LerpedLeftRight, localVelocity.x / 100, Time.deltaTime * 1f);

        m_LerpedUpDown = Mathf.Lerp(m_LerpedUpDown, springCompression * BouncheMultiply, Time.deltaTime * tmpBounchePower);


        // Backward pull: driving forward at 40 units/s aims for -0.05, and the clamp below limits
        // the result to ±0.1. Mathf.Lerp clamps its t, so a very long frame jumps straight to the
        // target.
        m_LerpedForwardBack = Mathf.Lerp(m_LerpedForwardBack, -localVelocity.z / 800, Time.deltaTime * 0.5f); 

        // write back to the object's position
        tmpLocalPos.x = m_LerpedLeftRight;
        tmpLocalPos.y = m_LerpedUpDown;
        tmpLocalPos.z = m_LerpedForwardBack;

        // The sideways target is lateral velocity / 100, so the 0.3 limit is reached at 30 units/s
        // sideways.
        if (tmpLocalPos.x > m_MaxLeftRightPos)
            tmpLocalPos.x = m_MaxLeftRightPos;
        if (tmpLocalPos.x < -m_MaxLeftRightPos )
            tmpLocalPos.x = -m_MaxLeftRightPos ;

        if (tmpLocalPos.z < -0.1f)
            tmpLocalPos.z = -0.1f;
        if (tmpLocalPos.z > 0.1f)
            tmpLocalPos.z = 0.1f;

        MovingPivot.transform.localPosition = tmpLocalPos;

        // Extra roll when strafing
        var tmpLocalRot = MovingPivot.transform.localEulerAngles;

        // Roll in degrees follows lateral velocity directly, eased at rate 5 and clamped to ±2, so
        // 2 units/s sideways already reaches the limit.
        filteredlocalVelosityX = Mathf.Lerp(filteredlocalVelosityX, localVelocity.x, Time.deltaTime * 5.0f);
        tmpLocalRot.z = filteredlocalVelosityX;
        if (tmpLocalRot.z > 2f)
            tmpLocalRot.z = 2f;
        if (tmpLocalRot.z < -2f)
            tmpLocalRot.z = -2f;

        MovingPivot.transform.localEulerAngles = tmpLocalRot;
    }


    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The tracked car is replaced every time MainRacerEnter fires.
        RCEventHandler.MainRacerEnter += delegate (Transform Racer)
        {
            SetCurrentCar(Racer);                                     //выясняем какая сейчас машина игрока

        };

        m_rccCamera = transform.GetComponent<RCC_Camera>();
        if (m_rccCamera == null)
        {
            Debug.LogError("GamePlayCameraFpsEffects : Start() : RCC_Camera == null");
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Checked every frame; the pivot moves only in FPS mode, and m_IsComponentWorkNow reports
        // which case ran.
        if (m_rccCamera.cameraMode == RCC_Camera.CameraMode.FPS)
        {
            UpdateWheelData();
            UpdateRigidBodyData();
            UpdateApplyToPivot();

            m_IsComponentWorkNow = true;
        }
        else
        {
            m_IsComponentWorkNow = false;
        }
    }
}
