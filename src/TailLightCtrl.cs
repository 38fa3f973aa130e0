using UnityEngine;

/// <summary>
/// The car's brake lights: the lit tail-light objects in m_BrakeLights are shown while the car's
/// controller brakes (brake or handbrake input above m_BrakeInputThreshold) and hidden otherwise.
/// In demo mode (the garage, where the car does not drive) they stay lit and input is not read.
/// </summary>
public class TailLightCtrl : MonoBehaviour
{
    public GameObject[] m_BrakeLights;
    public float m_BrakeInputThreshold = 0.1f;

    private RCC_CarControllerV3 _carController;
    private bool _isDemoMode = false;
    private bool _isShown = false;
    private bool _isStateSet = false;

    /// <summary>
    /// Keeps the lights on for the showroom.
    /// </summary>
    public void SetDemoMode()
    {
        _isDemoMode = true;
        ShowBrakeLights(true);
    }

    private void ShowBrakeLights(bool _isShow)
    {
        if (_isStateSet && _isShow == _isShown)
        {
            return;
        }
        _isStateSet = true;
        _isShown = _isShow;

        if (m_BrakeLights == null)
        {
            return;
        }
        foreach (GameObject _light in m_BrakeLights)
        {
            if (_light)
            {
                _light.SetActive(_isShow);
            }
        }
    }

    private void Start()
    {
        _carController = GetComponent<RCC_CarControllerV3>();
        if (!_carController)
        {
            Debug.LogError("TailLightCtrl : Start : RCC_CarControllerV3 == null");
        }
    }

    private void Update()
    {
        if (_isDemoMode || !_carController)
        {
            return;
        }

        bool _isBraking = _carController.brakeInput > m_BrakeInputThreshold
                          || _carController.handbrakeInput > m_BrakeInputThreshold;
        ShowBrakeLights(_isBraking);
    }
}
