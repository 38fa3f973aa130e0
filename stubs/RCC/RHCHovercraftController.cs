// Stand-in for the hovercraft controller (RHC) that comes with the car controller asset (plain
// kinematic craft; see README). With the engine running and canControl, gasInput (player: the same
// controls as a player car; AI: RC_HCAIController) raises speed (km/h) toward its top speed; the craft
// moves along its forward vector times direction (1 ahead, -1 back) and turns with steerInput.
using UnityEngine;

public class RHCHovercraftController : MonoBehaviour
{
    public bool AIController;
    public bool canControl = true;
    public bool engineRunning = true;
    public int direction = 1;
    public float gasInput;
    public float steerInput;

    public float speed { get; private set; }

    [SerializeField]
    private float m_MaxSpeed = 150f;
    [SerializeField]
    private float m_Acceleration = 30f;
    [SerializeField]
    private float m_TurnRate = 90f;
    private Rigidbody m_Rigid;

    private void Awake()
    {
        m_Rigid = GetComponent<Rigidbody>();
    }

    private void FixedUpdate()
    {
        float dt = Time.fixedDeltaTime;
        if (!AIController)
        {
            float gas, brake, steer, handbrake;
            RCC_CarControllerV3.ReadPlayerInputs(null, out gas, out brake, out steer, out handbrake);
            // Braking at a standstill puts the craft in reverse; gas puts it ahead again.
            if (gas > 0f)
            {
                direction = 1;
            }
            else if (brake > 0f && speed < 1f)
            {
                direction = -1;
            }
            gasInput = direction == 1 ? gas : brake;
            steerInput = steer;
        }
        bool drive = engineRunning && canControl;
        float thrust = drive ? Mathf.Clamp01(gasInput) : 0f;
        float top = direction == 1 ? m_MaxSpeed : m_MaxSpeed * 0.25f;
        speed = thrust > 0f && speed < top ? Mathf.Min(top, speed + m_Acceleration * thrust * dt) : RCC_CarControllerV3.Toward(speed, 0f, 10f * dt);

        if (drive)
        {
            float yaw = Mathf.Clamp(steerInput, -1f, 1f) * m_TurnRate * dt * direction;
            transform.rotation = Quaternion.AngleAxis(yaw, transform.up) * transform.rotation;
        }
        Vector3 velocity = transform.forward * (direction * speed / 3.6f);
        if (m_Rigid)
        {
            m_Rigid.velocity = velocity;
        }
        else
        {
            transform.position += velocity * dt;
        }
    }
}
