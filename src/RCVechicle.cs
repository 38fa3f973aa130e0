/*
 * Asset describing a selectable vehicle: name, unlock costs, prefab and AI prefabs. Its stat
 * properties read the prefab's RCC_CarControllerV3, cached on first access, and return 0 when no
 * controller is found.
 */
using UnityEngine;

public class RCVechicle : ScriptableObject {

	public string Name = " ";
	public  int UnlockCredits;
	public int CarID;
	public GameObject Prefab;
	public Color m_Color;
	public GameObject[] AIPrefabs;

	public VechicleType Type;

	public int UnlockRacePoints;

	private RCC_CarControllerV3 m_CarController;
	private RHCHovercraftController m_HovercraftController;

	public RCVechicle()
	{
		// Overrides the field initializer's value for Name.
		Name = "Vechicle Name";
		Prefab = null;
	}

	public RCC_CarControllerV3 CarController 
	{
		get
		{
			if(m_CarController == null)
			{
				if(Prefab != null)
				{
					m_CarController = Prefab.GetComponent<RCC_CarControllerV3>();
				}
			}
			// With no Prefab the getter logs and returns null even if a controller was cached
			// earlier.
			if(Prefab == null)
			{
				Debug.LogError("Please Update RCVechicleType");
				return null;
			}
			return m_CarController;
		}
	}

	public RHCHovercraftController HovercraftController 
	{
		get
		{
			if(m_HovercraftController == null)
			{
				if(Prefab != null)
				{
					m_HovercraftController = Prefab.GetComponent<RHCHovercraftController>();
				}
			}
			if(Prefab == null)
			{
				Debug.LogError("Please Update RCVechicleType");
				return null;
			}
			return m_HovercraftController;
		}
	}

	public float  TopSpeed
	{
		get
		{
			float returnValue = 0;

			// Both branches read maxspeed, so Type does not change the result.
			switch(Type)
			{
				case VechicleType.RACECAR:

					if(CarController!=null)
					{
						returnValue = CarController.maxspeed;
						
					}
					break;

				default:

					if(CarController!=null)
					{
						returnValue = CarController.maxspeed;
					}
					break;
			}
			return returnValue;
		}
	}

	public float Power
	{
		get
		{
			if( CarController!=null)
			{
				// Example: 7000 maxEngineRPM and 600 engineTorque give 4,200,000 / 63025 ≈ 66.6,
				// rounded to 67.
				return Mathf.RoundToInt((CarController.maxEngineRPM * CarController.engineTorque)/63025);
			}
			
			return 0;
		}
	}

	public float Handling
	{
		get
		{
			if(CarController!=null)
					return CarController.ESPThreshold+CarController.ABSThreshold+CarController.TCSThreshold+CarController.steerHelperStrength;

			return 0;
		}
	}

	public float Acceleration
	{
		get
		{
			if(CarController!=null)
			{
				if( CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.RWD ) 
				{
					// Lower torque gives a larger value; with torque 600, RWD gives 18000 / 600 *
					// 0.8 = 24, AWD 6 and any other type 18.
					return (float)System.Math.Round(( 18000f / CarController.engineTorque * 0.8f ) ,2);
				}
				else if(CarController._wheelTypeChoise == RCC_CarControllerV3.WheelType.AWD ) 
				{	
					return (float)System.Math.Round(( 18000f / CarController.engineTorque * 0.2f ) ,2);
				}
				else
				{
					return (float)System.Math.Round(( 18000f / CarController.engineTorque * 0.6f ),2);
				}
			}

			return 0;
		}
	}
}
