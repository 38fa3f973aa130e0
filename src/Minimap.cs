using UnityEngine;

/// <summary>
/// The race minimap. Each car's RCVehicleMapHandler registers its marker here; the marker of the
/// main car is the one the minimap centres on: every LateUpdate the camera pivot (this object when
/// none is set) moves over it on the ground plane, keeping its own height, and turns with its
/// heading when m_IsRotateWithMainTarget is set.
/// </summary>
public class Minimap : MonoBehaviour
{
    public static Minimap Instance;

    [Header("Camera pivot looking down on the track (this object if empty):")]
    public Transform m_CameraPivot;
    public bool m_IsRotateWithMainTarget = false;

    [Header("Debug values:")]
    public Transform m_MainTarget;

    /// <summary>
    /// Registers a car marker. A marker registered with _isMainCar becomes the one the minimap
    /// follows.
    /// </summary>
    public void RegTarget(Transform _marker, bool _isMainCar)
    {
        if (_marker == null)
        {
            Debug.LogError("Minimap : RegTarget : _marker == null");
            return;
        }

        if (_isMainCar)
        {
            m_MainTarget = _marker;
        }

        Debug.Log("Minimap : RegTarget : " + _marker.name + " isMainCar = " + _isMainCar);
    }

    private Transform GetPivot()
    {
        if (m_CameraPivot)
        {
            return m_CameraPivot;
        }
        return transform;
    }

    private void FollowMainTarget()
    {
        if (m_MainTarget == null)
        {
            return;
        }

        Transform _pivot = GetPivot();

        Vector3 _pos = _pivot.position;
        _pos.x = m_MainTarget.position.x;
        _pos.z = m_MainTarget.position.z;
        _pivot.position = _pos;

        if (m_IsRotateWithMainTarget)
        {
            Vector3 _euler = _pivot.rotation.eulerAngles;
            _euler.y = m_MainTarget.rotation.eulerAngles.y;
            _pivot.rotation = Quaternion.Euler(_euler);
        }
    }

    private void Awake()
    {
        Instance = this;
    }

    private void LateUpdate()
    {
        FollowMainTarget();
    }
}
