// Stand-in for the Realistic Car Controller asset's mobile buttons (plain kinematic car; with the
// game's own additions Instance, Get*value, RegistrateMainCar, HandBrakesPress/Release; see README).
// The pressed buttons give the player car's gas / brake / handbrake (0 or 1).
using UnityEngine;

public class RCC_MobileButtons : MonoBehaviour
{
    public static RCC_MobileButtons Instance;

    // The car the buttons drive; until one is registered they drive any player car.
    internal RCC_CarControllerV3 mainCar;
    private float m_Gas;
    private float m_Brake;
    private float m_HandBrake;

    private void Awake()
    {
        Instance = this;
    }

    public void RegistrateMainCar(RCC_CarControllerV3 car)
    {
        mainCar = car;
    }

    public float GetGasValue()
    {
        return m_Gas;
    }

    public float GetBrakevalue()
    {
        return m_Brake;
    }

    public float GetHandBrakevalue()
    {
        return m_HandBrake;
    }

    public void OnGasPressed()
    {
        m_Gas = 1f;
    }

    public void OnGasReleased()
    {
        m_Gas = 0f;
    }

    public void OnBrakePressed()
    {
        m_Brake = 1f;
    }

    public void OnBrakeReleased()
    {
        m_Brake = 0f;
    }

    public void HandBrakesPress()
    {
        m_HandBrake = 1f;
    }

    public void HandBrakeRelease()
    {
        m_HandBrake = 0f;
    }
}
