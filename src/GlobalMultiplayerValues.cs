using UnityEngine;

public class GlobalMultiplayerValues : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene loads; the lobby writes it and the car scripts read it in
    /// Awake.
    /// </summary>
    public static bool IsMultiplayer = false;
	public static bool isVRModeEnable;
	public static RCVechicleType SelectedVehilce;
	public static Color SelectedBodyColor;
	
	//parameters for use from level cube (instance prefabs VehiclePlatform)
	//and auto stop
	//5 may 2015
	//it is locked value how do game know which level was choised and run
	#region global multiplayer to controll other classies
	public static bool m_IsGameWas = false;
	private static WeatherParticles m_CurrentLevelWeatherParticles;
	public static bool _isParticlesSetedFromSelection = false;
	private static bool m_SandStormParticlesEnabled = false;
	#endregion

	#region global multiplayer to controll other classies
	/// <summary>
	/// Sets the selection flag along with the values; nothing in this class clears it, so it stays
	/// true once set.
	/// </summary>
	public static void SetWeatherParticles(WeatherParticles _type, bool _dustStormEnabled)
	{
		m_CurrentLevelWeatherParticles = _type;
		_isParticlesSetedFromSelection = true;
		m_SandStormParticlesEnabled = _dustStormEnabled;
	}
	
	public static bool GetIsSetedFromLvlSelection()
	{
		return _isParticlesSetedFromSelection;
	}
	
	public static WeatherParticles GetWeatherParticles()
	{
		return m_CurrentLevelWeatherParticles;
	}
	
	public static bool GetDustStormEnabled()
	{
		return m_SandStormParticlesEnabled;
	}

	#endregion
}
