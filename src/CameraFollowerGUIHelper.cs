/*
 * Copies only the yaw of a target onto this object each frame, either instantly or eased, and
 * keeps its own pitch and roll. By default the target is the first RCMainCamera found.
 */
using UnityEngine;

public class CameraFollowerGUIHelper : MonoBehaviour
{
    public bool IsDelayedFollow;
    public Transform m_Target;
    Vector3 m_Rotation;

    Quaternion m_CurrentRotaion;

    internal Transform Target
    {
        get
        {
            // The lookup runs on every access until an RCMainCamera exists, so Update keeps
            // searching each frame until then.
            if (m_Target == null && FindObjectOfType<RCMainCamera>() != null)
            {
                m_Target = FindObjectOfType<RCMainCamera>().transform;
            }
            return m_Target;
        }
    }

    void Start()
    {
	}
	
	void Update()
    {
        if (Target == null)
        {
            return;
        }

        m_CurrentRotaion = transform.rotation;
        m_Rotation = m_CurrentRotaion.eulerAngles;

        if (IsDelayedFollow)
        {
            // LerpAngle takes the short way around 0/360. At 60 fps each frame closes about 7/60 ≈
            // 0.12 of the remaining gap.
            m_Rotation.y = Mathf.LerpAngle(m_Rotation.y, Target.rotation.eulerAngles.y, Time.deltaTime * 7);
        }
        else
        {
            m_Rotation.y = Target.rotation.eulerAngles.y;
        }

        m_CurrentRotaion.eulerAngles = m_Rotation;

        transform.rotation = m_CurrentRotaion;
    }
}
