// Stand-in for the Realistic Car Controller asset's dashboard inputs (plain kinematic car; with the
// game's own addition Instance; see README). It keeps the player's car, which RCC_Camera follows,
// and, as the asset's dashboard does, shows the car's speed on its speed label (KMHLabel).
using UnityEngine;
using UnityEngine.UI;

public class RCC_DashboardInputs : MonoBehaviour
{
    public static RCC_DashboardInputs Instance;

    public Text KMHLabel;

    internal RCC_CarControllerV3 vehicle;

    private void Awake()
    {
        Instance = this;
    }

    public void SetVehicle(RCC_CarControllerV3 car)
    {
        vehicle = car;
    }

    private void Update()
    {
        if (vehicle == null)
        {
            return;
        }
        if (KMHLabel != null)
        {
            KMHLabel.text = Mathf.RoundToInt(Mathf.Abs(vehicle.speed)) + " km/h";
        }
    }
}
