/*
 * Builds a race scene from code. Build lays out both track layouts, the race managers, the level
 * definition and the start grid, then the ground, cameras, UI windows, multiplayer parts and
 * effect sounds. Both layouts trace one circle of radius 40 through OnLoop and Heading, mirrored
 * by a side sign of 1 or -1. They therefore meet at the start line heading along +z and share one
 * grid. Cameras and windows start inactive, and each window with GamePlayWndModeRefresh holds a 2D
 * and a VR copy side by side.
 */
using GamePlay;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A race scene (build index 2, "RaceTrack_City", "RaceTrack_Desert"): a round track whose normal
/// and reversed layouts (mirror images starting on the same grid) are each a closed loop of
/// waypoints with their checkpoints, the start grid, the race managers, the cameras and the race
/// windows. The level and car come from the level and car select.
/// </summary>
public static partial class RaceScene
{
    /// <summary>
    /// With 48 waypoints the circumference 2·π·40 ≈ 251.3 gives a spacing of about 5.24.
    /// </summary>
    const float Radius = 40f;
    const int Waypoints = 48;
    // The start line: the grid lies behind it, the first waypoint a little past it.
    static readonly Vector3 Start = new Vector3(100f, 0.5f, 100f);

    // Both layouts under the switcher.
    static void Tracks()
    {
        // The right-turning layout (side 1) becomes m_Normal and its mirror (side -1) becomes
        // m_Reversed.
        NormalReverseSwitcher switcher = SceneKit.Add<NormalReverseSwitcher>("TrackDirection", null);
        GameObject checkPointShape = SceneKit.Node("CheckPointShape");
        // A single inactive template, 24 wide, 6 high and 1 deep, is handed to both layouts as the
        // checkpoint target.
        checkPointShape.AddComponent<BoxCollider>().size = new Vector3(24f, 6f, 1f);
        checkPointShape.SetActive(false);
        switcher.m_Normal = Track("TrackNormal", 1f, checkPointShape);
        switcher.m_Reversed = Track("TrackReversed", -1f, checkPointShape);
    }

    static RCGameManager Managers()
    {
        GameObject managers = SceneKit.Node("RaceManagers");
        RCGameManager game = managers.AddComponent<RCGameManager>();
        managers.AddComponent<RCTimeHandler>();
        managers.AddComponent<RCRankCalculation>();
        managers.AddComponent<RaceDetailsData>();
        managers.AddComponent<GameSettings>();
        managers.AddComponent<ScoresCtrl>();
        managers.AddComponent<GoogleAdmobAdsHandler>();
        SceneKit.Music(managers, SceneKit.Add<AudioSource>("Music", managers.transform));
        NOS_PresetsManager presets = managers.AddComponent<NOS_PresetsManager>();
        presets.NosPresets = new System.Collections.Generic.List<NOS_OnePreset> { new NOS_OnePreset() };
        VoiceOver voice = managers.AddComponent<VoiceOver>();
        voice.m_SndLetsGo = SceneKit.Add<AudioSource>("SndLetsGo", managers.transform);
        voice.m_SndLevelDetails = SceneKit.Add<AudioSource>("SndLevelDetails", managers.transform);
        voice.m_SndOvertakingOpponent = SceneKit.Add<AudioSource>("SndOvertakingOpponent", managers.transform);
        voice.m_SndRaceEndReachedFirst = SceneKit.Add<AudioSource>("SndRaceEndReachedFirst", managers.transform);
        voice.m_SndLastStretch = SceneKit.Add<AudioSource>("SndLastStretch", managers.transform);
        return game;
    }

    // The initializer on the grid and the controls the player's car reads.
    static RCGameIntializer Racers()
    {
        RCGameIntializer initializer = SceneKit.Add<RCGameIntializer>("GameIntializer", null);
        initializer.m_SpawnPointsCurrent = Grid();

        GameObject controls = SceneKit.Node("RCCControls");
        controls.AddComponent<RCC_MobileButtons>();
        RCC_DashboardInputs dashboard = controls.AddComponent<RCC_DashboardInputs>();
        dashboard.KMHLabel = SceneKit.Label("Speed", controls.transform);
        return initializer;
    }

    public static void Build()
    {
        // Awake order is build order: the switcher hides both layouts, the level manager hands the
        // level's values on, then the initializer picks the layout and spawns the cars.
        Tracks();
        Managers();

        // The level definition starts with an empty AI list and is created between the managers
        // and the initializer.
        GameObject level = SceneKit.Node("LevelDefinition");
        level.AddComponent<TrafficVehicleManager>();
        level.AddComponent<LevelDefinitionManager>().m_ListOfAiCars = new System.Collections.Generic.List<AiCarDependValues>();

        Racers();

        Ground();
        Cameras();
        Ui();
        Multiplayer();
        SceneKit.EffectSounds();
    }

    // A point of the loop at arc length s past the start line, and the heading there.
    static Vector3 OnLoop(float side, float s)
    {
        // a is the angle in radians, and the centre is Start + (side·40, 0, 0). At s = 0 the point
        // is Start itself. At s ≈ 62.8 (a = π/2) it is Start + (side·40, 0, 40). At s ≈ 125.7 (a =
        // π) it is Start + (side·80, 0, 0), the far side of the loop.
        float a = s / Radius;
        return Start + new Vector3(side * Radius * (1f - (float)System.Math.Cos(a)), 0f, Radius * (float)System.Math.Sin(a));
    }

    static Quaternion Heading(float side, float s)
    {
        // The yaw side·a, in degrees, follows the tangent of OnLoop's circle: 0 at the start line,
        // so the car faces +z, and side·90 at a quarter lap.
        return Quaternion.Euler(0f, side * s / Radius * Mathf.Rad2Deg, 0f);
    }

    // One layout: the start container (ID 0) of waypoints round the loop, turning right (side 1) or
    // left (side -1), with the checkpoints linked as the editor did.
    static GameObject Track(string name, float side, GameObject checkPointShape)
    {
        GameObject track = SceneKit.Node(name);
        RCC_AIWaypointsContainer container = SceneKit.Add<RCC_AIWaypointsContainer>("Waypoints", track.transform);
        // Waypoint i sits at arc 8 + i·5.24, so the first is 8 past the start line. The last, at
        // about 254.1, wraps round to about 2.8 past the line, just before the first.
        float step = 2f * Mathf.PI * Radius / Waypoints;
        for (int i = 0; i < Waypoints; i++)
        {
            Transform waypoint = SceneKit.Node("Waypoint" + i, container.transform).transform;
            waypoint.position = OnLoop(side, 8f + i * step);
            waypoint.rotation = Heading(side, 8f + i * step);
        }
        // The NOS pickup sits at arc 110, about 158° round the loop, on both layouts.
        NosPickup(track.transform, OnLoop(side, 110f));
        // Each AI NOS trigger is a 24 by 6 box across the track at arc 60 or 180, turned to the
        // heading there so cars drive through its face.
        foreach (float s in new[] { 60f, 180f })
        {
            NosAI_WhenNeedUseTrigger nosTrigger = SceneKit.Add<NosAI_WhenNeedUseTrigger>("AINosTrigger", track.transform);
            nosTrigger.transform.position = OnLoop(side, s);
            nosTrigger.transform.rotation = Heading(side, s);
            BoxCollider box = nosTrigger.gameObject.AddComponent<BoxCollider>();
            box.size = new Vector3(24f, 6f, 1f);
            box.isTrigger = true;
        }
        // The checkpoint initializer gets this layout's single container and the shared shape
        // before its two waypoint calls run in this order.
        RCCheckPointsInitializer checkPoints = track.AddComponent<RCCheckPointsInitializer>();
        checkPoints.m_Path = new[] { container };
        checkPoints.target = checkPointShape;
        checkPoints.GetWaypoints();
        checkPoints._GetWaypoints();
        return track;
    }

    // The start grid behind the line: the player in front, the AI slots two by two behind.
    static RCSpawnPoints Grid()
    {
        // The player spawns on the start line itself; because the track heads +z there, the slots
        // behind the player have negative z.
        RCSpawnPoints grid = SceneKit.Add<RCSpawnPoints>("SpawnPoints", null);
        grid.m_MainPlayerSpawnPoint = SceneKit.Node("PlayerSpawn", grid.transform).transform;
        grid.m_MainPlayerSpawnPoint.position = Start;
        grid.m_SpawnPoints = new Transform[6];
        for (int i = 0; i < grid.m_SpawnPoints.Length; i++)
        {
            Transform slot = SceneKit.Node("AISpawn" + i, grid.transform).transform;
            // Even slots go to x −3 and odd slots to x +3, each row 7 further back: slots 0 and 1
            // at z −7, slots 2 and 3 at −14, slots 4 and 5 at −21.
            slot.position = Start + new Vector3(i % 2 == 0 ? -3f : 3f, 0f, -7f * (i / 2 + 1));
            grid.m_SpawnPoints[i] = slot;
        }
        grid.m_LastWaypoint = SceneKit.Node("IntroCameraStart", grid.transform).transform;
        // The intro camera start sits 15 up and 60 ahead of the line, looking along (0, −15, −60),
        // straight back at the start point.
        grid.m_LastWaypoint.position = Start + new Vector3(0f, 15f, 60f);
        grid.m_LastWaypoint.rotation = Quaternion.LookRotation(new Vector3(0f, -15f, -60f));
        return grid;
    }

    static GameObject CameraPivot(string name, Transform parent)
    {
        GameObject pivot = SceneKit.Node(name, parent);
        pivot.SetActive(false);
        return pivot;
    }

    /// <summary>
    /// Used for the intro, racer and start cameras, so all three carry the MainCamera tag, each
    /// under its own inactive pivot.
    /// </summary>
    static Camera MainCamera(string name, Transform parent)
    {
        Camera camera = SceneKit.Add<Camera>(name, parent);
        camera.tag = "MainCamera";
        return camera;
    }

    static void Cameras()
    {
        RCCameraManager manager = SceneKit.Add<RCCameraManager>("CameraManager", null);
        manager.AllRacersShowingCameraPivot = CameraPivot("AllRacersCamera", manager.transform);
        MainCamera("IntroCamera", manager.AllRacersShowingCameraPivot.transform).gameObject.AddComponent<RCShowAllRacersCamera>();
        manager.MainRacerCameraPivot = CameraPivot("RacerCamera", manager.transform);
        Camera racer = MainCamera("RCCCamera", manager.MainRacerCameraPivot.transform);
        racer.gameObject.AddComponent<RCC_Camera>();
        racer.gameObject.AddComponent<GamePlayCameraFpsEffects>().MovingPivot = racer.transform;
        manager.StaticStartSceneFirstCamera = CameraPivot("StaticStartCamera", manager.transform);
        MainCamera("StartCamera", manager.StaticStartSceneFirstCamera.transform);
        manager.ReplayCameraPivot = CameraPivot("ReplayCamera", manager.transform);
        ReplayCamera(manager.ReplayCameraPivot.transform);
        // The minimap camera is built as an asset prefab holding Camera and Minimap, not placed in
        // the scene.
        manager.m_MinimapCamera = EngineHost.BuildAsset(() =>
        {
            GameObject minimap = new GameObject("MinimapCamera");
            minimap.AddComponent<Camera>();
            minimap.AddComponent<Minimap>();
            return minimap;
        });

        PlayersLabelsGamePlayMngr labels = SceneKit.Add<PlayersLabelsGamePlayMngr>("PlayersLabels", null);
        // The rival label prefab gets a distance text and a rank text.
        labels.m_LabelPrefab = EngineHost.BuildAsset(() =>
        {
            OneRankDistanceLabel label = new GameObject("RivalLabel").AddComponent<OneRankDistanceLabel>();
            label.TextDistance = SceneKit.Label("Distance", label.transform);
            label.TextRank = SceneKit.Label("Rank", label.transform);
            return label.gameObject;
        });
    }

    static GameObject Window<T>(string name, Transform parent, out T window) where T : Component
    {
        // The window node starts inactive; the caller fills it in through the out parameter.
        window = SceneKit.Add<T>(name, parent);
        window.gameObject.SetActive(false);
        return window.gameObject;
    }

    // A window whose GamePlayWndModeRefresh shows its 2D or its 3D (VR) pivot by the VR mode.
    static GameObject Window<T>(string name, Transform parent, out T window, out Transform ui2d, out Transform ui3d) where T : Component
    {
        // The mode pivots are added after the window is deactivated, and both stay its children.
        GameObject node = Window(name, parent, out window);
        ModePivots(node, out ui2d, out ui3d);
        return node;
    }

    static void ModePivots(GameObject window, out Transform ui2d, out Transform ui3d)
    {
        GamePlayWndModeRefresh mode = window.AddComponent<GamePlayWndModeRefresh>();
        mode.PivotUi2d = SceneKit.Node("Ui2d", window.transform);
        mode.PivotUi3d = SceneKit.Node("Ui3d", window.transform);
        ui2d = mode.PivotUi2d.transform;
        ui3d = mode.PivotUi3d.transform;
    }

    static GamePlayRootUiCtrl Ui()
    {
        GameObject canvas = SceneKit.Node("GamePlayCanvas");
        canvas.AddComponent<Canvas>();
        GamePlayScenesInit init = canvas.AddComponent<GamePlayScenesInit>();
        init.PivotVrViewerMain = SceneKit.Node("VrViewer", canvas.transform);
        init.ObjectWithGazeModule = SceneKit.Add<GazeInputModule>("EventSystem", canvas.transform);
        GamePlayRootUiCtrl root = canvas.AddComponent<GamePlayRootUiCtrl>();
        root.isShowDebugWnd = false;
        root.m_SndButtonClick = SceneKit.Add<AudioSource>("SndButtonClick", canvas.transform);
        // The start screen's loading window takes these places; its VR canvas keeps its distance
        // to the VR camera.
        root.m_SamplePivot_2D = SceneKit.Node("LoadingPivot2d", canvas.transform).transform;
        // The 2D sample canvas is the root canvas itself, while the 3D one is a separate child
        // canvas. The VR camera sits under the VR viewer pivot.
        root.m_SampleCanvas_2D = canvas.GetComponent<Canvas>();
        root.m_SamplePivot_3D = SceneKit.Node("LoadingPivot3d", canvas.transform).transform;
        root.m_SampleCanvas_3D = SceneKit.Add<Canvas>("Canvas3d", canvas.transform);
        root.m_VrCameraForCalcOffset = SceneKit.Add<Camera>("VrCamera", init.PivotVrViewerMain.transform);

        WndGamePlayLoading loading;
        // The loading window uses the plain overload, so it has no 2D or VR pivots, only one
        // "Loading..." label.
        root.GamePlayLoadingObj = Window("WndLoading", canvas.transform, out loading);
        SceneKit.Label("TextLoading", loading.transform, "Loading...");

        GamePlayWndCountDown countDown;
        Transform ui, ui3d;
        // ui and ui3d are reused: after this call they hold the countdown's pivots, and after the
        // next one the HUD's.
        root.GamePlayCountDownObj = Window("WndCountDown", canvas.transform, out countDown, out ui, out ui3d);
        countDown.TextCountDown_2d = SceneKit.Label("TextCountDown", ui);
        countDown.TextCountDown_3d = SceneKit.Label("TextCountDown3d", ui3d);

        WndGamePlay2 hud;
        root.GamePlayGamePlayObj = Window("WndGamePlay", canvas.transform, out hud, out ui, out ui3d);
        Hud(hud, ui, ui3d);

        Windows(root, canvas.transform);

        RC3DDashboardDisplay display = SceneKit.Add<RC3DDashboardDisplay>("Dashboard3D", canvas.transform);
        display.m_DisplayText = SceneKit.Label("DisplayText", display.transform);

        RCDashboardDisplay dashboard = SceneKit.Add<RCDashboardDisplay>("Dashboard", canvas.transform);
        dashboard.Time = SceneKit.Label("TextTime", dashboard.transform);
        dashboard.m_Lap = SceneKit.Label("TextLap", dashboard.transform);
        dashboard.m_RankText = SceneKit.Label("TextRank", dashboard.transform);
        dashboard.m_Suffixfix = SceneKit.Label("TextRankSuffix", dashboard.transform);
        // The wrong-direction icon carries a "Wrong way!" label as its child.
        dashboard.WrongDirectionIcon = SceneKit.Node("WrongDirectionIcon", dashboard.transform);
        SceneKit.Label("TextWrongDirection", dashboard.WrongDirectionIcon.transform, "Wrong way!");
        return root;
    }

    // The race HUD: the controls (gas, brake, camera, mirror, reset, pause; the 2D swipes), the
    // mirror, NOS and the popups, in its 2D and its VR copy.
    static void Hud(WndGamePlay2 hud, Transform ui, Transform ui3d)
    {
        hud.AutoPivot = SceneKit.Node("AutoPivot", ui);
        hud.ManualPivot = SceneKit.Node("ManualPivot", ui);
        // Only the 2D gas button sits under ManualPivot; brake, camera, mirror and pause sit
        // directly on the 2D pivot, and AutoPivot gets no children here.
        SceneKit.Button("ButtonGas", hud.ManualPivot.transform, hud.OnPressedGas);
        SceneKit.Button("ButtonBrake", ui, hud.OnPressedBrakes);
        SceneKit.Button("ButtonCamera", ui, hud.OnClickedCameraSwitch);
        SceneKit.Button("ButtonMirror", ui, hud.OnClickedMirrorShow);
        SceneKit.Button("ButtonPause", ui, hud.OnClickedPause);
        hud.MirrorPivot_2d = SceneKit.Node("Mirror", ui);
        SceneKit.Label("TextMirror", hud.MirrorPivot_2d.transform, "Mirror");
        hud.ResetCarButtonPivot_2D = SceneKit.Node("ResetCar", ui);
        SceneKit.Button("ButtonResetCar", hud.ResetCarButtonPivot_2D.transform, hud.OnClickedCarReset);
        hud.TextNosCount_2d = SceneKit.Label("TextNos", ui);
        hud.NosUsePivot_2d = SceneKit.Node("NosUse", ui);
        SceneKit.Label("TextNosUse", hud.NosUsePivot_2d.transform, "NOS!");
        SimpleSwipes.SimpleSwipes swipes = SceneKit.Add<SimpleSwipes.SimpleSwipes>("Swipes", ui);
        // In 2D, swipes go through dummy buttons under SimpleSwipes; the VR copy gets plain swipe
        // buttons instead.
        swipes.DummyButtonUp = SceneKit.Button("DummySwipeUp", swipes.transform, hud.OnSwipeUp);
        swipes.DummyButtonDown = SceneKit.Button("DummySwipeDown", swipes.transform, hud.OnSwipedown);

        // The VR buttons bind the same WndGamePlay2 handlers as their 2D counterparts.
        SceneKit.Button("ButtonGas3d", ui3d, hud.OnPressedGas);
        SceneKit.Button("ButtonBrake3d", ui3d, hud.OnPressedBrakes);
        SceneKit.Button("ButtonCamera3d", ui3d, hud.OnClickedCameraSwitch);
        SceneKit.Button("ButtonMirror3d", ui3d, hud.OnClickedMirrorShow);
        SceneKit.Button("ButtonPause3d", ui3d, hud.OnClickedPause);
        SceneKit.Button("ButtonSwipeUp3d", ui3d, hud.OnSwipeUp);
        SceneKit.Button("ButtonSwipeDown3d", ui3d, hud.OnSwipedown);
        hud.MirrorPivot_3d = SceneKit.Node("Mirror3d", ui3d);
        SceneKit.Label("TextMirror3d", hud.MirrorPivot_3d.transform, "Mirror");
        hud.ResetCarButtonPivot_3D = SceneKit.Node("ResetCar3d", ui3d);
        SceneKit.Button("ButtonResetCar3d", hud.ResetCarButtonPivot_3D.transform, hud.OnClickedCarReset);
        hud.TextNosCount_3d = SceneKit.Label("TextNos3d", ui3d);
        hud.NosUsePivot_3d = SceneKit.Node("NosUse3d", ui3d);
        SceneKit.Label("TextNosUse3d", hud.NosUsePivot_3d.transform, "NOS!");
        // The popups receive the HUD's transform and both mode pivots.
        Popups(hud.transform, ui, ui3d);
    }
}
