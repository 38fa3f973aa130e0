/*
 * Stores vehicle definitions as an asset, grouped by VechicleType, and looks them up by id and
 * type. Each lookup scans in order and returns the first match. A miss returns the first vehicle
 * of the first group instead of null, so the list needs at least one group holding at least one
 * vehicle.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VehiclesList
{
	[SerializeField]
	public VechicleType type;

	[SerializeField]
	public List <RCVechicleType> Vechicles;

	public VehiclesList(VechicleType type, List <RCVechicleType> Vechicles)
	{
		this.type = type;
		this.Vechicles = Vechicles;
	}
}

[System.Serializable]
public class RCVehiclesList: ScriptableObject {
	[SerializeField]
	public List<VehiclesList> m_VehiclesList;

	/// <summary>
	/// Only groups of the given type are searched, so an id that exists under another type still
	/// falls back to the default vehicle.
	/// </summary>
	public RCVechicleType GetRCVehicle(int Id, VechicleType type)
	{
		foreach(VehiclesList vehicles in m_VehiclesList)		
		{
			if(vehicles.type == type)
			{
				foreach (RCVechicleType vehicle in vehicles.Vechicles)
				{
					if (vehicle.CarID == Id)
						return vehicle;
				}
			}
		}
		return m_VehiclesList[0].Vechicles[0];
	}

	/// <summary>
	/// Searches every group. If the same id appears under more than one type, the earliest group
	/// wins.
	/// </summary>
	public RCVechicleType GetRCVehicleByID(int Id)
	{
		foreach (VehiclesList vehicles in m_VehiclesList)
		{
			foreach (RCVechicleType vehicle in vehicles.Vechicles)
			{
				if (vehicle.CarID == Id)
					return vehicle;
			}
		}
		return m_VehiclesList[0].Vechicles[0];
	}

	/// <summary>
	/// Matches on both Type and CarID and returns the instance stored in the asset, not the
	/// argument.
	/// </summary>
	public RCVechicleType GetRCVehicle(RCVechicleType vehicle)
	{
		foreach(VehiclesList vehicles in m_VehiclesList)		
		{
			if(vehicles.type == vehicle.Type)
			{
				foreach (RCVechicleType v in vehicles.Vechicles)
				{
					if (v.CarID == vehicle.CarID)
						return v;
				}
			}
		}
		return m_VehiclesList[0].Vechicles[0];
	}

	/// <summary>
	/// Returns the size of the first group whose type matches, or 0 when no group matches.
	/// </summary>
	public int GetVehicleTypeCount(RCVechicleType vehicle)
	{
		foreach(VehiclesList vehicles in m_VehiclesList)		
		{
			if(vehicles.type == vehicle.Type)
			{
				return vehicles.Vechicles.Count;
			}
		}
		return 0;
	}

	public int GetVehicleTypeCount(VechicleType type)
	{
		foreach(VehiclesList vehicles in m_VehiclesList)		
		{
			if(vehicles.type == type)
			{
				return vehicles.Vechicles.Count;
			}
		}
		return 0;
	}

}
