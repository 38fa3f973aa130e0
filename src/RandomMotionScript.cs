using UnityEngine;

/// <summary>
/// Lets a menu character wander: while isAllowedToMove is set it walks at m_Speed to a random
/// point within m_Radius of where it started (on the ground plane), turning to face its way,
/// pauses m_PauseTime there and picks the next point. CharacterManager stops the selected
/// character before the camera frames it and lets it go again when another one is chosen.
/// </summary>
public class RandomMotionScript : MonoBehaviour
{
    public bool isAllowedToMove = true;

    [Header("Motion:")]
    public float m_Radius = 3.0f;
    public float m_Speed = 1.0f;
    public float m_PauseTime = 2.0f;

    private Vector3 _startPos;
    private Vector3 _targetPos;
    private float _pauseLeft = 0.0f;

    private void PickNextTarget()
    {
        Vector2 _offset = Random.insideUnitCircle * m_Radius;
        _targetPos = new Vector3(_startPos.x + _offset.x, transform.position.y, _startPos.z + _offset.y);
    }

    private void Start()
    {
        _startPos = transform.position;
        PickNextTarget();
    }

    private void Update()
    {
        if (!isAllowedToMove)
        {
            return;
        }

        if (_pauseLeft > 0.0f)
        {
            _pauseLeft -= Time.deltaTime;
            return;
        }

        Vector3 _pos = transform.position;
        _targetPos.y = _pos.y;
        Vector3 _toTarget = _targetPos - _pos;

        if (_toTarget.magnitude < 0.05f)
        {
            _pauseLeft = m_PauseTime;
            PickNextTarget();
            return;
        }

        transform.rotation = Quaternion.LookRotation(_toTarget.normalized);
        transform.position = Vector3.MoveTowards(_pos, _targetPos, m_Speed * Time.deltaTime);
    }
}
