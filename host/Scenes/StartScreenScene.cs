/*
 * Builds the start screen at runtime in a fixed order: scene init with the VR viewer and main
 * camera, camera points, the managers, the lobby and level zone, then the canvas with
 * StartScreenRootUiCtrl and all its windows. Window and Pivot are shared helpers: Window adds a
 * component and a StartScreenWndModeRefresh with 2D and 3D child pivots, then switches the window
 * off; Pivot makes a node with a caption. StartScreenGarage and StartScreenLobby use both helpers
 * and fill the remaining root fields. SceneKit.EffectSounds runs last, after every audio source
 * here exists.
 */
using System.Collections.Generic;
using StartScreen;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build index 1: the start screen. The scene init with the VR viewer pivot and the main camera
/// (gaze module, reticle), the managers (camera motion, ads, audio, daily bonus, lobby, level
/// selection, level zone) and the root UI with its windows: main menu, settings, daily bonus,
/// race select and network info; the garage windows come from StartScreenGarage, the lobby and
/// room list from StartScreenLobby.
/// </summary>
public static class StartScreenScene
{
    public static void Build()
    {
        StartScreenSceneInit init = SceneKit.Add<StartScreenSceneInit>("SceneInit", null);
        init.PivotVrViewerMain = Pivot("VrViewerMain", init.transform, "VR viewer");
        GameObject camera = SceneKit.Node("Main Camera", init.transform);
        // Tagged MainCamera, the tag Unity's Camera.main looks up.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        init.ObjectWithGazeModule = camera.AddComponent<GazeInputModule>();
        // The reticle node is built as a Pivot, so it carries a caption label alongside the
        // GvrReticle.
        Pivot("GvrReticle", camera.transform, "Gaze reticle").AddComponent<GvrReticle>();

        StartScreenCameraMotionCtrl motion = SceneKit.Add<StartScreenCameraMotionCtrl>("CameraMotion", null);
        // Four points at yaw 0, 90, 180 and 270 degrees about the vertical axis, all at the
        // origin; PointSettings, turned 90 degrees, faces +X.
        motion.m_PointMain = Point("PointMain", motion.transform, 0f);
        motion.m_PointSettings = Point("PointSettings", motion.transform, 90f);
        motion.m_PointSelectRace = Point("PointSelectRace", motion.transform, 180f);
        motion.m_PointSelectCar_CARS = Point("PointSelectCar_CARS", motion.transform, 270f);

        SceneKit.Add<GoogleAdmobAdsHandler>("Ads", null);
        GameObject music = SceneKit.Node("AudioManager");
        // The music source sits on the AudioManager's own object, and SceneKit.Music adds three
        // placeholder tracks, one per music style the settings window cycles through.
        SceneKit.Music(music, music.AddComponent<AudioSource>());
        SceneKit.Add<DaylyBonus>("DaylyBonus", null);
        // Built before the canvas and held until StartScreenLobby.Windows needs it for the
        // quick-play buttons.
        MenuLobby lobby = StartScreenLobby.Lobby();
        SceneKit.Add<LevelSelectionMenuManger>("LevelSelection", null);
        LevelsZone();

        GameObject canvas = SceneKit.Node("StartScreenCanvas");
        canvas.AddComponent<Canvas>();
        StartScreenRootUiCtrl root = canvas.AddComponent<StartScreenRootUiCtrl>();
        // Five UI sounds live on the canvas; none is the music source, so EffectSounds later adds
        // each to the effects list.
        root.m_SndButtonClick = Sound("SndButtonClick", canvas.transform);
        root.m_SndWindowShow = Sound("SndWindowShow", canvas.transform);
        root.m_SndPegasCamMove = Sound("SndPegasCamMove", canvas.transform);
        root.m_SndCarUnlocked = Sound("SndCarUnlocked", canvas.transform);
        root.m_SndSelectMiniLevel = Sound("SndSelectMiniLevel", canvas.transform);
        root.StartScreenMainMenuObj = MainMenu(canvas.transform);
        root.StartScreenSettings = Settings(canvas.transform);
        root.StartScreenDaylyBonusObj = DaylyBonusWindow(canvas.transform);
        root.StartScreenRaceSelectObj = RaceSelect(canvas.transform);
        Transform ui, ui3d;
        // The network info window is built inline: one message label per pivot, and root keeps
        // both the component and its object.
        root.WndNetworkInfo = Window<WndStartScreenNetworkInfo>("NetworkInfo", canvas.transform, out ui, out ui3d);
        root.WndNetworkInfo.m_TextMessage_2d = SceneKit.Label("TextMessage", ui);
        root.WndNetworkInfo.m_TextMessage_3d = SceneKit.Label("TextMessage3d", ui3d);
        root.StartScreenNetworkInfo = root.WndNetworkInfo.gameObject;
        root.StartScreenLoadingObj = RaceLoadingWindow.Build(null);
        // Garage windows come before the lobby windows, so the room list window is the last window
        // added under the canvas.
        StartScreenGarage.Build(root);
        StartScreenLobby.Windows(root, lobby);
        // Must stay last: it collects only audio sources that exist when it runs and looks up the
        // AudioManager made above, so a source created after it would not get the effects volume.
        SceneKit.EffectSounds();
    }

    /// <summary>
    /// A window: the object with its game component and StartScreenWndModeRefresh, which shows its
    /// 2D or its 3D pivot by the VR mode.
    /// </summary>
    public static T Window<T>(string name, Transform parent, out Transform ui2d, out Transform ui3d) where T : Component
    {
        // T gets its own node under parent, and the mode refresher goes on that same object. The
        // Ui2d pivot is added before Ui3d, so they become children 0 and 1.
        T window = SceneKit.Add<T>(name, parent);
        StartScreenWndModeRefresh mode = window.gameObject.AddComponent<StartScreenWndModeRefresh>();
        mode.PivotUi2d = SceneKit.Node("Ui2d", window.transform);
        mode.PivotUi3d = SceneKit.Node("Ui3d", window.transform);
        ui2d = mode.PivotUi2d.transform;
        ui3d = mode.PivotUi3d.transform;
        // The window starts inactive; callers fill both pivots through the out parameters before
        // anything shows it.
        window.gameObject.SetActive(false);
        return window;
    }

    /// <summary>
    /// A pivot the window switches on or off, holding a label that says what it stands for.
    /// </summary>
    public static GameObject Pivot(string name, Transform parent, string text)
    {
        GameObject pivot = SceneKit.Node(name, parent);
        // The caption is named after the pivot: Pivot("Star1On", ui, "*") gives Star1On with a
        // child Star1OnText showing "*".
        SceneKit.Label(name + "Text", pivot.transform, text);
        return pivot;
    }

    static Transform Point(string name, Transform parent, float yaw)
    {
        Transform point = SceneKit.Node(name, parent).transform;
        // Sets the world rotation only; local position stays zero, so the point sits where its
        // parent does.
        point.rotation = Quaternion.Euler(0f, yaw, 0f);
        return point;
    }

    static AudioSource Sound(string name, Transform parent)
    {
        return SceneKit.Add<AudioSource>(name, parent);
    }

    static GameObject MainMenu(Transform parent)
    {
        Transform ui, ui3d;
        // Both pivots get the same menu buttons and skill bar; only the 2D side keeps the exit
        // button as a field and has the debug skill buttons.
        WndStartScreenMainMenu menu = Window<WndStartScreenMainMenu>("MainMenu", parent, out ui, out ui3d);
        menu.m_NativeSharePlugin = menu.gameObject.AddComponent<NativeShare>();
        SceneKit.Button("ButtonPlay", ui, menu.OnClickPlay);
        SceneKit.Button("ButtonSettings", ui, menu.OnClickSettings);
        SceneKit.Button("ButtonMultiPlayer", ui, menu.OnClickMultiPlayer);
        SceneKit.Button("ButtonStanding", ui, menu.OnClickStanding);
        SceneKit.Button("ButtonShare", ui, menu.OnClickSosial_FB);
        SceneKit.Button("ButtonShareTW", ui, menu.OnClickSosial_TW);
        menu.m_ButtonExit = SceneKit.Button("ButtonExit", ui, menu.OnClick_Exit).gameObject;
        menu.PivotNowSinglePlayer_2d = Pivot("NowSinglePlayer", ui, "Single player");
        menu.PivotNowMultiplayer_2d = Pivot("NowMultiplayer", ui, "Multiplayer");
        menu.m_SkillEnergyBar_2d = SceneKit.Add<EnergyBarHelper>("SkillBar", ui);
        // The EnergyBar goes on the helper's own object and the value label is its child.
        menu.m_SkillEnergyBar_2d.m_EnergyBar = menu.m_SkillEnergyBar_2d.gameObject.AddComponent<EnergyBar>();
        menu.m_SkillEnergyBar_2d.m_ValueText = SceneKit.Label("SkillValue", menu.m_SkillEnergyBar_2d.transform);
        menu.d_PivotAddSkillButtons = SceneKit.Node("DebugSkillButtons", ui);
        // The debug buttons pass the fixed values 10 and 50 through lambdas.
        SceneKit.Button("ButtonSkill10", menu.d_PivotAddSkillButtons.transform, () => menu.Debug_OnClickSetSkill(10f));
        SceneKit.Button("ButtonSkill50", menu.d_PivotAddSkillButtons.transform, () => menu.Debug_OnClickSetSkill(50f));
        SceneKit.Button("ButtonPlay3d", ui3d, menu.OnClickPlay);
        SceneKit.Button("ButtonSettings3d", ui3d, menu.OnClickSettings);
        SceneKit.Button("ButtonMultiPlayer3d", ui3d, menu.OnClickMultiPlayer);
        SceneKit.Button("ButtonStanding3d", ui3d, menu.OnClickStanding);
        SceneKit.Button("ButtonShare3d", ui3d, menu.OnClickSosial_FB);
        SceneKit.Button("ButtonShareTW3d", ui3d, menu.OnClickSosial_TW);
        SceneKit.Button("ButtonExit3d", ui3d, menu.OnClick_Exit);
        menu.PivotNowSinglePlayer_3d = Pivot("NowSinglePlayer3d", ui3d, "Single player (VR)");
        menu.PivotNowMultiplayer_3d = Pivot("NowMultiplayer3d", ui3d, "Multiplayer (VR)");
        menu.m_SkillEnergyBar_3d = SceneKit.Add<EnergyBarHelper>("SkillBar3d", ui3d);
        menu.m_SkillEnergyBar_3d.m_EnergyBar = menu.m_SkillEnergyBar_3d.gameObject.AddComponent<EnergyBar>();
        menu.m_SkillEnergyBar_3d.m_ValueText = SceneKit.Label("SkillValue3d", menu.m_SkillEnergyBar_3d.transform);
        return menu.gameObject;
    }

    static GameObject Settings(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenSettings settings = Window<WndStartScreenSettings>("Settings", parent, out ui, out ui3d);
        // The 2D sliders are RadialSlider components and the 3D ones StartScreenVrRadialSlider,
        // one type per mode.
        settings.MusicVolumeRadialSlider_2d = SceneKit.Add<RadialSlider>("MusicVolume", ui);
        settings.MusicFxRadialSlider_2d = SceneKit.Add<RadialSlider>("FxVolume", ui);
        settings.MusicVolumeRadialSlider_3d = SceneKit.Add<StartScreenVrRadialSlider>("MusicVolume3d", ui3d);
        settings.MusicFxRadialSlider_3d = SceneKit.Add<StartScreenVrRadialSlider>("FxVolume3d", ui3d);
        // Each option has one cycling button and one caption pivot per value: three sensitivities,
        // three music styles, two vehicle controls, two camera types.
        SceneKit.Button("ButtonSensivity", ui, settings.OnClickSensivity);
        settings.PivotSensivityLow_2d = Pivot("SensivityLow", ui, "Sensitivity: low");
        settings.PivotSensivityMedium_2d = Pivot("SensivityMedium", ui, "Sensitivity: medium");
        settings.PivotSensivityHigh_2d = Pivot("SensivityHigh", ui, "Sensitivity: high");
        SceneKit.Button("ButtonMusicStyle", ui, settings.OnClickMusicStyle);
        settings.PivotMusicStyle_0_2d = Pivot("MusicStyle0", ui, "Music: 0");
        settings.PivotMusicStyle_1_2d = Pivot("MusicStyle1", ui, "Music: 1");
        settings.PivotMusicStyle_2_2d = Pivot("MusicStyle2", ui, "Music: 2");
        SceneKit.Button("ButtonVehicleControl", ui, settings.OnClickVehicleControl);
        settings.PivotVehicle_0_2d = Pivot("Vehicle0", ui, "Control: 1");
        settings.PivotVehicle_1_2d = Pivot("Vehicle1", ui, "Control: 0");
        SceneKit.Button("ButtonCameraType", ui, settings.OnClickCameraType);
        settings.PivotCamType_0_2d = Pivot("CamType0", ui, "Camera: 0");
        settings.PivotCamType_1_2d = Pivot("CamType1", ui, "Camera: 1");
        SceneKit.Button("ButtonBack", ui, settings.OnClickBack);
        SceneKit.Button("ButtonSensivity3d", ui3d, settings.OnClickSensivity);
        settings.PivotSensivityLow_3d = Pivot("SensivityLow3d", ui3d, "Sensitivity: low");
        settings.PivotSensivityMedium_3d = Pivot("SensivityMedium3d", ui3d, "Sensitivity: medium");
        settings.PivotSensivityHigh_3d = Pivot("SensivityHigh3d", ui3d, "Sensitivity: high");
        SceneKit.Button("ButtonMusicStyle3d", ui3d, settings.OnClickMusicStyle);
        settings.PivotMusicStyle_0_3d = Pivot("MusicStyle03d", ui3d, "Music: 0");
        settings.PivotMusicStyle_1_3d = Pivot("MusicStyle13d", ui3d, "Music: 1");
        settings.PivotMusicStyle_2_3d = Pivot("MusicStyle23d", ui3d, "Music: 2");
        SceneKit.Button("ButtonVehicleControl3d", ui3d, settings.OnClickVehicleControl);
        settings.PivotVehicle_0_3d = Pivot("Vehicle03d", ui3d, "Control: 1");
        settings.PivotVehicle_1_3d = Pivot("Vehicle13d", ui3d, "Control: 0");
        SceneKit.Button("ButtonCameraType3d", ui3d, settings.OnClickCameraType);
        settings.PivotCamType_0_3d = Pivot("CamType03d", ui3d, "Camera: 0");
        settings.PivotCamType_1_3d = Pivot("CamType13d", ui3d, "Camera: 1");
        SceneKit.Button("ButtonBack3d", ui3d, settings.OnClickBack);
        return settings.gameObject;
    }

    static GameObject DaylyBonusWindow(Transform parent)
    {
        Transform ui, ui3d;
        // Each value label is a child of its captioned pivot, so hiding a pivot hides its number;
        // each side ends with an OK button to OnClicedOk.
        WndStartScreenDaylyBonus bonus = Window<WndStartScreenDaylyBonus>("DaylyBonusWindow", parent, out ui, out ui3d);
        bonus.Pivot_Login2D = Pivot("LoginBonus", ui, "Login bonus");
        bonus.m_TextLoginVal_2D = SceneKit.Label("LoginValue", bonus.Pivot_Login2D.transform);
        bonus.Pivot_Time2D = Pivot("TimeBonus", ui, "Play-time bonus");
        bonus.m_TextSessionVal_2D = SceneKit.Label("TimeValue", bonus.Pivot_Time2D.transform);
        bonus.Pivot_Total2D = Pivot("TotalBonus", ui, "Total");
        bonus.m_TextTotalVal_2D = SceneKit.Label("TotalValue", bonus.Pivot_Total2D.transform);
        SceneKit.Button("ButtonOk", ui, bonus.OnClicedOk);
        bonus.Pivot_Login3D = Pivot("LoginBonus3d", ui3d, "Login bonus");
        bonus.m_TextLoginVal_3D = SceneKit.Label("LoginValue3d", bonus.Pivot_Login3D.transform);
        bonus.Pivot_Time3D = Pivot("TimeBonus3d", ui3d, "Play-time bonus");
        bonus.m_TextSessionVal_3D = SceneKit.Label("TimeValue3d", bonus.Pivot_Time3D.transform);
        bonus.Pivot_Total3D = Pivot("TotalBonus3d", ui3d, "Total");
        bonus.m_TextTotalVal_3D = SceneKit.Label("TotalValue3d", bonus.Pivot_Total3D.transform);
        SceneKit.Button("ButtonOk3d", ui3d, bonus.OnClicedOk);
        return bonus.gameObject;
    }

    static GameObject RaceSelect(Transform parent)
    {
        Transform ui, ui3d;
        WndStartScreenRaceSelect race = Window<WndStartScreenRaceSelect>("RaceSelect", parent, out ui, out ui3d);
        race.m_CurrentMudraText_2d = SceneKit.Label("Coins", ui);
        race.TextCompentitionName_2d = SceneKit.Label("CompetitionName", ui);
        race.TextTotalGainedStars_2d = SceneKit.Label("StarsTotal", ui);
        race.TextCurrentGainedStars_2d = SceneKit.Label("StarsCompetition", ui);
        // The competition unlock labels and button are children of the locked pivot, so they show
        // only while it is active.
        race.CompetitionUnLocked_2d = Pivot("CompetitionUnlocked", ui, "Competition open");
        race.CompetitionLocked_2d = Pivot("CompetitionLocked", ui, "Competition locked, it needs:");
        race.TextNumOfUnlockMudra_2d = SceneKit.Label("CompetitionUnlockCoins", race.CompetitionLocked_2d.transform);
        race.TextNumOfUnlockStars_2d = SceneKit.Label("CompetitionUnlockStars", race.CompetitionLocked_2d.transform);
        race.m_ButtonUnlockCompetition_2d = SceneKit.Button("ButtonUnlockCompetition", race.CompetitionLocked_2d.transform, race.OnClick_UnlockCompetition).gameObject;
        SceneKit.Button("ButtonCompetitionPrev", ui, race.OnClickCompetitionPrev);
        SceneKit.Button("ButtonCompetitionNext", ui, race.OnClickCompetitionNext);
        // Each side gets its own level list with its own template button.
        race.m_LevelsList_2D = LevelList(ui);
        SceneKit.Button("ButtonRacePrev", ui, race.OnClickRacePrev);
        SceneKit.Button("ButtonRaceNext", ui, race.OnClickRaceNext);
        race.TextLevelName_2d = SceneKit.Label("LevelName", ui);
        race.TextCurrentLevelStars_2d = SceneKit.Label("LevelStars", ui);
        // Five "*" pivots for earned stars and five "-" pivots for missing ones per side; each
        // star index has its own ON and OFF pair.
        race.Star_1_ON_2d = Pivot("Star1On", ui, "*");
        race.Star_2_ON_2d = Pivot("Star2On", ui, "*");
        race.Star_3_ON_2d = Pivot("Star3On", ui, "*");
        race.Star_4_ON_2d = Pivot("Star4On", ui, "*");
        race.Star_5_ON_2d = Pivot("Star5On", ui, "*");
        race.Star_1_OFF_2d = Pivot("Star1Off", ui, "-");
        race.Star_2_OFF_2d = Pivot("Star2Off", ui, "-");
        race.Star_3_OFF_2d = Pivot("Star3Off", ui, "-");
        race.Star_4_OFF_2d = Pivot("Star4Off", ui, "-");
        race.Star_5_OFF_2d = Pivot("Star5Off", ui, "-");
        race.TextLevelScores_2d = SceneKit.Label("LevelScore", ui);
        race.TextLevelCarCategory_2d = SceneKit.Label("LevelCarCategory", ui);
        race.TextLevelNumLaps_2d = SceneKit.Label("LevelLaps", ui);
        race.TextLevelNumAis_2d = SceneKit.Label("LevelAis", ui);
        race.PivotLevelUnLocked_2d = Pivot("LevelUnlocked", ui, "Unlocked");
        race.PivotLevelLocked_2d = Pivot("LevelLocked", ui, "Locked");
        race.TextNumToUnlockMudraLevel_2d = SceneKit.Label("UnlockCoins", race.PivotLevelLocked_2d.transform);
        race.TextNumToUnlockStarsLevel_2d = SceneKit.Label("UnlockStars", race.PivotLevelLocked_2d.transform);
        // This unlock button is parented to ui, not to the locked pivot, so its visibility depends
        // only on the object held in m_ButtonUnlockLevel_2d.
        race.m_ButtonUnlockLevel_2d = SceneKit.Button("ButtonUnlockLevel", ui, race.OnClick_UnlockLevel).gameObject;
        race.m_LockedMessagePivot_2D = Pivot("LockedMessage", ui, "Level locked, it needs:");
        race.m_LockedMessageMudra_2D = SceneKit.Label("NeedCoins", race.m_LockedMessagePivot_2D.transform);
        race.m_LockedMessageStarsValue_2D = SceneKit.Label("NeedStars", race.m_LockedMessagePivot_2D.transform);
        // Play is a child of the unlocked pivot, so it can be clicked only while that pivot is
        // active.
        SceneKit.Button("ButtonPlay", race.PivotLevelUnLocked_2d.transform, race.OnClickPlay);
        SceneKit.Button("ButtonBack", ui, race.OnBackClicked);
        SceneKit.Button("ButtonBuyCoins", ui, race.OnClick_ShowIAP);
        SceneKit.Button("DebugAddCoins", ui, race.OnClicked_DEBUG_AddMudra);
        SceneKit.Button("DebugAddRacePoints", ui, race.OnClicked_DEBUG_AddRacePoints);
        SceneKit.Button("DebugUnlockAllLevels", ui, race.OnClicked_DEBUG_UnlockAllLevels);
        SceneKit.Button("DebugTutorialPassed", ui, race.OnClicked_DEBUG_SetTutorialPassed);
        race.m_CurrentMudraText_3d = SceneKit.Label("Coins3d", ui3d);
        race.TextCompentitionName_3d = SceneKit.Label("CompetitionName3d", ui3d);
        race.TextTotalGainedStars_3d = SceneKit.Label("StarsTotal3d", ui3d);
        race.TextCurrentGainedStars_3d = SceneKit.Label("StarsCompetition3d", ui3d);
        race.CompetitionUnLocked_3d = Pivot("CompetitionUnlocked3d", ui3d, "Competition open");
        race.CompetitionLocked_3d = Pivot("CompetitionLocked3d", ui3d, "Competition locked, it needs:");
        race.TextNumOfUnlockMudra_3d = SceneKit.Label("CompetitionUnlockCoins3d", race.CompetitionLocked_3d.transform);
        race.TextNumOfUnlockStars_3d = SceneKit.Label("CompetitionUnlockStars3d", race.CompetitionLocked_3d.transform);
        race.m_ButtonUnlockCompetition_3d = SceneKit.Button("ButtonUnlockCompetition3d", race.CompetitionLocked_3d.transform, race.OnClick_UnlockCompetition).gameObject;
        SceneKit.Button("ButtonCompetitionPrev3d", ui3d, race.OnClickCompetitionPrev);
        SceneKit.Button("ButtonCompetitionNext3d", ui3d, race.OnClickCompetitionNext);
        race.m_LevelsList_3D = LevelList(ui3d);
        SceneKit.Button("ButtonRacePrev3d", ui3d, race.OnClickRacePrev);
        SceneKit.Button("ButtonRaceNext3d", ui3d, race.OnClickRaceNext);
        race.TextLevelName_3d = SceneKit.Label("LevelName3d", ui3d);
        race.TextCurrentLevelStars_3d = SceneKit.Label("LevelStars3d", ui3d);
        race.Star_1_ON_3d = Pivot("Star1On3d", ui3d, "*");
        race.Star_2_ON_3d = Pivot("Star2On3d", ui3d, "*");
        race.Star_3_ON_3d = Pivot("Star3On3d", ui3d, "*");
        race.Star_4_ON_3d = Pivot("Star4On3d", ui3d, "*");
        race.Star_5_ON_3d = Pivot("Star5On3d", ui3d, "*");
        race.Star_1_OFF_3d = Pivot("Star1Off3d", ui3d, "-");
        race.Star_2_OFF_3d = Pivot("Star2Off3d", ui3d, "-");
        race.Star_3_OFF_3d = Pivot("Star3Off3d", ui3d, "-");
        race.Star_4_OFF_3d = Pivot("Star4Off3d", ui3d, "-");
        race.Star_5_OFF_3d = Pivot("Star5Off3d", ui3d, "-");
        race.TextLevelScores_3d = SceneKit.Label("LevelScore3d", ui3d);
        race.TextLevelCarCategory_3d = SceneKit.Label("LevelCarCategory3d", ui3d);
        race.TextLevelNumLaps_3d = SceneKit.Label("LevelLaps3d", ui3d);
        race.TextLevelNumAis_3d = SceneKit.Label("LevelAis3d", ui3d);
        race.PivotLevelUnLocked_3d = Pivot("LevelUnlocked3d", ui3d, "Unlocked");
        SceneKit.Button("ButtonPlay3d", race.PivotLevelUnLocked_3d.transform, race.OnClickPlay);
        race.PivotLevelLocked_3d = Pivot("LevelLocked3d", ui3d, "Locked");
        race.TextNumToUnlockMudraLevel_3d = SceneKit.Label("UnlockCoins3d", race.PivotLevelLocked_3d.transform);
        race.TextNumToUnlockStarsLevel_3d = SceneKit.Label("UnlockStars3d", race.PivotLevelLocked_3d.transform);
        // The 3D unlock button is a child of the locked level pivot and hides with it.
        race.m_ButtonUnlockLevel_3d = SceneKit.Button("ButtonUnlockLevel3d", race.PivotLevelLocked_3d.transform, race.OnClick_UnlockLevel).gameObject;
        race.m_LockedMessagePivot_3D = Pivot("LockedMessage3d", ui3d, "Level locked, it needs:");
        race.m_LockedMessageMudra_3D = SceneKit.Label("NeedCoins3d", race.m_LockedMessagePivot_3D.transform);
        race.m_LockedMessageStarsValue_3D = SceneKit.Label("NeedStars3d", race.m_LockedMessagePivot_3D.transform);
        SceneKit.Button("ButtonBack3d", ui3d, race.OnBackClicked);
        SceneKit.Button("ButtonBuyCoins3d", ui3d, race.OnClick_ShowIAP);
        SceneKit.Button("DebugAddCoins3d", ui3d, race.OnClicked_DEBUG_AddMudra);
        SceneKit.Button("DebugAddRacePoints3d", ui3d, race.OnClicked_DEBUG_AddRacePoints);
        SceneKit.Button("DebugUnlockAllLevels3d", ui3d, race.OnClicked_DEBUG_UnlockAllLevels);
        SceneKit.Button("DebugTutorialPassed3d", ui3d, race.OnClicked_DEBUG_SetTutorialPassed);
        return race.gameObject;
    }

    /// <summary>
    /// The level list: one template button that the list sets up and clones per level between two
    /// end positions.
    /// </summary>
    static StartScreenLevelList LevelList(Transform parent)
    {
        // Builds the list with an empty added-button list, a parent node for level buttons, two
        // end markers and one template button.
        StartScreenLevelList list = SceneKit.Add<StartScreenLevelList>("LevelList", parent);
        list.m_ListAddedButtons = new List<GameObject>();
        list.m_ParentForLevelButtons = SceneKit.Node("LevelButtons", list.transform).transform;
        list.m_MinLeftPosButton = SceneKit.Add<RectTransform>("MinLeft", list.transform);
        // The end markers sit at x = -300 and +300 in the list's local space, 600 units apart.
        list.m_MinLeftPosButton.localPosition = new Vector3(-300f, 0f, 0f);
        list.m_MaxRightPosButton = SceneKit.Add<RectTransform>("MaxRight", list.transform);
        list.m_MaxRightPosButton.localPosition = new Vector3(300f, 0f, 0f);
        StartScreenLevelOneButton button = SceneKit.Add<StartScreenLevelOneButton>("OneLevelButton", list.transform);
        button.gameObject.AddComponent<RectTransform>();
        button.gameObject.AddComponent<Image>();
        // The template's Button calls that template's own OnClick.
        button.gameObject.AddComponent<Button>().onClick.AddListener(button.OnClick);
        // Locked, unlocked and selected states each have their own name label under their own
        // pivot, so whichever pivot is active decides which name shows.
        button.m_PivotLockedState = SceneKit.Node("Locked", button.transform);
        button.m_OneLevelNameText_locked = SceneKit.Label("NameLocked", button.m_PivotLockedState.transform);
        button.m_PivotUnLockedState = SceneKit.Node("Unlocked", button.transform);
        button.m_OneLevelNameText_unLocked = SceneKit.Label("Name", button.m_PivotUnLockedState.transform);
        button.m_PivotSelected = Pivot("Selected", button.transform, "(selected)");
        button.m_OneLevelNameText_selected = SceneKit.Label("NameSelected", button.m_PivotSelected.transform);
        button.m_PivotComingSoon = Pivot("ComingSoon", button.transform, "Coming soon");
        // The template stays an active child of the list.
        list.m_OneButton = button;
        return list;
    }

    /// <summary>
    /// The 3D mini-level zone: slots for the level previews and, per race scene, the preview
    /// prefab placed at a slot.
    /// </summary>
    static void LevelsZone()
    {
        // Builds the zone with three inactive preview slots and one preview asset per listed race
        // scene.
        StartScreenLevelsZoneCtrl2 zone = SceneKit.Add<StartScreenLevelsZoneCtrl2>("LevelsZone", null);
        zone.m_NewIntstancedVisualsRoot = SceneKit.Node("InstancedVisuals", zone.transform);
        zone.m_InstancedVisuals = new List<StartScreenOneLevelPreview2>();
        zone.AllRaces = new List<StartScreenOneLevelPreview2>();
        for (int i = 0; i < 3; i++)
        {
            StartScreenOneLevelPreview2 slot = SceneKit.Add<StartScreenOneLevelPreview2>("Slot" + i, zone.transform);
            // Slots are spaced 10 units apart on X: slot 1 rests at (10, 0, 0) and focuses at (10,
            // 2, -5), 2 up and 5 back.
            slot.transform.position = new Vector3(i * 10f, 0f, 0f);
            slot.m_OnFocusedPos = new Vector3(i * 10f, 2f, -5f);
            // Read after the world position is set, so the resting position equals the slot's
            // placement.
            slot.m_notFocusedPos = slot.transform.position;
            // Slots start inactive and are collected in AllRaces in index order.
            slot.gameObject.SetActive(false);
            zone.AllRaces.Add(slot);
        }
        zone.m_DictLevelVisuals = new List<LevelVisualSetup>();
        foreach (string sceneName in new[] { "RaceTrack_City", "RaceTrack_Desert" })
        {
            // The lambda captures the foreach variable, which is fresh on each pass, so each
            // preview gets its own scene name, such as "Preview_RaceTrack_City".
            StartScreenOneLevelPreview2 preview = EngineHost.BuildAsset(() => new GameObject("Preview_" + sceneName).AddComponent<StartScreenOneLevelPreview2>());
            zone.m_DictLevelVisuals.Add(new LevelVisualSetup { m_SceneName = sceneName, m_CurrentVisual = preview });
        }
    }
}
