/*
 * Sets up a single-player race from the level chosen in
 * solneNiaGlobalLevelDefinition.selectedLevel. Awake reads the level's difficulty and scene
 * settings, falling back to field defaults when no level is selected, and pushes laps, AI racer
 * count and direction into the game manager and initializer. Start spawns the level's scene
 * prefabs, gathers every waypoint in the scene and places traffic on random waypoints. Two static
 * race events are hooked in Start. When the player arrives, its transform goes to the traffic
 * manager. When the race starts, one AiCarDefinition is built from the player's skill and applied
 * to each AI car registered so far.
 */
using UnityEngine;
using System.Collections.Generic;
using System;


/// <summary>
/// Per-level race setup, driven by solneNiaGlobalLevelDefinition.selectedLevel. Awake copies level
/// values into the game manager and initializer, Start spawns scene props and traffic, and
/// StartRace scales the registered AI cars to the player's skill.
/// </summary>
public class LevelDefinitionManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake, so it is already available to other objects' Start methods, which Unity runs
	/// after the Awake calls of a loaded scene.
	/// </summary>
	public static LevelDefinitionManager Instance;
	/// <summary>
	/// Inspector fallback values. GetAiExpertize and GetAiCarCount overwrite them with the level's
	/// values whenever a level is selected.
	/// </summary>
	public int m_AiExpertise;
	public int m_AiCarsCount;
	public Transform m_MainRacerTransform;
    private TrafficVehicleManager m_TrafficManager;
	private RCGameManager m_GameManager;
	private RCGameIntializer m_GameInitializer;


	[Header("Debug: autofill")]
	public List<Transform> sceneWayPoints;
	public Level_Direction m_LevelDirection;
    /// <summary>
    /// Fallback lap count used when no level is selected. Awake copies it into the game manager in
    /// either case.
    /// </summary>
    int m_NoOflaps = 2;
    /// <summary>
    /// This is a divisor, not a percentage. With 4, every fourth traffic car (indices 3, 7, 11 and
    /// so on) goes forward, which is 25 percent.
    /// </summary>
    int m_ForwardTrafficPercentage = 4;
    /// <summary>
    /// Traffic car count derived from the level's density. It stays 0 when no level is selected.
    /// </summary>
    private int m_NoOfNonRacers ;
	private bool isForwardTrafficEnabled;
	/// <summary>
	/// Fallback AI racer count handed to the initializer when no level is selected.
	/// </summary>
	int m_noOfAIRacers = 10;

	private Level_Challenge m_Challenge;
	private GameObject[] m_SceneGameObjects;

	[Header("Debug Intsanced Ais:")]
	public List<AiCarDependValues> m_ListOfAiCars;
	


	/// <summary>
	/// Flattens the waypoints of every RCC_AIWaypointsContainer in the scene into one list,
	/// container by container, keeping each container's own order. Traffic placement indexes into
	/// this list, so it has to be filled before InstantiateNonRacerAIs runs.
	/// </summary>
	void getWayPoints ()
	{
		sceneWayPoints = new List<Transform> ();
		RCC_AIWaypointsContainer[] m_WayPointsContainers = GameObject.FindObjectsOfType<RCC_AIWaypointsContainer> ();
		if (m_WayPointsContainers != null) {
			foreach (var wayPointContainer in m_WayPointsContainers) {
				foreach (var wayPoints in wayPointContainer.waypoints) {
					sceneWayPoints.Add (wayPoints);
				}
			}
		} else {
			Debug.LogError ("==No Way Point Containers in scene==");
		}

	}

	/// <summary>
	/// Handler for the main racer entering. It stores the racer for AI scaling and hands it to the
	/// traffic manager, whose distance culling does nothing until it has a player.
	/// </summary>
	void OnMainPlayerInstantiated(Transform mainRacer){
		m_MainRacerTransform = mainRacer;
		if (m_TrafficManager != null) {
			m_TrafficManager.PlayerTransform = m_MainRacerTransform;
		}
	}

	/// <summary>
	/// Race start handler. AI cars are only tuned if the main racer arrived before this event;
	/// otherwise it logs an error and leaves them unchanged.
	/// </summary>
	void RCEventHandler_StartRace ()
	{
		if (m_MainRacerTransform == null) {
			Debug.LogError ("LevelDefinitionManager : RCEventHandler_StartRace : m_MainRacerTransform == null. Cant calculate AI definition");
			return;
		} else {
			CalculateAiDefinition (m_MainRacerTransform);
		}

	}

    /// <summary>
    /// Spawns traffic only in single player, only with a selected level that has traffic prefabs,
    /// and only when forward traffic, reverse traffic or hot pursuit is enabled.
    /// </summary>
    void InstantiateNonRacerAIs ()
	{

		if (GlobalMultiplayerValues.IsMultiplayer) {
			return;
		}

		solneNiaLevel m_currentSelectedLevel = solneNiaGlobalLevelDefinition.selectedLevel;
		if (m_currentSelectedLevel == null) {
			Debug.LogError ("LevelDefinitionManager : InstantiateNonRacerAIs  currentSelectedLevel == null  !!! NEED CHECK !!! ");
			return;

		}

		if (m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.NonRacerVehicles.Length == 0) {
			return;
		}

        if ((!m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.addForwardTraffic) &&	(!m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.addReverseTraffic) 
            && (!m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.isHotPursuit))
        {
            return;
        }

        GameObject[] Traffic = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.NonRacerVehicles;
        List<int> randomWayPointIndexes = getRandomWayPointIndexes();
        bool isForwardTraffic = false;
        // Each car gets its own random waypoint, and prefabs are reused in turn. With 3 prefabs
        // and 10 cars, car index 4 uses prefab 1 (4 % 3).
        for (int TrafficIndex = 0; TrafficIndex < m_NoOfNonRacers; TrafficIndex++)
        {
            isForwardTraffic = false;
            // A car goes forward only when the level enables forward traffic and its 1-based
            // number is a multiple of m_ForwardTrafficPercentage. Every other car is spawned as
            // reverse traffic.
            if (isForwardTrafficEnabled && ((TrafficIndex + 1) % m_ForwardTrafficPercentage == 0))
            {
                isForwardTraffic = true;
            }
            if (m_TrafficManager != null)
            {
                m_TrafficManager.instantiateTraffic(Traffic[TrafficIndex % Traffic.Length], sceneWayPoints[randomWayPointIndexes[TrafficIndex]], isForwardTraffic);
            }

        }
    }

	/// <summary>
	/// Maps traffic density to a car count. The same count sets how many distinct random waypoints
	/// getRandomWayPointIndexes has to draw.
	/// </summary>
	int getTrafficNumber (Level_TrafficDensity trafficDensity)
	{
		switch (trafficDensity) {
		case Level_TrafficDensity.NILL:
			return 0;
		case Level_TrafficDensity.LOW:
			return 5;
		case Level_TrafficDensity.MEDIUM:
			return 10;
		case Level_TrafficDensity.HIGH:
			return 20;
		default :
			return 0;
		}
	}
	/// <summary>
	/// Turns the player's saved skill into one scaling factor and applies it to every AI car
	/// registered so far. Skill is clamped to 0..100 and divided by 100. Skill 60 gives a factor of
	/// 0.6, which AiCarDefinition turns into 1.3x max speed, 1.42x torque and a 0.52x gear shift
	/// delay. Cars registered after this call are not tuned.
	/// </summary>
	void CalculateAiDefinition(Transform _mainCar){
		
		Debug.Log ("LevelDefinitionManager : CalculateAiValues ...");
		RCC_CarControllerV3 _mainPlayerCarCtrl = _mainCar.GetComponent<RCC_CarControllerV3> ();
		float playerSkill = GetCurrentPlayerSkill();
		float aiExpertize_max = (float)GetAiExpertize ();
		int maxOfAiCars = GetAiCarCount ();

		if (playerSkill <0) {
			playerSkill= 0;
			Debug.LogError ("SKILL <0 !!!");
		}
		if (playerSkill >100) {
			playerSkill= 100;
			Debug.LogError ("SKILL >100 !!!");
		}

		float _main_aidefinition_00 =  (playerSkill/100);
		float _main_aidefinition_Val  = 0;

		_main_aidefinition_Val += _main_aidefinition_00;

		AiCarDefinition m_AiDefiniton = new AiCarDefinition (_mainPlayerCarCtrl, _main_aidefinition_00);

		foreach (var _aiCar in m_ListOfAiCars) {
			_aiCar.ApplyDefinition (m_AiDefiniton,true);
		}

	}
	/// <summary>
	/// Returns the level's AI expertise and caches it in m_AiExpertise. With no selected level it
	/// returns the inspector value instead.
	/// </summary>
	int GetAiExpertize(){
		int m_CurrentAiExpertise = 0;
		solneNiaLevel m_currentSelectedLevel = solneNiaGlobalLevelDefinition.selectedLevel;
		if (m_currentSelectedLevel != null) {			
			m_CurrentAiExpertise = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.AIExpertise;
			m_AiExpertise = m_CurrentAiExpertise;
		} else {
			m_CurrentAiExpertise = m_AiExpertise;
		}

		return m_CurrentAiExpertise;
	}

	/// <summary>
	/// Follows the same pattern as GetAiExpertize for the AI car count, caching the result in
	/// m_AiCarsCount.
	/// </summary>
	int GetAiCarCount(){
		int m_NoOfAis = 0;
		solneNiaLevel m_currentSelectedLevel = solneNiaGlobalLevelDefinition.selectedLevel;
		if (m_currentSelectedLevel != null) {			
			m_NoOfAis = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.noOfAis;
			m_AiCarsCount = m_NoOfAis;
		} else {
			m_NoOfAis = m_AiCarsCount;
		}

		return m_NoOfAis;
	}

	/// <summary>
	/// Adds the car to the list that CalculateAiDefinition tunes. A car registered twice gets the
	/// definition applied twice.
	/// </summary>
	public void RegistrateAiCar(AiCarDependValues _AiCar){
		m_ListOfAiCars.Add (_AiCar);
	}
	float GetCurrentPlayerSkill()
	{
		float playerCurrentSkill = PrefsManager.getInstance().GetSkill();
        return playerCurrentSkill;
	}

	/// <summary>
	/// Clones each scene prefab at the position and rotation stored on the prefab itself. It does
	/// nothing when Awake found no level.
	/// </summary>
	void instantiateSceneObjects()
	{
		if (m_SceneGameObjects != null) {

			for (int sceneObjectIndex = 0; sceneObjectIndex < m_SceneGameObjects.Length; sceneObjectIndex++) {
				Instantiate (m_SceneGameObjects [sceneObjectIndex], m_SceneGameObjects [sceneObjectIndex].transform.position, m_SceneGameObjects [sceneObjectIndex].transform.rotation);
			}
		}
	}

	/// <summary>
	/// Draws m_NoOfNonRacers distinct waypoint indices, drawing again whenever an index repeats.
	/// The int overload of Random.Range excludes its upper bound. With 50 waypoints the indices
	/// therefore fall in 10..39, which keeps spawns off the first and last ten waypoints.
	/// </summary>
	List<int> getRandomWayPointIndexes ()
	{
		int randomIndex;
		List<int> randWayPointIndex = new List<int> ();
		for (int TrafficCount = 0; TrafficCount < m_NoOfNonRacers; TrafficCount++) {
			randomIndex = UnityEngine.Random.Range (10, sceneWayPoints.Count-10);
			while (randWayPointIndex.Contains (randomIndex)) {
				randomIndex = UnityEngine.Random.Range (10, sceneWayPoints.Count-10);
			}
			randWayPointIndex.Add (randomIndex);
		}
		return randWayPointIndex;
	}


	/// <summary>
	/// If no level is selected, an error is logged and the fields keep their defaults (2 laps, 10
	/// AI racers). Those defaults are still pushed into the game manager and initializer at the
	/// end.
	/// </summary>
	void Awake(){
		Instance = this;
        m_TrafficManager = GetComponent<TrafficVehicleManager>();
		m_GameManager = GameObject.FindObjectOfType<RCGameManager> ();
		m_GameInitializer = GameObject.FindObjectOfType<RCGameIntializer> ();
		solneNiaLevel m_currentSelectedLevel = solneNiaGlobalLevelDefinition.selectedLevel;
		if (m_currentSelectedLevel != null) {

			m_LevelDirection = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.m_LevelDirection;
			m_NoOflaps = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.noOfLaps;
			m_NoOfNonRacers = getTrafficNumber (m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.densityOfTraffic);
			isForwardTrafficEnabled = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.addForwardTraffic;
			m_noOfAIRacers = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.noOfAis;
			m_Challenge = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.levelChallenge;
			m_SceneGameObjects = m_currentSelectedLevel.levelSpecDefinition.levelSceneDefinition.sceneComponentPrefab;
			m_AiExpertise = m_currentSelectedLevel.levelSpecDefinition.levelDifficultyDefiniton.AIExpertise;
		
		
		} else {
			Debug.LogError ("LevelDefinitionManager : Awake  currentSelectedLevel == null  !!! NEED CHECK !!! ");

		}
		m_GameManager.NumberOfLaps = m_NoOflaps;	
		m_GameInitializer.noOfAIPlayers = m_noOfAIRacers;	
		m_GameInitializer.m_LevelDirection = m_LevelDirection;

	}



	// Use this for initialization
	void Start () {
		// These events are static, so the subscriptions would outlive this object. OnDestroy
		// removes both.
		RCEventHandler.MainRacerEnter += OnMainPlayerInstantiated;
		RCEventHandler.StartRace += RCEventHandler_StartRace;
		// Waypoints must be gathered before traffic spawns, because InstantiateNonRacerAIs indexes
		// into sceneWayPoints.
		instantiateSceneObjects ();
		getWayPoints ();
        InstantiateNonRacerAIs();
	}

	void OnDestroy(){
		RCEventHandler.MainRacerEnter -= OnMainPlayerInstantiated;
		RCEventHandler.StartRace -= RCEventHandler_StartRace;
		

	}


}

/// <summary>
/// Holds the player's car controller and a set of scaling multipliers for AI cars, all derived from
/// one factor in 0..1 (player skill divided by 100).
/// </summary>
public class AiCarDefinition {
	public RCC_CarControllerV3 m_MainPlayerCarCtrl;
	public float m_MainIncreaseFactor;
	public float m_IncreaseFactorMaxSpeed;
	public float m_IncreaseFactorEngineTorque;
	public float m_IncreaseFactorMaxEngineRPM;
	public float m_IncreaseFactorMinEngineRPM;
	public float m_IncreaseGearShiftingDelay;
	public float m_IncreaseDownForce;

	public AiCarDefinition (RCC_CarControllerV3 _mainPlayerCarCtrl, float _increaseFactor)
	{
		m_MainPlayerCarCtrl = _mainPlayerCarCtrl;
		m_MainIncreaseFactor = _increaseFactor;
		// At factor 1 the multipliers are 1.5x speed, 1.7x torque and both RPM limits, 0.2x gear
		// shift delay and 1.8x downforce. At factor 0 they are all 1.
		m_IncreaseFactorMaxSpeed = 1f + _increaseFactor * 0.5f;
		m_IncreaseFactorEngineTorque = 1f + _increaseFactor * 0.7f;
		m_IncreaseFactorMaxEngineRPM = 1f + _increaseFactor * 0.7f;
		m_IncreaseFactorMinEngineRPM = 1f + _increaseFactor * 0.7f;
		m_IncreaseGearShiftingDelay = 1f - _increaseFactor * 0.8f;
		// This floor keeps the gear shift delay positive. It only takes effect when the factor
		// exceeds about 1.25, which the 0..100 skill clamp in CalculateAiDefinition rules out.
		if (m_IncreaseGearShiftingDelay < 0.001) {
			m_IncreaseGearShiftingDelay = 0.001f;
		}
		m_IncreaseDownForce = 1f + _increaseFactor * 0.8f;
	}
}
