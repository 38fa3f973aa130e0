/*
 * Blinks the lights under one pivot object on a repeating cycle and scales their lens flares by
 * distance to the main camera. Start collects the LensFlare components of the pivot's direct
 * children, then starts a loop that waits 0.1 s, shows the pivot for 0.5 s and hides it for 0.2 s.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TrafficHeadlampFlashing : MonoBehaviour
{
    public GameObject m_BlinkLightsPivot;

    float m_TimeOn = 0.5f;
    float m_TimeOff = 0.2f;
    float m_TimeDelay = 0.1f;
    float size = 3;

    bool isLensStartValSaved;
    float startValSavedOn;

    List<LensFlare> m_FlaresList = new List<LensFlare>();

    IEnumerator StartBlinking()
    {
        while (true)
        {
            yield return new WaitForSeconds(m_TimeDelay);

            SetOn(true);
            yield return new WaitForSeconds(m_TimeOn);

            SetOn(false);
            yield return new WaitForSeconds(m_TimeOff);
        }

    }

    void SetOn(bool _isOn)
    {
        if (m_BlinkLightsPivot)
        {
            m_BlinkLightsPivot.SetActive(_isOn);
        }
        else
        {
            Debug.LogError("TrafficHeadlampFlashing : SetOn : m_BlinkLightsPivot == null");
        }
    }

    void FillFlaresList()
    {
        foreach (Transform child in m_BlinkLightsPivot.transform)
        {
            if (child)
            {
                LensFlare _Flare = child.transform.GetComponent<LensFlare>();
                if (_Flare)
                {
                    m_FlaresList.Add(_Flare);
                }

            }
        }
    }

    void UpdateLensFlareBrightness()
    {
        if (m_FlaresList.Count < 1)
        {
            return;
        }


        if (!isLensStartValSaved)
        {
            // Only the first flare's brightness is saved, and it becomes the base for every flare.
            startValSavedOn = m_FlaresList[0].brightness;
            isLensStartValSaved = true;
        }

        if (!Camera.main)
        {
            return;
        }
        float distFromCamsquareRoot = Mathf.Sqrt(Vector3.Distance(transform.position, Camera.main.transform.position));
        
        foreach (LensFlare _Flare in m_FlaresList)
        {
            if (_Flare)
            {
                // Brightness is size divided by the square root of the distance, times the saved
                // value. With size 3 and a base of 1, a camera 9 units away gives 3/3 = 1, and one
                // 36 units away gives 3/6 = 0.5.
                _Flare.brightness = (size / distFromCamsquareRoot) * startValSavedOn;
            }
        }

    }

    void Start()
    {
        FillFlaresList();
        StartCoroutine(StartBlinking());
    }

    // Update is called once per frame
    void Update()
    {
        UpdateLensFlareBrightness();
    }
}
