/*
 * Holds inspector references for a vehicle selection screen: vehicle objects, name and lock texts,
 * unlock and navigation buttons, and four stat bars. Awake publishes the component through the
 * static Instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CarSelectionMenuManager : MonoBehaviour
{
    public GameObject[] m_Vehicles;
    int m_selectedVehicleIndex;
    public Text m_VehicleNameText;

    /// <summary>
    /// Set on every Awake with no duplicate check, so the most recently woken instance wins.
    /// Nothing here clears it when the object is destroyed.
    /// </summary>
    public static CarSelectionMenuManager Instance;

    private RaceCityVehicleManager m_RaceCityVehicleManager;
    public GameObject m_VehicleIsLockedLayer;
    public Text m_VehicleLockInfoText;
    private RCVechicleType m_CurentVehicleType;
    private static string unlockVehicleInfoMessage = "UNLOCK THE VEHICLE WITH ";
    /// <summary>
    /// Fixed text used to tell the player how vehicles become unlocked.
    /// </summary>
    private static string vehicleLockInfoMessage = "WIN MORE MUDRA AND SKILL POINTS TO UNLOCK THE VEHICLE!";

    public GameObject EditorPanel;

    public GameObject m_VehicleIsreadyForUnlockScreen;
    public Text unlockCreditsText;
    public Button m_UnlockNowButton;

    public GameObject m_VehicleSelectionInfoScreen;
    public Button m_NextButton;
    public Button m_PrevButton;

    public Button m_backButton;
    public GameObject m_backButtonGameObject;

    public Button m_GoRaceButton;
    public GameObject m_GoRaceButtonGameObject;

    public EnergyBarHelper m_VehicleTopSpeedEnergyBar;
    public EnergyBarHelper m_VehicleAccelerationEnergyBar;
    public EnergyBarHelper m_VehicleMaxPowerEnergyBar;
    public EnergyBarHelper m_VehicleHandlingEnergyBar;

    private ToastScreen m_NetworkToastInfo;

    private List<GameObject> displayVehiclesList;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
    }

    

}
