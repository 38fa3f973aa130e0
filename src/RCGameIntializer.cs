/*
 * Sets up a race scene. Awake registers a scene-loaded handler, creates the daily bonus prefab,
 * and pushes the level direction to every NormalReverseSwitcher (the tutorial forces forward).
 * Intiate creates the player's car. In single player it spawns the car at the current spawn points
 * and starts a coroutine that adds AI racers one per frame. In multiplayer it spawns through
 * MultiplayerGameManager and copies in lap and counter values. Intiate runs from OnLvlLoaded, from
 * Start when no car exists yet, or from InitGame. Racer, Vechicle and m_SpawnPointsCurrent are
 * shared between these paths. SetCurrentWaypoints must run before a single-player Intiate, or the
 * player spawns at the origin.
 */
using System.Collections;
using GamePlay;
using StartScreen;
using UnityEngine;
using UnityEngine.SceneManagement;

public class RCGameIntializer : MonoBehaviour
{
    public GameObject m_GameStatsPrefab;
    public GameObject m_DaylyBonusPrefab;
    public Level_Direction m_LevelDirection;
    /// <summary>
    /// Cleared at the start of Intiate and set at its end. Start checks it so it does not spawn a
    /// second car after another path already has.
    /// </summary>
    public bool isCarInitialized;

    /// <summary>
    /// Assigned in Awake. If several exist, the last one to wake wins.
    /// </summary>
    public static RCGameIntializer Instance;

    public RCVechicleType m_VechicleTyep;

    /// <summary>
    /// carindex is declared but not used by the code here.
    /// </summary>
    private int carindex;

    private GameObject Racer;

    private RCVechicleType Vechicle;

    private RCVehiclesList VehicleList;

    [Header("DEBUG:")] public RCSpawnPoints m_SpawnPointsCurrent;

    public int noOfAIPlayers = 10;

    private string[] m_AIVehicleNamesArray = new string[]
    {
        "Aurv",
        "Veethavya",
        "Nagashi",
        "Kaksha",
        "Nriga",
        "Ven",
        "Karal",
        "Hrad",
        "Hri",
        "Arva",
        "Ira",
        "Ah",
        "Il",
        "Ira2",
        "Ah2",
        "Il2",
        "Il3",
        "Ira3",
        "Ah3",
        "Il4"
    };

    /// <summary>
    /// Difficulty table: 10 rows, one per AI slot (slots 9 and up share row 9), and 8 columns
    /// chosen by difficulty level minus one. Each entry is cast to
    /// RCRelativeToPlayer.DifficultyLevel.
    /// </summary>
    private int[,] dificultyLevelIndex = new int[,]
    {
        {6, 6, 7, 8, 8, 8, 8, 8},
        {5, 5, 6, 7, 7, 8, 8, 8},
        {4, 5, 6, 6, 7, 7, 8, 8},
        {3, 4, 5, 6, 6, 7, 7, 8},
        {2, 4, 5, 5, 6, 7, 7, 8},
        {2, 3, 4, 5, 6, 6, 6, 8},
        {2, 3, 4, 4, 5, 6, 6, 7},
        {1, 2, 2, 4, 5, 6, 6, 7},
        {1, 2, 2, 4, 5, 5, 5, 6},
        {1, 1, 2, 3, 4, 5, 5, 5}
    };

    private CarReseter _mainCarReseter;

    public void SetCurrentWaypoints(RCSpawnPoints _spawnPoints)
    {
        // Provides both the player spawn point and the AI spawn and waypoint data used by Intiate
        // and InstantiateAIRacers.
        m_SpawnPointsCurrent = _spawnPoints;
    }

    public RCSpawnPoints GetCurrentSpawnPoints()
    {
        return m_SpawnPointsCurrent;
    }
    
    private void OnLvlLoaded(Scene scene, LoadSceneMode mode)
    {
        // Runs on each scene load while this object is subscribed, before the car is spawned.
        RCEventHandler.Reset();
        Resources.UnloadUnusedAssets();

        bool _IsMultiplayerThisLevel = GlobalMultiplayerValues.IsMultiplayer;
        // m_IsGameWas is set on every load, single player or multiplayer.
        GlobalMultiplayerValues.m_IsGameWas = true;

        if (!_IsMultiplayerThisLevel)
        {
            // Only single player spawns here, at the origin placeholder. The real position comes
            // from the spawn points inside Intiate. Multiplayer waits for InitGame.
            Intiate(Vector3.zero, Quaternion.identity, 0, 0);
        }


        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        if (WndStartScreenLoading.Instance)
        {
            // The continue button is shown with the multiplayer flag, so the loading window can
            // pick the matching flow.
            WndStartScreenLoading.Instance.ShowContinueButton(true, _IsMultiplayerThisLevel);
        }

       

    }

    /// <summary>
    /// instatiate all ai racerss
    /// </summary>
    /// <returns></returns>
    private IEnumerator InstantiateAIRacers()
    {
        Debug.Log("RCGameIntializer : InstantiateAIRacers ...");
        // No AI prefabs means no AI racers, and the camera manager is not notified by this
        // coroutine.
        if (Vechicle.AIPrefabs.Length == 0)
            yield break;

        var m_RCSpawnPoints = m_SpawnPointsCurrent;
        if (m_RCSpawnPoints == null)
        {
            Debug.LogError("RCGameIntializer : m_RCSpawnPoints == null");
            yield break;
        }

        int CurrentLevel = PrefsManager.getInstance().getDifficultyLevel(1);

        for (var i = 0; i < noOfAIPlayers; i++)
        {
            // Waiting at the top of each pass spreads the spawning out, one AI racer per frame.
            yield return new WaitForEndOfFrame();
            int _AiIndex = i;

            // The first Length slots use prefabs in order. Later slots take a random index from
            // Random.Range's int overload, which excludes its upper bound.
            if (i >= Vechicle.AIPrefabs.Length)
            {
                _AiIndex = Random.Range(0, Vechicle.AIPrefabs.Length - 1);
            }

            var _aiPrefab = Vechicle.AIPrefabs[_AiIndex];


            // The position and rotation come from whatever transform GetSpawnPoint returns on this
            // read.
            var _spawnPoint = m_RCSpawnPoints.GetSpawnPoint;
            var _spawnPOs = _spawnPoint.position;
            var _spawnRot = _spawnPoint.rotation;


            var AIRacer = Instantiate(_aiPrefab, _spawnPOs, _spawnRot);
            // AI slot i takes entry i of the name array.
            AIRacer.name = m_AIVehicleNamesArray[i];

            // Waypoint progress comes from spawn points taken in turn. With 4 spawn points, AI 5
            // reads point 5 % 4 = 1.
            var m_RCWayPointPassed = m_RCSpawnPoints.GetSpawnPoints[i % m_RCSpawnPoints.GetSpawnPoints.Length]
                .GetComponent<RCWayPointPassed>();
            // Difficulty and waypoint progress are set only when that spawn point has an
            // RCWayPointPassed. Otherwise the prefab's own values remain.
            if (m_RCWayPointPassed != null)
            {
                AIRacer.GetComponent<RCC_AICarController>().totalWaypointPassed = m_RCWayPointPassed.WayPointPassed;

                // Example: AI 3 at difficulty level 2 reads row 3, column 1, which is 4. AI 12 at
                // level 1 reads row 9, column 0, which is 1.
                AIRacer.GetComponent<RCRelativeToPlayer>().m_DifficultyLevel =
                    (RCRelativeToPlayer.DifficultyLevel) dificultyLevelIndex[i < 9 ? i : 9, CurrentLevel - 1];
            }
        }

        // The camera manager is told that all AI exist only when there is no start-screen loading
        // window and the game is single player.
        if (WndStartScreenLoading.Instance == null)
        {
            if(!GlobalMultiplayerValues.IsMultiplayer)
            {
                if (RCCameraManager.Instance)
                {
                    RCCameraManager.Instance.OnAllAiInstanced();
                }
                else
                {
                    Debug.LogError("RCGameIntializer : InstantiateAIRacers : RCCameraManager.Instance == null ");
                }
            }
        }

    }

    private void OnDrawGizmos()
    {
        Gizmos.color = new Color(0, 1, 1, 0.3f);
        Gizmos.DrawCube(transform.position, new Vector3(5, 5, 5));
    }

    public void TiggerEvent()
    {
        Debug.Log("RCGameIntializer : TiggerEvent");
        // Racer must already exist, so this works only after Intiate.
        RCEventHandler.TriggerMainRacerEnterEvent(Racer.transform);
    }

    /// <summary>
    /// Forwards to Intiate, with start pose, lap count and counter value all passed through.
    /// </summary>
    private void OnGameStart(Vector3 startPos, Quaternion startRot,int noOfLaps ,int counterNo)
    {
        Intiate(startPos, startRot, noOfLaps, counterNo);
    }

    public void InitGame(Vector3 initPosition, Quaternion initRotation, int noOfLaps, int counterNo)
    {
        OnGameStart(initPosition,initRotation,noOfLaps,counterNo);
    }

    private void Intiate(Vector3 instantiatePos, Quaternion instantiateRot,int noOfLap,int counterNo)
    {
        // If anything below throws, the flag stays false, and Start would try again.
        isCarInitialized = false;

        //load vehilce
        Vechicle = GlobalMultiplayerValues.SelectedVehilce;

        //use DEBUG vechicle
        if (Vechicle == null)
        {
            // Falls back to the inspector vehicle, then to ID 0 from VehicleList.
            Vechicle = m_VechicleTyep;
        }

        if (Vechicle == null)
        {
            Vechicle = VehicleList.GetRCVehicleByID(0);
        }

        if (GlobalMultiplayerValues.IsMultiplayer)
        {
            if (MultiplayerGameManager.Instance)
            {
                // The networked prefab is looked up by the local prefab's name.
                Racer = MultiplayerGameManager.Instance.InstantiateMPPlayerPrefab(Vechicle.Prefab.name, instantiatePos, instantiateRot);
            }
            else
            {
                Debug.LogError("RCGameIntializer : Intiate : MultiplayerGameManager.Instance == null");
            }
            var _PlayerCounter = Racer.GetComponent<RCCheckPointCounter>();
            if (_PlayerCounter != null)
            {
                _PlayerCounter.Lap = noOfLap;
                // The lap and counter values passed in are copied onto the new car.
                _PlayerCounter.m_CurrentCounter = counterNo;
            }

            if (RCCameraManager.Instance)
            {
                // Multiplayer spawns no AI, so the camera manager is notified straight away.
                RCCameraManager.Instance.OnAllAiInstanced();
            }
            else
            {
                Debug.LogError("RCGameIntializer : InstantiateAIRacers : RCCameraManager.Instance == null ");
            }
        }
        else
        {
            var SpwnPos = Vector3.zero;
            var SpwnRot = Quaternion.identity;

            Transform PlayerSpawnPoint = null;
            var m_RCSpawnPoints = m_SpawnPointsCurrent;
            if (m_RCSpawnPoints == null)
            {
                Debug.LogError("RCGameIntializer : Intiate : m_CurrentWaypoints == null");
            }
            else
            {
                PlayerSpawnPoint = m_RCSpawnPoints.GetMainPlayerSpawnPoint();
            }

            // Without a spawn point the car is still created, at the origin with no rotation, and
            // an error is logged.
            if (PlayerSpawnPoint)
            {
                SpwnPos = PlayerSpawnPoint.position;
                SpwnRot = PlayerSpawnPoint.rotation;
            }
            else
            {
                Debug.LogError("RCGameIntializer : Intiate : PlayerSpawnPoint == null. Please set it in inspector");
            }

            Racer = Instantiate(Vechicle.Prefab, SpwnPos, SpwnRot);
            // The vehicle's Name is passed to getPlayerName, and the result becomes the object
            // name.
            Racer.name = PrefsManager.getInstance().getPlayerName(Vechicle.Name);

            // AI spawning starts only after the player car exists. Notifying the camera manager is
            // left to the end of the coroutine.
            StartCoroutine(InstantiateAIRacers());
        }
        Debug.Log("RCGameIntializer : Intiate : Car Prefab Name = " + Vechicle.Prefab.name);

        // Runs on both paths, so the dashboard inputs always point at the car just created.
        RegistrateInDashBoardInputs(Racer);

        isCarInitialized = true;
    }


    /// <summary>
    /// resets main car
    /// </summary>
    public void ResetMainCar()
    {
        // The CarReseter is looked up once from Racer and then cached. Racer must exist on the
        // first call.
        if (_mainCarReseter == null)
        {
            _mainCarReseter = Racer.transform.GetComponent<CarReseter>();
        }

        if (_mainCarReseter != null)
        {
            _mainCarReseter.ResetCar();
        }
        else
        {
            Debug.LogError("RCGameIntializer : ResetMainCar : _mainCarReseter == null");
        }
    }


    /// <summary>
    /// turn on the car , inicilize
    /// </summary>
    /// <param name="_racer"></param>
    private void RegistrateInDashBoardInputs(GameObject _racer)
    {
        // A car without RCC_CarControllerV3 is still spawned but never bound to the dashboard.
        var m_MainRacerRCC_Controller = _racer.transform.GetComponent<RCC_CarControllerV3>();
        if (!m_MainRacerRCC_Controller)
        {
            Debug.LogError("RegistrateInDashBoardInputs : RCC_CarControllerV3 == null");
            return;
        }

        if (RCC_DashboardInputs.Instance)
        {
            RCC_DashboardInputs.Instance.SetVehicle(m_MainRacerRCC_Controller);
        }
        else
        {
            Debug.LogError("RCGameIntializer : RCC_DashboardInputs.Instance == null ");
        }
    }


    /// <summary>
    /// should the car be reversed
    /// </summary>
    /// <returns></returns>
    public bool GetIsReversed()
    {
        // Any direction other than FORWARD counts as reversed.
        if (m_LevelDirection == Level_Direction.FORWARD)
        {
            return false;
        }
        return true;
        
    }

    /// <summary>
    /// is the car forward
    /// </summary>
    /// <returns></returns>
    public bool GetIsForward()
    {
        // Always the opposite of GetIsReversed.
        if (m_LevelDirection == Level_Direction.FORWARD)
        {
            return true;
        }
        return false;
        
    }

    //MANAGERS

    /// <summary>
    /// instatiate game stats prefab
    /// </summary>
    private void GetGameStatsPrefab()
    {
        if (m_GameStatsPrefab)
        {
            Instantiate(m_GameStatsPrefab, transform);
        }
        else
        {
            Debug.LogError("RCGameIntializer : GetGameStatsPrefab : m_GameStatsPrefab == null");
        }
    }


    /// <summary>
    /// instatiate regular bonus prefab
    /// </summary>
    private void GetDaylyBonusPrefab()
    {
        if (m_DaylyBonusPrefab)
        {
            // Created as a child of this object, so it is destroyed along with it.
            Instantiate(m_DaylyBonusPrefab, transform);
        }
        else
        {
            Debug.LogError("RCGameIntializer : GetGameStatsPrefab : m_GameStatsPrefab == null");
        }
    }

#region Monobahaviour

    private void Awake()
    {
        // Subscribing in Awake lets OnLvlLoaded handle the load of this object's own scene.
        Instance = this;

        SceneManager.sceneLoaded += OnLvlLoaded;


        GetDaylyBonusPrefab();



        //fix tutorial direction
        if (GamePlay.TutorialCtrl.Instance != null && TutorialCtrl.Instance.EnableTutorialInThisScene)
        {
            // Tutorial scenes are forced forward before the direction is pushed to the switchers
            // below.
            m_LevelDirection = Level_Direction.FORWARD;
        }

        // FindObjectsOfType returns only active switchers. Each one is handed the final direction
        // before any car is spawned.
        var m_NormalReverseSwitchers = FindObjectsOfType<NormalReverseSwitcher>();
        for (var i = 0; i <= m_NormalReverseSwitchers.Length - 1; i++)
        {
            m_NormalReverseSwitchers[i].SetReversed(m_LevelDirection);
        }

    }



    private void Start()
    {
        // Multiplayer is skipped because it spawns through InitGame.
        if (!isCarInitialized && !GlobalMultiplayerValues.IsMultiplayer)
        {
            Intiate(Vector3.zero, Quaternion.identity, 0, 0);
        }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();

        // Without the start-screen loading window, the gameplay UI's loading window is shown
        // instead.
        if (WndStartScreenLoading.Instance == null)
        {
            if (GamePlayRootUiCtrl.Instance)
            {
                GamePlayRootUiCtrl.Instance.ShowLoadingWnd();
            }
            else
            {
                Debug.LogError("RCGameIntializer : Start() : GamePlayRootUiCtrl.Instance == null");
            }
        }
        
    }


    private void OnDestroy()
    {
        // Removes the static sceneLoaded subscription, so a destroyed instance is not called on
        // later loads.
        SceneManager.sceneLoaded -= OnLvlLoaded;
    }
    #endregion
}
