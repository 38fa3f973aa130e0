/*
 * Switches the visible camera by keeping one pivot GameObject active at a time. Every Show method
 * calls HideAllCameras to deactivate each assigned pivot, then activates its own pivot, or logs an
 * error if that field is empty. Race flow reaches it through RCEventHandler's static events: race
 * start shows the racer camera, race end shows the replay camera, and main-racer entry stores the
 * Player transform. Spawned car transforms collect in m_ListOtherCars in call order, and the first
 * and last entries are read back from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RCCameraManager : MonoBehaviour {



    /// <summary>
    /// One value per Show method below, selectable in the Inspector as m_DebugSwitching.
    /// </summary>
    public enum DebugCameraSwitcher
    {
        ShowCameraRacer,ShowCameraReplay,ShowCameraKnockOut,ShowCountDownCamera,ShowCameraStaticAtStartScene
    }

    /// <summary>
    /// Set in Awake; if there is more than one manager, the last one to wake wins.
    /// </summary>
    public static RCCameraManager Instance;

    /// <summary>
    /// Each camera is shown or hidden by toggling its pivot's active state; empty fields are
    /// skipped when hiding.
    /// </summary>
    [Header("Camera pivots")]
    public GameObject AllRacersShowingCameraPivot;
    public GameObject MainRacerCameraPivot;
    public GameObject ReplayCameraPivot;
    public GameObject m_KnockoutCameraPivot;
    public GameObject CountDownCameraPivot;
    public GameObject StaticStartSceneFirstCamera;

    [Header("Minimap camera")]
    public GameObject m_MinimapCamera;
    [Header("Debug values:")]
    public Transform Player;
    [Header("Debug: cars instances pos")]
    public List<Transform> m_ListOtherCars ;

    [Header("Debug camre main:")]
    public string d_cameraMainName = string.Empty;

    #region debug camera testing
    [Space]
    [Header("Testing:")]
    public bool m_IsEnabledDebugSwitching = false;
    public DebugCameraSwitcher m_DebugSwitching = DebugCameraSwitcher.ShowCameraRacer;
    DebugCameraSwitcher _lastSwitched;
    #endregion

    [Space]
    public bool m_IsOvverideMode = false;
    public bool m_IsVtModeEnabled = false;


    /// <summary>
    /// Appends in call order, so index 0 holds the first car reported and the last index holds the
    /// latest one.
    /// </summary>
    public void AddCarsPosesSpawn(Transform _t,bool _isMainCar)
    {
        Debug.Log("RCCameraManager : AddCarsPosesSpawn : "+_t.name) ;
        m_ListOtherCars.Add(_t);
    }
    public Transform GetPlayerTransform()
    {
        return Player;
    }
    public void ShowAllRacersCamera()
    {
        Debug.Log("RCCameraManager : ShowAllRacersCamera");
        HideAllCameras();
        if (AllRacersShowingCameraPivot)
            AllRacersShowingCameraPivot.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowAllRacersCamera : AllRacersShowingCameraPivot == null");
    }
    /// <summary>
    /// Shows the overview camera, then asks the gameplay UI singleton to open the countdown window.
    /// </summary>
    public void OnAllAiInstanced()
    {
        Debug.Log("RCCameraManager : OnAllAiInstanced");
        ShowAllRacersCamera();

        GamePlay.GamePlayRootUiCtrl.Instance.ShowCountDownWnd();

    }

    /// <summary>
    /// Reads the latest entry. An empty list, or an entry whose object was destroyed and so
    /// compares equal to null, logs an error and returns null. With cars A, B, C added in that
    /// order, it returns C.
    /// </summary>
    public Transform GetLastRacerPos()
    {
        Transform _last = null;
        if (m_ListOtherCars.Count > 0)
            _last = m_ListOtherCars[m_ListOtherCars.Count - 1];
        if (_last == null)
            Debug.LogError("RCCameraManager : GetLastRacerPos : _last == null");
        return _last;

    }
    /// <summary>
    /// Same as GetLastRacerPos but for index 0, so with A, B, C it returns A.
    /// </summary>
    public Transform GetFirstRacerPos()
    {
        Transform _first = null;
        if (m_ListOtherCars.Count > 0)
            _first = m_ListOtherCars[0];
        if (_first == null)
            Debug.LogError("RCCameraManager : GetFirstRacerPos : _first == null");
        return _first;

    }

    public void ShowCameraRacer()
    {
        Debug.Log("RCCameraManager : ShowCameraRacer");
        // Hiding first is what keeps a single camera live; each Show method repeats this pattern.
        HideAllCameras();
        if (MainRacerCameraPivot)
            MainRacerCameraPivot.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowCameraRacer : MainRacerCameraPivot == null");
    }
    public void ShowCameraReplay()
    {
        Debug.Log("RCCameraManager : ShowCameraReplay");
        HideAllCameras();
        if (ReplayCameraPivot)
            ReplayCameraPivot.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowCameraReplay : ReplayCameraPivot == null");
    }

    public void ShowCameraKnockOut()
    {
        Debug.Log("RCCameraManager : ShowCameraKnockOut");
        HideAllCameras();
        if (m_KnockoutCameraPivot)
            m_KnockoutCameraPivot.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowCameraKnockOut : m_KnockoutCameraPivot == null");
    }
    public void ShowCountDownCamera()
    {
        Debug.Log("RCCameraManager : ShowCountDownCamera");
        HideAllCameras();
        if (CountDownCameraPivot)
            CountDownCameraPivot.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowCountDownCamera : CountDownCameraPivot == null");
    }
    public void ShowCameraStaticAtStartScene()
    {
        Debug.Log("RCCameraManager : ShowCameraStaticAtStartScene");
        HideAllCameras();
        if (StaticStartSceneFirstCamera)
            StaticStartSceneFirstCamera.SetActive(true);
        else
            Debug.LogError("RCCameraManager : ShowCameraStaticAtStartScene : StaticStartSceneFirstCamera == null");
    }

    /// <summary>
    /// Touches only the six pivots; the minimap copy made in Start stays as it is.
    /// </summary>
    private void HideAllCameras()
    {
        if (AllRacersShowingCameraPivot)
            AllRacersShowingCameraPivot.SetActive(false);
        if (MainRacerCameraPivot)
            MainRacerCameraPivot.SetActive(false);
        if (ReplayCameraPivot)
            ReplayCameraPivot.SetActive(false);
        if (m_KnockoutCameraPivot)
            m_KnockoutCameraPivot.SetActive(false);
        if (CountDownCameraPivot)
            CountDownCameraPivot.SetActive(false);

        if (StaticStartSceneFirstCamera)
            StaticStartSceneFirstCamera.SetActive(false);

    }
    /// <summary>
    /// Places a copy of the minimap prefab under this manager's transform; the prefab asset itself
    /// is not changed.
    /// </summary>
    private void InstanceMinimapCamera()
    {
        if (m_MinimapCamera)
            Instantiate(m_MinimapCamera, transform);
        else
            Debug.LogError("RCCameraManager : GetMinimapCamera : m_MinimapCamera == null");
    }
    #region UNITY_CALLBACKS
    void Awake()
    {
        // Awake runs before any Start, so other objects can reach Instance and add cars from their
        // own Start.
        Instance = this;
        m_ListOtherCars = new List<Transform>();
        OvverideVrMode();
    }
	// Use this for initialization
	void Start () {
        // The events are static, so these handlers stay attached until RCEventHandler.Reset nulls
        // the events.
        RCEventHandler.StartRace += new RCEventHandler.Genaral(OnStartRace);
        RCEventHandler.MainRacerEnter += new RCEventHandler.m_MainRacerEnter(OnMainRacerEnter);
        RCEventHandler.EndRace += new RCEventHandler.Genaral(OnEndRace);


        InstanceMinimapCamera();
        // Logs every active Camera by name, including the minimap copy created just above.
        Camera[] cameras = FindObjectsOfType<Camera>();
        for (int i = 0; i < cameras.Length; i++)
        {
            Debug.Log("CAMERAS: " + cameras[i].transform.name);
        }
    }
	
	// Update is called once per frame
	void Update () {
        UpdateDebugCamTesting();

    }
    #endregion
    #region ON_USER_CLICKS
    public void OnClickedContinueFromLoadingScreen()
    {
        ShowCameraStaticAtStartScene();
    }
    #endregion
    #region ON_EVENTS
    void OnStartRace()
    {
        // Race start switches to the car-following camera; race end, in OnEndRace, switches to
        // replay.
        ShowCameraRacer();
    }
    void OnMainRacerEnter(Transform Racer)
    {
        // Each event replaces the stored Player, so the last racer announced wins.
        Player = Racer;
    }
    void OnEndRace()
    {
        ShowCameraReplay();
    }
    #endregion

    #region DEBUG_TESTING
    void UpdateDebugCamTesting()
    {
    }
    void OvverideVrMode()
    {
    }
    #endregion
}
