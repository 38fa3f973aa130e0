/*
 * Connects six settings widgets to values stored through PrefsManager. RegisterEventCallBack gives
 * each widget two handlers. A Reset handler reads the stored value back into the widget. An
 * OnValueChange handler writes the user's choice back, and the music and volume handlers also pass
 * it to AudioManager. UnRegisterEventCallback removes only the value-change handlers; the Reset
 * lambdas stay attached. The empty OnEnable, OnDisable and Start call neither method, so another
 * caller must register before the widgets are used.
 */
using UnityEngine;

public class SettingManuManager : MonoBehaviour
{
    public RadialSlider m_MusicVolumeSlider;
    public RadialSlider m_FXVolumeSlider;
    public ToggleGroup m_CameraType;
    public ToggleGroup m_MusicType;
    public ToggleGroup m_Sencitivity;
    public ToggleGroup m_VehicleContol;

    public void OnEnable()
    {

    }
    public void OnDisable()
    {

    }
    void Start()
    {

    }

    /// <summary>
    /// Each call adds every handler again, so registering twice makes each change save twice. The
    /// Reset lambdas are anonymous and cannot be removed later.
    /// </summary>
    public void RegisterEventCallBack()
    {
        m_CameraType.Reset += () =>
        {
            m_CameraType.SelctedItem = PrefsManager.getInstance().getGameCameraTypeIndex(0);
        };
        m_CameraType.OnValueChange += SetCameraType;

        m_MusicType.Reset += () =>
        {
            m_MusicType.SelctedItem = PrefsManager.getInstance().getGameMusicTrackIndex(1);
        };
        m_MusicType.OnValueChange += SetMusicType;

        m_Sencitivity.Reset += () =>
        {
            m_Sencitivity.SelctedItem = PrefsManager.getInstance().getGameSensitivityIndex(1);
        };
        m_Sencitivity.OnValueChange += SetSensitivity;

        m_VehicleContol.Reset += () =>
        {
            m_VehicleContol.SelctedItem = PrefsManager.getInstance().getVehicleAccelerationModeIndex(1);
        };
        m_VehicleContol.OnValueChange += OnVehicleContolChange;

        m_MusicVolumeSlider.Reset += () =>
        {
            // Volumes are stored on a 0–10 scale and the slider uses 0–1, so a stored 5 shows as
            // 0.5.
            m_MusicVolumeSlider.Value = PrefsManager.getInstance().getGameMusicVolume(5.0f) / 10.0f;
        };
        m_MusicVolumeSlider.OnValueChange += OnMusicVolumeChange;

        m_FXVolumeSlider.Reset += () =>
        {
            // The same scaling applies here, so a stored 3 shows as 0.3 on the effects slider.
            m_FXVolumeSlider.Value = PrefsManager.getInstance().getGameFxVolume(3.0f) / 10.0f;
        };
        m_FXVolumeSlider.OnValueChange += OnFXVolumeChange;
    }

    public void UnRegisterEventCallback()
    {
        m_CameraType.OnValueChange -= SetCameraType;
        m_MusicType.OnValueChange -= SetMusicType;
        m_Sencitivity.OnValueChange -= SetSensitivity;
        m_VehicleContol.OnValueChange -= OnVehicleContolChange;
        m_MusicVolumeSlider.OnValueChange -= OnMusicVolumeChange;
        m_FXVolumeSlider.OnValueChange -= OnFXVolumeChange;
    }

    public void OnMusicVolumeChange(float Value)
    {
        // This is the inverse of the Reset scaling: a slider value of 0.7 is stored as 7, while
        // AudioManager receives the unscaled 0.7.
        PrefsManager.getInstance().setGameMusicVolume(Value * 10);
        AudioManager.I.SetMusicVolume(Value);
    }

    public void OnFXVolumeChange(float Value)
    {
        PrefsManager.getInstance().setGameFxVolume(Value * 10);
        AudioManager.I.SetSFXVolume(Value);
    }

    public void OnVehicleContolChange(int value)
    {
        PrefsManager.getInstance().setVehicleAccelerationModeIndex(value);
    }

    public void SetSensitivity(int value)
    {
        PrefsManager.getInstance().setGameSensitivityIndex(value);
    }

    public void SetCameraType(int value)
    {
        PrefsManager.getInstance().setGameCameraTypeIndex(value);
    }

    public void SetMusicType(int value)
    {
        PrefsManager.getInstance().setGameMusicTrackIndex(value);
        // The same track index is both saved and applied at once as the background music.
        AudioManager.I.SetBGMusic(value);
    }
}
