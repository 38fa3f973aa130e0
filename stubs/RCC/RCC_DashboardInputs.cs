// Stand-in for the Realistic Car Controller asset's dashboard inputs (plain kinematic car; with the
// game's own addition Instance; see README). It keeps the player's car, which RCC_Camera follows.
using UnityEngine;

public class RCC_DashboardInputs : MonoBehaviour
{
    public static RCC_DashboardInputs Instance;

    internal RCC_CarControllerV3 vehicle;

    private void Awake()
    {
        Instance = this;
    }

    public void SetVehicle(RCC_CarControllerV3 car)
    {
        vehicle = car;
    }
}
