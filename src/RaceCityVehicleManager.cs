using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Race city vehicle manager.
/// Its a wrapper class to access the race city vehicle list and prefs manager for vehicle  unlock/locked state,color
/// </summary>

public class RaceCityVehicleManager {

	VehiclePrefsDataManager m_VehiclePrefsManager;
	List<solneNiaPrefsVehicle> m_RaceCityVehiclesList;			//Current Race city vehicle list

	RCVehiclesList m_RCVehicleList;								//rccVehicleLIst 

	static RaceCityVehicleManager vehicleManagerInstance = null;


	/// <summary>
	/// init
	/// </summary>
	private RaceCityVehicleManager ()
	{
		// Loaded before OnApplicationUpdated, because rebuilding the vehicle prefs needs this
		// list.
		m_RCVehicleList = Resources.Load ("RCVehicle List") as RCVehiclesList;
		m_VehiclePrefsManager = VehiclePrefsDataManager.Instance;
		// After an update the vehicle list is rebuilt here, and LoadRaceCityVehiclesData then
		// reads it back from prefs.
		OnApplicationUpdated ();
		LoadRaceCityVehiclesData ();
	}

	/// <summary>
	/// Gets the instance.
	/// </summary>
	/// <returns>The instance.</returns>
	public static RaceCityVehicleManager getinstance ()
	{
		if (vehicleManagerInstance == null) {
			vehicleManagerInstance = new RaceCityVehicleManager ();
		}
		return vehicleManagerInstance;
	}


	/// <summary>
	/// Applications the updated.
	/// create default prefs data if version mismatch
	/// </summary>
	void OnApplicationUpdated ()
	{
		if (Application.version.Equals (PrefsManager.getInstance ().getVehiclePrefsVersion ("0"))) {
			// Version number same. App not updated
		} else {
			Debug.Log ("===Application Updated. Updating Prefs data...====");

			CreateVehiclePrefsData (true, 0);

			PrefsManager.getInstance ().setVehiclePrefsVersion (Application.version);
		}
	}


	/// <summary>
	/// Loads the race city vehicles data.
	/// if vehicles data exists in prefs then load that else create default info
	/// </summary>
	void LoadRaceCityVehiclesData ()
	{
		if (m_VehiclePrefsManager.isRaceCityVehiclesPrefsExist()) {
			m_RaceCityVehiclesList = m_VehiclePrefsManager.getRaceCityVehiclesList ();
		} else {
			CreateVehiclePrefsData (true, 0);
		}
	}

	/// <summary>
	/// Creates the vehicle prefs data.
	/// </summary>
	/// <param name="unlockDefaultvehicle">If set to <c>true</c> unlock default vehicle.</param>
	/// <param name="defaultVehicleID">Default vehicle I.</param>
	void CreateVehiclePrefsData (bool unlockDefaultvehicle, int defaultVehicleID)
	{
		if (m_VehiclePrefsManager != null && m_RCVehicleList != null) {
			List<solneNiaPrefsVehicle> _RaceCityVehicles = new List<solneNiaPrefsVehicle> ();
			RCVechicle _RccVehicle;
			solneNiaPrefsVehicle _RCvehicle;
			// One array is reused for every vehicle, so each solneNiaPrefsVehicle is handed the
			// same instance.
			int[] unlockPrices = new int[2];
			int vehicleIndex = 0;
			bool lockState = true;
			foreach (var vehicles in m_RCVehicleList.m_VehiclesList) {
				foreach (var singleVehicle in vehicles.Vechicles) {
					if (singleVehicle != null) {
						lockState = true;
						if (singleVehicle.CarID == defaultVehicleID || singleVehicle.UnlockCredits<=0|| m_VehiclePrefsManager.isVehicleUnlocked(singleVehicle.CarID)) {
							lockState = false;
						}
						unlockPrices [0] = singleVehicle.UnlockCredits;
						// The second price is twice the base: 500 credits gives 1000.
						unlockPrices [1] = 2 * singleVehicle.UnlockCredits;
						_RCvehicle = new solneNiaPrefsVehicle (singleVehicle.CarID, singleVehicle.Name, lockState, 0, singleVehicle.UnlockCredits, 1, unlockPrices, 0.0f,Color.cyan);
						_RaceCityVehicles.Add (_RCvehicle);
					}
					vehicleIndex++;
				}
			}
			m_RaceCityVehiclesList = _RaceCityVehicles;
			m_VehiclePrefsManager.setRaceCityVehiclesList (_RaceCityVehicles, true);
		}
	}

	/// <summary>
	/// Gets the RC vehicle in prefs.
	/// </summary>
	/// <returns>The RC vehicle in prefs.</returns>
	/// <param name="vehicleID">Vehicle I.</param>
	public solneNiaPrefsVehicle getRCVehicleInPrefs (int vehicleID)
	{

		if (m_RaceCityVehiclesList != null && m_RaceCityVehiclesList.Count > 0) {
			foreach (solneNiaPrefsVehicle singleVehicle in m_RaceCityVehiclesList) {
				if (singleVehicle.m_RaceCityVehicleID == vehicleID) {
					return singleVehicle;
				}
			}
		}
		return null;

	}

	/// <summary>
	/// Gets the type of the RC vehicle at.
	/// </summary>
	/// <returns>The RC vehicle type at.</returns>
	/// <param name="vehicleID">Vehicle I.</param>
	public RCVechicleType getRCVehicleTypeAt (int vehicleID)
	{
		RCVechicleType _vehicle = null;
		if (m_RCVehicleList != null) {
			_vehicle = m_RCVehicleList.GetRCVehicleByID (vehicleID);
		}
		return _vehicle;
	}

	/// <summary>
	/// Gets the RC vehicle list.
	/// </summary>
	/// <returns>The RC vehicle list.</returns>
	public RCVehiclesList getRCVehicleList ()
	{
		return m_RCVehicleList;
	}


	/// <summary>
	/// Updates the vehicle unlock state.
	/// </summary>
	/// <param name="vehicleID">Vehicle I.</param>
	/// <param name="isLocked">If set to <c>true</c> is locked.</param>
	public void updateVehicleUnlockState (int vehicleID, bool isLocked)
	{
		if (m_VehiclePrefsManager != null) {
			m_VehiclePrefsManager.updateRaceCityVehicleLockState (vehicleID, isLocked, false, true);
		}
	}

	/// <summary>
	/// Determines if is vehicle unlocked the specified vehicleID.
	/// </summary>
	/// <returns><c>true</c> if is vehicle unlocked the specified vehicleID; otherwise, <c>false</c>.</returns>
	/// <param name="vehicleID">Vehicle I.</param>
	public bool isvehicleUnlocked (int vehicleID)
	{
		if (m_VehiclePrefsManager != null) {
			return m_VehiclePrefsManager.isVehicleUnlocked (vehicleID);

		}
		return false;
	}

	/// <summary>
	/// Gets the vehicle body color.
	/// </summary>
	/// <returns>The vehicle body color.</returns>
	/// <param name="vehicleID">Vehicle I.</param>
	public Color GetVehicleBodyColor (int vehicleID)
	{
		if (m_VehiclePrefsManager != null) {
			return m_VehiclePrefsManager.GetVehicleBodyColor (vehicleID);

		}
		return Color.white;

	}

	/// <summary>
	/// Updates the body color.
	/// </summary>
	/// <param name="vehicleID">Vehicle I.</param>
	/// <param name="color">Color.</param>
	public void UpdateBodyColor (int vehicleID, Color color)
	{
		if (m_VehiclePrefsManager != null) {
			m_VehiclePrefsManager.updateRaceCityVehicleBodyColor (vehicleID, color);

		}

	}
}
