/*
 * Mutes or unmutes one car. The pivot holding its audio objects, set through SetPivotForAllSounds,
 * is deactivated or activated, and the RealisticEngineSound found under the car in Start has its
 * masterVolume set to 0 or back to the volume read at Start.
 */
using UnityEngine;

public class OneCarAudioDisabler : MonoBehaviour
{

    [Header("Debug values (not edit) :")]
    public GameObject PivotForAllCarAudio;


    RealisticEngineSound m_NewSndComponent;
    /// <summary>
    /// Read once in Start; EnableSounds restores this value, not any volume set later.
    /// </summary>
    float m_newSndVolume;

    public void SetPivotForAllSounds(GameObject allSoundsPivot)
    {
        PivotForAllCarAudio = allSoundsPivot;
    }

    /// <summary>
    /// Before Start has run, the engine sound component is not found yet, so only the pivot is
    /// affected.
    /// </summary>
    public void DisableSounds() 
    {

        if (PivotForAllCarAudio)
        {
            PivotForAllCarAudio.SetActive(false);
        }

        SetEnabledNewSnd(false);
    }

    public void EnableSounds() 
    {

        if (PivotForAllCarAudio)
        {
            PivotForAllCarAudio.SetActive(true);
        }


        SetEnabledNewSnd(true);

    }

    void FoundNewSoundsComponent()
    {
        m_NewSndComponent = transform.GetComponentInChildren<RealisticEngineSound>();
        if (m_NewSndComponent)
        {
            m_newSndVolume = m_NewSndComponent.masterVolume;
        }
    }

    void SetEnabledNewSnd(bool _isEnabled)
    {
        if (m_NewSndComponent)
        {
            if (_isEnabled)
            {
                
                m_NewSndComponent.masterVolume = m_newSndVolume;
            }
            else
            {
                m_NewSndComponent.masterVolume = 0f;
            }
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        FoundNewSoundsComponent();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
