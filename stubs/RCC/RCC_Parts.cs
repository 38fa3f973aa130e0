// Stand-ins for parts of the Realistic Car Controller asset that src only finds and switches off
// (plain kinematic car; see README): the wheel script, the driver character and the per-car camera
// settings (which src copies onto RCC_Camera).
using UnityEngine;

public class RCC_WheelCollider : MonoBehaviour
{
}

public class RCC_CharacterController : MonoBehaviour
{
}

public class RCC_CameraConfig : MonoBehaviour
{
    public float distance = 6f;
    public float height = 2f;
}
