using UnityEngine;
using System.Collections;

public class TrafficVehicleLight : MonoBehaviour
{

    //headlight
    private Light m_VehicleLight;   // head lamp game object light component
    private bool m_IsFlickering;    // store whether head lamp is flickering or not
    private Coroutine m_FlickerRoutine;



    // Use this for initialization
    void Start()
    {
        //get the headlight component 
        m_VehicleLight = GetComponent<Light>();
    }



    /// <summary>
    /// Throws if the object has no Light, since Start does not check the component.
    /// </summary>
    void enableHeadLight(bool enable)
    {
        m_VehicleLight.enabled = enable;
    }
    IEnumerator lightsHandle()
    {
        while (m_IsFlickering)
        {
            // The light toggles once a second, so a full on-off cycle takes 2 s.
            yield return new WaitForSeconds(1);
            if (m_VehicleLight != null)
            {
                m_VehicleLight.enabled = !m_VehicleLight.enabled;
            }
        }
    }

    /// <summary>
    /// OnEnable runs before Start, so the routine starts before m_VehicleLight is set; the null
    /// check in the loop allows for that.
    /// </summary>
    void OnEnable()
    {
        m_IsFlickering = true;
        m_FlickerRoutine = StartCoroutine(lightsHandle());
    }
    void OnDisable()
    {
        // The flag alone would stop the loop only after its current wait, so the routine is
        // stopped as well, which lets a quick re-enable never run two loops at once.
        m_IsFlickering = false;
        if (m_FlickerRoutine != null)
        {
            StopCoroutine(m_FlickerRoutine);
            m_FlickerRoutine = null;
        }
    }
}
