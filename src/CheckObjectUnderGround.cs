/*
 * Each physics step, a ray is cast straight down against the "Road" layer only, and the result is
 * the signed distance from the object to a point one unit above the road it hits. A positive
 * distance sets the up-ground flag and draws the debug ray red. Zero or negative clears the flag
 * and draws it cyan. When the ray hits nothing, the values from the last hit are kept.
 */
using UnityEngine;

public class CheckObjectUnderGround : MonoBehaviour
{
    public bool m_IsObjectUpGround = false;
    public float m_groundDistance = 0f;
    float m_onGroundOffset = 1f;
    float rayDistance = 400f;

    [Header("Debug:")]
    public string m_hitPointName = string.Empty;
    public string m_hitPointTag = string.Empty;
    /// <summary>
    /// The ray starts 200 units above the object and runs 400 units, so it finds road from 200
    /// above down to 200 below the object.
    /// </summary>
    Vector3 rayOffset = new Vector3(0, 200, 0);
    LayerMask mask;

    void Refresh()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position + rayOffset, Vector3.down, out hit, rayDistance, mask))
        {
            {
                Vector3 hitPoint = hit.point;
                hitPoint.y += m_onGroundOffset;

                m_groundDistance = Vector3.Distance(transform.position, hitPoint);
                // The ray is vertical, so the distance is purely vertical. For example, with road
                // at y=3 the reference point is y=4: an object at y=5 gives 1, and an object at
                // y=3.5 gives -0.5.
                if ((transform.position.y < hitPoint.y))
                    m_groundDistance = -m_groundDistance;
                
                m_hitPointName = hit.collider.name;
                m_hitPointTag = hit.transform.tag;

                // A distance of exactly zero counts as not above ground.
                if (m_groundDistance > 0f)
                {
                    m_IsObjectUpGround = true;
                    Debug.DrawRay(transform.position + rayOffset, Vector3.down * rayDistance, Color.red);
                }
                else
                {
                    m_IsObjectUpGround = false;
                    Debug.DrawRay(transform.position + rayOffset, Vector3.down * rayDistance, Color.cyan);
                }
                
            }
        }
    }

    void Start ()
    {
        mask = LayerMask.GetMask("Road");
    }

    void FixedUpdate ()
    {
        Refresh();	
	}
}
