using UnityEngine;

/// <summary>
/// Keeps a minimap marker over its car: each LateUpdate the marker eases to the target's position
/// raised by m_Height (so the top-down minimap camera sees it above the car; the first frame
/// places it at once) and turns to the target's heading. The marker is not parented to the car,
/// so it does not inherit the car's pitch and roll. It destroys itself once the target is gone.
/// </summary>
public class RCOrthoSmoothFollow : MonoBehaviour
{
    public Transform target;

    [Header("Follow:")]
    public float m_Height = 10.0f;
    public float m_Smooth = 10.0f;

    private bool _isTargetSet = false;

    private void LateUpdate()
    {
        if (target == null)
        {
            // A marker whose car was destroyed is removed with it.
            if (_isTargetSet)
            {
                Destroy(gameObject);
            }
            return;
        }

        Vector3 _wanted = target.position + Vector3.up * m_Height;

        if (!_isTargetSet)
        {
            // The first frame places the marker at once; later frames ease toward the car.
            transform.position = _wanted;
            _isTargetSet = true;
        }
        else
        {
            float _t = Mathf.Clamp(Time.deltaTime * m_Smooth, 0.0f, 1.0f);
            transform.position = Vector3.Lerp(transform.position, _wanted, _t);
        }
        transform.rotation = Quaternion.Euler(0.0f, target.rotation.eulerAngles.y, 0.0f);
    }
}
