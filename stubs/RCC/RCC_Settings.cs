// Stand-in for the Realistic Car Controller asset's settings (plain kinematic car; see README).
// Instance is the asset the host registered as Resources "RCC_Settings", else one made on first use.
using UnityEngine;

public class RCC_Settings : ScriptableObject
{
    public enum AccelerationMode { AUTOMATIC, MANUAL }

    public AccelerationMode accelerationMode;
    // Tilt steering sensitivity; held only (the stand-in has no tilt input).
    public float gyroSensitivity = 2.5f;

    private static RCC_Settings s_Made;

    public static RCC_Settings Instance
    {
        get
        {
            RCC_Settings registered = Resources.Load("RCC_Settings") as RCC_Settings;
            if (registered != null)
            {
                return registered;
            }
            if (s_Made == null)
            {
                s_Made = CreateInstance<RCC_Settings>();
            }
            return s_Made;
        }
    }
}
