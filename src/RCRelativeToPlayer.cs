/*
 * Tunes an AI car by difficulty level. Start subscribes to MainRacerEnter, applies the level's max
 * speed and gear-shift delay to the car's controller, and tints a child RCVehicleBody with a
 * random palette color. When the main racer enters, the car keeps references to that racer's
 * controller and checkpoint counter, sets its own steer helper to 1 and applies the level again.
 * Update only copies the controller's speed into the public speed field.
 */
using UnityEngine;

public class RCRelativeToPlayer : MonoBehaviour 
{
	public Transform m_MainRacer;
	private RCC_CarControllerV3 m_RCCCarController;
	private RCC_CarControllerV3 m_RCCCarControllerMainRacer;
	private RCCheckPointCounter m_RCCheckPointCounter;
	private RCCheckPointCounter m_RCCheckPointCounterMainRacer;
	private float MaxSpeed;

	private float SpeedDecreareRange = 10.0f;
	private float SpeedIncreaseRange = 10.0f;
	private float SpeedDifrrenceRange;
	/// <summary>
	/// Level1 is 1, so the default value 0 matches no case in AdjestToDifficultyLevel and leaves
	/// the controller untouched; Count is 9 and also matches none.
	/// </summary>
	public enum DifficultyLevel {Level1= 1 , Level2, Level3 ,level4 ,level5 ,level6 ,level7 ,level8, Count };
	public DifficultyLevel m_DifficultyLevel;

	private float MinimumSpeed;
	public float speed;

	private float boostInput = 5.0f;



	private void Start ()
	{

		RCEventHandler.MainRacerEnter+= OnMainRacerEnter;

		m_RCCCarController = GetComponent<RCC_CarControllerV3>();
		AdjestToDifficultyLevel (m_DifficultyLevel);
		m_RCCheckPointCounter = GetComponent<RCCheckPointCounter>();
		ColorPalette palette = Resources.Load("ColorPalette") as ColorPalette;
		// Random.Range with ints excludes the upper bound, so any palette index from 0 to Length -
		// 1 can be picked.
		if(GetComponentInChildren<RCVehicleBody>()!=null)
			GetComponentInChildren<RCVehicleBody>().GetComponent<MeshRenderer>().material.color = palette.colors[Random.Range(0,palette.colors.Length)];
	}
	
	private void OnMainRacerEnter(Transform Racer)
	{
		m_MainRacer = Racer;
		// Needs m_RCCCarController, which Start assigns after subscribing; an event raised
		// before that finds it null.
		m_RCCCarController.steerHelperStrength = 1.0f;
		m_RCCCarControllerMainRacer = Racer.GetComponent<RCC_CarControllerV3>();
		m_RCCheckPointCounterMainRacer = Racer.GetComponent<RCCheckPointCounter>();
		if(m_RCCCarControllerMainRacer == null)
		{
			return;
		}
		// Every listed level assigns MaxSpeed, so the main racer's value read here survives only
		// when the level matches no case.
		MaxSpeed = m_RCCCarControllerMainRacer.maxspeed;

		AdjestToDifficultyLevel(m_DifficultyLevel);
	}

	private void OnDestroy ()
	{
		RCEventHandler.MainRacerEnter-= OnMainRacerEnter;
	}

	private void Update ()
	{
		if(m_RCCCarController == null )
		{
			return;
		}
		speed = m_RCCCarController.speed;
	}

	/// <summary>
	/// Each case stores per-level speed ranges, boost input and minimum speed in fields, and writes
	/// maxspeed into the controller, plus gearShiftingDelay for levels up to 6. Example: Level3
	/// sets maxspeed 300 and gearShiftingDelay 0.3.
	/// </summary>
	public void AdjestToDifficultyLevel(DifficultyLevel Level) 
	{
		switch (Level) 
		{
			case DifficultyLevel.Level1:
			SpeedDecreareRange = 10.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 3.0f;
			boostInput = 2.0f;
			MinimumSpeed = 100.0f;
			m_RCCCarController.gearShiftingDelay = 0.4f ;
			MaxSpeed = 240.0f;
			m_RCCCarController.maxspeed = MaxSpeed;


			break;

		case DifficultyLevel.Level2:
			SpeedDecreareRange = 10.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 4.0f;
			boostInput = 3.0f;
			MinimumSpeed = 120.0f;
			m_RCCCarController.gearShiftingDelay = 0.3f ;
			MaxSpeed = 280.0f;
			m_RCCCarController.maxspeed = MaxSpeed;

			break;

		case DifficultyLevel.Level3:
			SpeedDecreareRange = 10.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 5.0f;
			boostInput = 4.0f;
			MinimumSpeed = 130.0f;
			m_RCCCarController.gearShiftingDelay = 0.3f ;
			MaxSpeed = 300.0f;
			m_RCCCarController.maxspeed = MaxSpeed;

			break;

		case DifficultyLevel.level4:
			SpeedDecreareRange = 8.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 6.0f;
			boostInput = 6.0f;
			MinimumSpeed = 140.0f;
			m_RCCCarController.gearShiftingDelay = 0.2f ;
			MaxSpeed = 320.0f;
			m_RCCCarController.maxspeed = MaxSpeed;


			break;

		case DifficultyLevel.level5:
		{
			SpeedDecreareRange = 7.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 7.0f;
			boostInput = 8.0f;
			MinimumSpeed = 150.0f;
			// Rolled anew on each call, so the second call from OnMainRacerEnter can pick a
			// different delay than Start did.
			float t1 = Random.Range(0.1f, 0.5f);
			m_RCCCarController.gearShiftingDelay = t1;
			MaxSpeed = 360.0f;
			m_RCCCarController.maxspeed = MaxSpeed;

		}
			break;

		case DifficultyLevel.level6:
		{
			SpeedDecreareRange = 6.0f;
			SpeedIncreaseRange = 10.0f;
			SpeedDifrrenceRange = 8.0f;
			boostInput = 10.0f;
			MinimumSpeed = 160.0f;
			float t1 = Random.Range(0.1f, 0.3f);
			m_RCCCarController.gearShiftingDelay = t1;
			MaxSpeed = 380.0f;
			m_RCCCarController.maxspeed = MaxSpeed;

		}
			break;

		// Levels 7 and 8 leave gearShiftingDelay at whatever value the controller already has.
		case DifficultyLevel.level7:
			SpeedDecreareRange = 5.0f;
			SpeedIncreaseRange = 13.0f;
			SpeedDifrrenceRange = 9.0f;
			boostInput = 12.0f;
			MinimumSpeed = 170.0f; 
			MaxSpeed = 400.0f;
			m_RCCCarController.maxspeed = MaxSpeed;
			
			break;

		case DifficultyLevel.level8:
			SpeedDecreareRange = 5.0f;
			SpeedIncreaseRange = 15.0f;
			SpeedDifrrenceRange = 15.0f;
			boostInput = 15.0f;
			MinimumSpeed = 180.0f;
			MaxSpeed = 440.0f;
			m_RCCCarController.maxspeed = MaxSpeed;
			
			break;

		}
	}
}
