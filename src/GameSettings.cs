using UnityEngine;

/// <summary>
/// Applies the player's saved settings (PrefsManager) to the car controller before driving starts
/// or resumes (GamePlayWndCountDown calls importRCPrefsSettings when its count reaches 0):
/// - vehicle control (0 or 1) becomes RCC_Settings.accelerationMode (AUTOMATIC, MANUAL);
/// - sensitivity (0 low, 1 medium, 2 high) picks the tilt steering sensitivity from
///   m_SensitivityValues;
/// - camera type (0 or 1) becomes the race camera's mode (TPS, FPS).
/// The defaults used when nothing is saved are those of the settings windows: control 1,
/// sensitivity 1, camera 0.
/// </summary>
public class GameSettings : MonoBehaviour
{
    public static GameSettings Instance;

    [Header("Tilt sensitivity for low, medium, high:")]
    public float[] m_SensitivityValues = new float[] { 1.5f, 2.5f, 3.5f };

    public void importRCPrefsSettings()
    {
        PrefsManager _prefs = PrefsManager.getInstance();

        int _vehicleControl = _prefs.getVehicleAccelerationModeIndex(1);
        int _sensitivity = _prefs.getGameSensitivityIndex(1);
        int _cameraType = _prefs.getGameCameraTypeIndex(0);

        Debug.Log("GameSettings : importRCPrefsSettings : vehicle control = " + _vehicleControl
                  + " sensitivity = " + _sensitivity + " camera type = " + _cameraType);

        ApplyRCCSettings(_vehicleControl, _sensitivity);
        ApplyCameraType(_cameraType);
    }

    private void ApplyRCCSettings(int _vehicleControl, int _sensitivity)
    {
        RCC_Settings _settings = RCC_Settings.Instance;
        if (!_settings)
        {
            Debug.LogError("GameSettings : ApplyRCCSettings : RCC_Settings.Instance == null");
            return;
        }

        if (_vehicleControl == 0)
        {
            _settings.accelerationMode = RCC_Settings.AccelerationMode.AUTOMATIC;
        }
        else
        {
            _settings.accelerationMode = RCC_Settings.AccelerationMode.MANUAL;
        }

        if (m_SensitivityValues != null && m_SensitivityValues.Length > 0)
        {
            int _index = Mathf.Clamp(_sensitivity, 0, m_SensitivityValues.Length - 1);
            _settings.gyroSensitivity = m_SensitivityValues[_index];
        }
    }

    /// <summary>
    /// The race camera may sit under a pivot that is still hidden (before the race starts), so
    /// the camera manager's racer pivot is searched too.
    /// </summary>
    private void ApplyCameraType(int _cameraType)
    {
        RCC_Camera.CameraMode _mode = _cameraType == 1 ? RCC_Camera.CameraMode.FPS : RCC_Camera.CameraMode.TPS;

        RCC_Camera _camera = FindObjectOfType<RCC_Camera>();
        if (!_camera && RCCameraManager.Instance && RCCameraManager.Instance.MainRacerCameraPivot)
        {
            RCC_Camera[] _cameras = RCCameraManager.Instance.MainRacerCameraPivot.GetComponentsInChildren<RCC_Camera>(true);
            if (_cameras.Length > 0)
            {
                _camera = _cameras[0];
            }
        }

        if (!_camera)
        {
            Debug.LogError("GameSettings : ApplyCameraType : RCC_Camera == null");
            return;
        }

        _camera.cameraMode = _mode;
    }

    private void Awake()
    {
        Instance = this;
    }
}
