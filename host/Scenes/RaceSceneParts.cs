/*
 * Builds the race scene's static pieces from code: road colliders laid out as boxes offset from
 * Start, NOS pickups with trigger spheres, a replay camera rig with two scripted shots, the popup
 * manager with its row prefab, and the pause, settings, replay, race-end, details and unlock
 * windows. Most windows get two parallel copies, one under a 2D pivot and one under a VR pivot.
 * Both copies' buttons call the same handlers, so either mode drives one component. Prefabs come
 * from EngineHost.BuildAsset and are shared by both copies. Windows also leaves two inactive nodes
 * that Multiplayer fills later.
 */
using System.Collections.Generic;
using GamePlay;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The race scene's ground, NOS pickups, replay camera, popups and the windows of pause, settings,
/// replay, race end and race details.
/// </summary>
public static partial class RaceScene
{
    /// <summary>
    /// Turns an x/z rectangle relative to Start into a box collider one unit thick whose top face
    /// sits at height top. For the pit, x 66..94, z -20..20 and top -4 give a centre of (Start.x +
    /// 80, -4.5, Start.z + 0) and a size of 28 by 1 by 40. Start.y is not used, so heights are
    /// absolute.
    /// </summary>
    static void GroundBox(string name, string tag, float x0, float x1, float z0, float z1, float top)
    {
        BoxCollider box = SceneKit.Add<BoxCollider>(name, null);
        box.gameObject.tag = tag;
        // Every piece shares the Road layer whatever its tag, so it is the tag, not the layer,
        // that sets the off-road patch apart from the road.
        box.gameObject.layer = LayerMask.NameToLayer("Road");
        box.transform.position = new Vector3(Start.x + (x0 + x1) / 2f, top - 0.5f, Start.z + (z0 + z1) / 2f);
        box.size = new Vector3(x1 - x0, 1f, z1 - z0);
    }

    // Road round both layouts with a pit across the far side of the normal one (a jump) and an
    // off-road patch on its last quarter.
    static void Ground()
    {
        // The first box spans x -90..66 over the full z range -50..50, and the second covers x
        // 94..100. Between them, over x 66..94, only the strips z 20..50 and -50..-20 are at
        // ground height, which leaves the gap at z -20..20 for the pit.
        GroundBox("Road", "Road", -90f, 66f, -50f, 50f, 0f);
        GroundBox("Road", "Road", 94f, 100f, -50f, 50f, 0f);
        GroundBox("Road", "Road", 66f, 94f, 20f, 50f, 0f);
        GroundBox("Road", "Road", 66f, 94f, -50f, -20f, 0f);
        // The pit's top is at -4, four units under the road, yet it keeps the Road tag, so by tag
        // it still counts as road.
        GroundBox("Pit", "Road", 66f, 94f, -20f, 20f, -4f);
        // Sits 0.05 above the road over x 5..45, z -50..-28, so where the two overlap its face is
        // the higher one. Being Untagged keeps it from matching the Road tag.
        GroundBox("OffRoad", "Untagged", 5f, 45f, -50f, -28f, 0.05f);
    }

    static void NosPickup(Transform parent, Vector3 position)
    {
        NosForCollect pickup = SceneKit.Add<NosForCollect>("NosPickup", parent);
        pickup.transform.position = position;
        SphereCollider trigger = pickup.gameObject.AddComponent<SphereCollider>();
        trigger.radius = 6f;
        // As a trigger, the sphere reports overlaps without blocking the car, so a car anywhere
        // within 6 units of the pickup's centre touches it.
        trigger.isTrigger = true;
        // The caption under HideNosPivot is the only visible part, and the collider sits on the
        // pickup itself, so hiding this node hides the bottle while the trigger stays.
        pickup.HideNosPivot = SceneKit.Node("NosBottle", pickup.transform);
        SceneKit.Label("TextNosBottle", pickup.HideNosPivot.transform, "NOS");
        pickup.NosCollectSound = pickup.gameObject.AddComponent<AudioSource>();
    }

    // The replay camera follows the player and cycles its shots: each moves the camera from one
    // point near the car to another.
    static void ReplayCamera(Transform pivot)
    {
        RCReplayCamera2 replay = SceneKit.Add<RCReplayCamera2>("ReplayCameraRig", pivot);
        replay.CameraPivot = SceneKit.Node("ReplayCameraPivot", replay.transform).transform;
        // The camera object is made a child of CameraPivot, so whatever moves the pivot carries
        // the camera with it.
        replay.ObjectWithCamera = MainCamera("ReplayCam", replay.CameraPivot);
        replay.CameraAnimations = new List<RCReplayOneTransition>();
        // Each row is one shot: column 0 is its start and column 1 its end, as local positions
        // under the shot node. Shot 0 slides from (-8, 3, 10) to (8, 3, 10), a 16-unit sideways
        // pass at height 3. Shot 1 drops from (0, 8, -20) to (0, 2, -6), closing 14 units along z
        // while losing 6 in height.
        Vector3[,] shots = { { new Vector3(-8f, 3f, 10f), new Vector3(8f, 3f, 10f) }, { new Vector3(0f, 8f, -20f), new Vector3(0f, 2f, -6f) } };
        // GetLength(0) is the row count, 2 here, so adding a row to the array adds a shot.
        for (int i = 0; i < shots.GetLength(0); i++)
        {
            RCReplayOneTransition shot = SceneKit.Add<RCReplayOneTransition>("Shot" + i, replay.transform);
            shot.MovedObject = SceneKit.Node("Moved", shot.transform).transform;
            shot.from = SceneKit.Node("From", shot.transform).transform;
            shot.from.localPosition = shots[i, 0];
            shot.to = SceneKit.Node("To", shot.transform).transform;
            shot.to.localPosition = shots[i, 1];
            // The start node is never rotated here, so as the default rotation it carries the shot
            // node's own orientation.
            shot.DefaultRotation = shot.from;
            shot.isLookAtCarOnly = true;
            shot.Speed = 1f;
            replay.CameraAnimations.Add(shot);
        }
    }

    // The popups manager sits on the HUD beside its two pivots, awake in both modes; its rows go
    // into the list of the mode's pivot.
    static void Popups(Transform hud, Transform ui, Transform ui3d)
    {
        PopupGamePlayMngr popups = SceneKit.Add<PopupGamePlayMngr>("Popups", hud);
        popups.PopupsRootList = SceneKit.Node("PopupsList", ui);
        popups.PopupsRootList_3d = SceneKit.Node("PopupsList3d", ui3d);
        popups.PopupsCurrentList = new List<OnePopupItem>();
        // One prefab holds every popup kind, each under its own captioned pivot. Only air,
        // off-road and drift also get a value label under that pivot, so the other three show a
        // caption alone.
        popups.OneItemPrefab = EngineHost.BuildAsset(() =>
        {
            OnePopupItem item = new GameObject("Popup").AddComponent<OnePopupItem>();
            // A LayoutElement only takes effect under a layout group, where it supplies the row's
            // size preferences.
            item.gameObject.AddComponent<LayoutElement>();
            item.LeftRightController = item.gameObject.AddComponent<Animator>();
            item.TypePivotOnAir = Labelled("OnAir", item.transform, "On air");
            item.AirValue = SceneKit.Label("AirValue", item.TypePivotOnAir.transform);
            item.TypePivotOffRoad = Labelled("OffRoad", item.transform, "Off road");
            item.OffroadValue = SceneKit.Label("OffroadValue", item.TypePivotOffRoad.transform);
            item.TypePivotDrift = Labelled("Drift", item.transform, "Drift");
            item.DriftValue = SceneKit.Label("DriftValue", item.TypePivotDrift.transform);
            item.TypePivotOponentContact = Labelled("Contact", item.transform, "Opponent contact");
            item.TypePivotPerfectDrive = Labelled("Perfect", item.transform, "Perfect drive");
            item.TypePivotKnockOut = Labelled("KnockOut", item.transform, "Knock out");
            return item.gameObject;
        });
        // Both modes use the same prefab, so a change to its layout shows in the 2D and VR lists
        // alike.
        popups.OneItemPrefab_3d = popups.OneItemPrefab;
    }

    // A node with a caption.
    static GameObject Labelled(string name, Transform parent, string caption)
    {
        GameObject node = SceneKit.Node(name, parent);
        SceneKit.Label("Text" + name, node.transform, caption);
        // Returning the node rather than the label means a caller that switches the node on or off
        // switches its caption too, and value labels can be hung under it as children.
        return node;
    }

    /// <summary>
    /// Creates each gameplay window under the canvas and stores Window's result on the root
    /// controller. Window's out parameters give the window component and, in the longer form, its
    /// 2D and VR pivots.
    /// </summary>
    static void Windows(GamePlayRootUiCtrl root, Transform canvas)
    {
        Transform ui, ui3d;
        GamePlayWndPause pause;
        // ui and ui3d are reused: each Window call overwrites them, so every block has to finish
        // with its pivots before the next window is made.
        root.GamePlayPauseObj = Window("WndPause", canvas, out pause, out ui, out ui3d);
        SceneKit.Button("ButtonResume", ui, pause.OnClickedResume);
        SceneKit.Button("ButtonSettings", ui, pause.OnClickedSettings);
        SceneKit.Button("ButtonMainMenu", ui, pause.OnClickedMainMenu);
        // Restart and leave are the only pause buttons kept in fields, one per mode, so the pause
        // window can reach those objects later. The others are wired and not stored.
        pause.m_ButonRestart_2D = SceneKit.Button("ButtonRestart", ui, pause.OnClickedRestart).gameObject;
        pause.m_ButtonLeave_2D = SceneKit.Button("ButtonLeave", ui, pause.OnClickedMainMenu).gameObject;
        SceneKit.Button("ButtonResume3d", ui3d, pause.OnClickedResume);
        SceneKit.Button("ButtonSettings3d", ui3d, pause.OnClickedSettings);
        SceneKit.Button("ButtonMainMenu3d", ui3d, pause.OnClickedMainMenu);
        pause.m_ButonRestart_3D = SceneKit.Button("ButtonRestart3d", ui3d, pause.OnClickedRestart).gameObject;
        pause.m_ButtonLeave_3D = SceneKit.Button("ButtonLeave3d", ui3d, pause.OnClickedMainMenu).gameObject;

        WndGamePlaySettings settings;
        root.GamePlaySettingsObj = Window("WndSettings", canvas, out settings, out ui, out ui3d);
        Settings(settings, ui, ui3d);

        GamePlayWndReplay replay;
        root.GamePlayReplayObj = Window("WndReplay", canvas, out replay);
        // Skip sits straight on the window transform rather than under a mode pivot, so it has no
        // separate 2D or VR copy.
        SceneKit.Button("ButtonSkip", replay.transform, replay.OnClickSkip);

        WndRacePassed passed;
        root.GamePlayRacePassedObj = Window("WndRacePassed", canvas, out passed, out ui, out ui3d);
        passed.TextRankValue_2d = SceneKit.Label("TextRank", ui);
        passed.TextRankSuffix_2d = SceneKit.Label("TextRankSuffix", ui);
        passed.TextRaceTime_2d = SceneKit.Label("TextRaceTime", ui);
        passed.PivotCupGold_2d = Labelled("CupGold", ui, "Gold cup");
        passed.PivotCupSilver_2d = Labelled("CupSilver", ui, "Silver cup");
        passed.PivotCupBronze_2d = Labelled("CupBronze", ui, "Bronze cup");
        SceneKit.Button("ButtonContinue", ui, passed.OnClick_Continue);
        passed.TextRankValue_3d = SceneKit.Label("TextRank3d", ui3d);
        passed.TextRankSuffix_3d = SceneKit.Label("TextRankSuffix3d", ui3d);
        passed.TextRaceTime_3d = SceneKit.Label("TextRaceTime3d", ui3d);
        passed.PivotCupGold_3d = Labelled("CupGold3d", ui3d, "Gold cup");
        passed.PivotCupSilver_3d = Labelled("CupSilver3d", ui3d, "Silver cup");
        passed.PivotCupBronze_3d = Labelled("CupBronze3d", ui3d, "Bronze cup");
        SceneKit.Button("ButtonContinue3d", ui3d, passed.OnClick_Continue);
        // The tutorial-end caption hangs on the window itself, outside both mode pivots.
        passed.TutorialEndPivotObj = Labelled("TutorialEnd", passed.transform, "Tutorial passed");

        WndRaceDetails details;
        root.GamePlayRaceDetailsObj = Window("WndRaceDetails", canvas, out details, out ui, out ui3d);
        RaceDetails(details, ui, ui3d);

        WndUnlocked unlocked;
        root.GamePlayUnlockedObj = Window("WndUnlocked", canvas, out unlocked, out ui, out ui3d);
        unlocked.m_TextUnlock_2d = SceneKit.Label("TextUnlock", ui);
        SceneKit.Button("ButtonOk", ui, unlocked.OnClickedOk);
        unlocked.m_TextUnlock_3d = SceneKit.Label("TextUnlock3d", ui3d);
        SceneKit.Button("ButtonOk3d", ui3d, unlocked.OnClickedOk);

        // These two windows get only bare nodes here; Multiplayer adds their components and
        // content later, reading the nodes back from the root controller.
        root.GamePlayWaitingPlayerObj = SceneKit.Node("WndWaitingPlayer", canvas);
        root.m_GameplayMultiplayerMessages = SceneKit.Node("WndMultiplayerMessages", canvas);
        // They are hidden before any component is added, so Unity defers the Awake of those
        // components until the windows are activated.
        root.GamePlayWaitingPlayerObj.SetActive(false);
        root.m_GameplayMultiplayerMessages.SetActive(false);
    }

    /// <summary>
    /// Fills the settings window twice: t is the 2D pivot with RadialSlider controls, and vr is the
    /// VR pivot with StartScreenVrRadialSlider controls. Each option has one button wired to its
    /// handler and one captioned pivot per possible value: three for sensitivity and music style,
    /// two for control and camera.
    /// </summary>
    static void Settings(WndGamePlaySettings settings, Transform t, Transform vr)
    {
        settings.MusicVolumeRadialSlider_2d = SceneKit.Add<RadialSlider>("MusicVolume", t);
        settings.MusicFxRadialSlider_2d = SceneKit.Add<RadialSlider>("FxVolume", t);
        SceneKit.Button("ButtonSensitivity", t, settings.OnClickSensivity);
        settings.PivotSensivityLow_2d = Labelled("SensitivityLow", t, "Sensitivity: low");
        settings.PivotSensivityMedium_2d = Labelled("SensitivityMedium", t, "Sensitivity: medium");
        settings.PivotSensivityHigh_2d = Labelled("SensitivityHigh", t, "Sensitivity: high");
        SceneKit.Button("ButtonMusicStyle", t, settings.OnClickMusicStyle);
        settings.PivotMusicStyle_0_2d = Labelled("MusicStyle0", t, "Music: 1");
        settings.PivotMusicStyle_1_2d = Labelled("MusicStyle1", t, "Music: 2");
        settings.PivotMusicStyle_2_2d = Labelled("MusicStyle2", t, "Music: 3");
        SceneKit.Button("ButtonVehicleControl", t, settings.OnClickVehicleControl);
        settings.PivotVehicle_0_2d = Labelled("VehicleControl0", t, "Control: automatic");
        settings.PivotVehicle_1_2d = Labelled("VehicleControl1", t, "Control: manual");
        SceneKit.Button("ButtonCameraType", t, settings.OnClickCameraType);
        settings.PivotCamType_0_2d = Labelled("CameraType0", t, "Camera: behind");
        settings.PivotCamType_1_2d = Labelled("CameraType1", t, "Camera: driver");
        SceneKit.Button("ButtonBack", t, settings.OnClickBack);

        settings.MusicVolumeRadialSlider_3d = SceneKit.Add<StartScreenVrRadialSlider>("MusicVolume3d", vr);
        settings.MusicFxRadialSlider_3d = SceneKit.Add<StartScreenVrRadialSlider>("FxVolume3d", vr);
        // The VR buttons call the same methods on the same settings component as the 2D ones, so
        // both copies change one set of settings.
        SceneKit.Button("ButtonSensitivity3d", vr, settings.OnClickSensivity);
        settings.PivotSensivityLow_3d = Labelled("SensitivityLow3d", vr, "Sensitivity: low");
        settings.PivotSensivityMedium_3d = Labelled("SensitivityMedium3d", vr, "Sensitivity: medium");
        settings.PivotSensivityHigh_3d = Labelled("SensitivityHigh3d", vr, "Sensitivity: high");
        SceneKit.Button("ButtonMusicStyle3d", vr, settings.OnClickMusicStyle);
        settings.PivotMusicStyle_0_3d = Labelled("MusicStyle0_3d", vr, "Music: 1");
        settings.PivotMusicStyle_1_3d = Labelled("MusicStyle1_3d", vr, "Music: 2");
        settings.PivotMusicStyle_2_3d = Labelled("MusicStyle2_3d", vr, "Music: 3");
        SceneKit.Button("ButtonVehicleControl3d", vr, settings.OnClickVehicleControl);
        settings.PivotVehicle_0_3d = Labelled("VehicleControl0_3d", vr, "Control: automatic");
        settings.PivotVehicle_1_3d = Labelled("VehicleControl1_3d", vr, "Control: manual");
        SceneKit.Button("ButtonCameraType3d", vr, settings.OnClickCameraType);
        settings.PivotCamType_0_3d = Labelled("CameraType0_3d", vr, "Camera: behind");
        settings.PivotCamType_1_3d = Labelled("CameraType1_3d", vr, "Camera: driver");
        SceneKit.Button("ButtonBack3d", vr, settings.OnClickBack);
    }

    // The race details: score, skill, coins, stars, cup, rank and time, the bonuses, the table of
    // racers and the sub menu, in the 2D and the VR copy.
    static void RaceDetails(WndRaceDetails details, Transform t, Transform vr)
    {
        details.TextScoresValue = SceneKit.Label("TextScore", t);
        details.TextSkillValue = SceneKit.Label("TextSkill", t);
        details.TextMudraValue = SceneKit.Label("TextCoins", t);
        details.TextRankValue = SceneKit.Label("TextRank", t);
        details.TextRankSuffix = SceneKit.Label("TextRankSuffix", t);
        details.TextRaceTime = SceneKit.Label("TextRaceTime", t);
        details.PivotCupGold = Labelled("CupGold", t, "Gold cup");
        details.PivotCupSilver = Labelled("CupSilver", t, "Silver cup");
        details.PivotCupBronze = Labelled("CupBronze", t, "Bronze cup");
        // Each of the five star slots has a lit node ("*") and an unlit node ("-") as separate
        // objects.
        details.Star_1_ON = Labelled("Star1", t, "*");
        details.Star_2_ON = Labelled("Star2", t, "*");
        details.Star_3_ON = Labelled("Star3", t, "*");
        details.Star_4_ON = Labelled("Star4", t, "*");
        details.Star_5_ON = Labelled("Star5", t, "*");
        details.Star_1_OFF = Labelled("Star1Off", t, "-");
        details.Star_2_OFF = Labelled("Star2Off", t, "-");
        details.Star_3_OFF = Labelled("Star3Off", t, "-");
        details.Star_4_OFF = Labelled("Star4Off", t, "-");
        details.Star_5_OFF = Labelled("Star5Off", t, "-");
        details.Item_OnAirObj = Labelled("OnAir", t, "On air");
        // Each bonus value label is a child of its captioned item, so hiding the item hides its
        // number too.
        details.TextValueOnAir = SceneKit.Label("OnAirValue", details.Item_OnAirObj.transform);
        details.Item_OffroadObj = Labelled("OffRoad", t, "Off road");
        details.TextValueOffroad = SceneKit.Label("OffroadValue", details.Item_OffroadObj.transform);
        details.Item_DriftObj = Labelled("Drift", t, "Drift");
        details.TextValueDrift = SceneKit.Label("DriftValue", details.Item_DriftObj.transform);
        details.Item_PerfectDriveObj = Labelled("Perfect", t, "Perfect drive");
        details.TextValuePerfectDrive = SceneKit.Label("PerfectValue", details.Item_PerfectDriveObj.transform);
        details.Item_OpponentContactObj = Labelled("Contact", t, "Opponent contact");
        details.TextValueContact = SceneKit.Label("ContactValue", details.Item_OpponentContactObj.transform);
        details.Item_KnockOutObj = Labelled("KnockOut", t, "Knock out");
        details.TextValueKnockOut = SceneKit.Label("KnockOutValue", details.Item_KnockOutObj.transform);
        // The icon scale pivots are the item nodes themselves, so scaling a pivot also scales its
        // caption and value label.
        details.IconScalePivot_OnAirObj = details.Item_OnAirObj;
        details.IconScalePivot_OffroadObj = details.Item_OffroadObj;
        details.IconScalePivot_DriftObj = details.Item_DriftObj;
        details.IconScalePivot_PerfectDriveObj = details.Item_PerfectDriveObj;
        details.IconScalePivot_OpponentContactObj = details.Item_OpponentContactObj;
        details.IconScalePivot_KnockOutObj = details.Item_KnockOutObj;
        // GlowClone starts hidden. The GlowPos nodes are children of the six bonus items, so each
        // one marks a point that moves with its item.
        details.GlowClone = SceneKit.Node("GlowClone", t);
        details.GlowClone.SetActive(false);
        details.GlowPosAir = SceneKit.Node("GlowPosAir", details.Item_OnAirObj.transform).transform;
        details.GlowPosOffroad = SceneKit.Node("GlowPosOffroad", details.Item_OffroadObj.transform).transform;
        details.GlowPosDrift = SceneKit.Node("GlowPosDrift", details.Item_DriftObj.transform).transform;
        details.GlowPosPerfect = SceneKit.Node("GlowPosPerfect", details.Item_PerfectDriveObj.transform).transform;
        details.GlowPosOpponent = SceneKit.Node("GlowPosOpponent", details.Item_OpponentContactObj.transform).transform;
        details.GlowPosKnockOut = SceneKit.Node("GlowPosKnockOut", details.Item_KnockOutObj.transform).transform;
        // The table transform doubles as the parent for new rows, so rows land directly in the
        // table.
        details.ScrollRectContentPlayers = SceneKit.Add<RectTransform>("Table", t);
        details.ParentForOneItem = details.ScrollRectContentPlayers;
        // TableRow builds the row prefab once, and the VR copy below reuses that same prefab
        // instead of building a second one.
        details.TableItemClone = TableRow();
        // An empty suffix gives the 2D sub menu plain names, and the VR call passes "3d" so its
        // objects can be told apart.
        details.SubMenu = SubMenu(t, "");
        SceneKit.Button("ButtonNext", t, details.OnClickedNext);

        details.TextScoresValue_3d = SceneKit.Label("TextScore3d", vr);
        details.TextSkillValue_3d = SceneKit.Label("TextSkill3d", vr);
        details.TextMudraValue_3d = SceneKit.Label("TextCoins3d", vr);
        details.TextRankValue_3d = SceneKit.Label("TextRank3d", vr);
        details.TextRankSuffix_3d = SceneKit.Label("TextRankSuffix3d", vr);
        details.TextRaceTime_3d = SceneKit.Label("TextRaceTime3d", vr);
        details.PivotCupGold_3d = Labelled("CupGold3d", vr, "Gold cup");
        details.PivotCupSilver_3d = Labelled("CupSilver3d", vr, "Silver cup");
        details.PivotCupBronze_3d = Labelled("CupBronze3d", vr, "Bronze cup");
        details.Star_1_ON_3d = Labelled("Star1_3d", vr, "*");
        details.Star_2_ON_3d = Labelled("Star2_3d", vr, "*");
        details.Star_3_ON_3d = Labelled("Star3_3d", vr, "*");
        details.Star_4_ON_3d = Labelled("Star4_3d", vr, "*");
        details.Star_5_ON_3d = Labelled("Star5_3d", vr, "*");
        details.Star_1_OFF_3d = Labelled("Star1Off_3d", vr, "-");
        details.Star_2_OFF_3d = Labelled("Star2Off_3d", vr, "-");
        details.Star_3_OFF_3d = Labelled("Star3Off_3d", vr, "-");
        details.Star_4_OFF_3d = Labelled("Star4Off_3d", vr, "-");
        details.Star_5_OFF_3d = Labelled("Star5Off_3d", vr, "-");
        details.Item_OnAirObj_3d = Labelled("OnAir3d", vr, "On air");
        details.TextValueOnAir_3d = SceneKit.Label("OnAirValue3d", details.Item_OnAirObj_3d.transform);
        details.Item_OffroadObj_3d = Labelled("OffRoad3d", vr, "Off road");
        details.TextValueOffroad_3d = SceneKit.Label("OffroadValue3d", details.Item_OffroadObj_3d.transform);
        details.Item_DriftObj_3d = Labelled("Drift3d", vr, "Drift");
        details.TextValueDrift_3d = SceneKit.Label("DriftValue3d", details.Item_DriftObj_3d.transform);
        details.Item_PerfectDriveObj_3d = Labelled("Perfect3d", vr, "Perfect drive");
        details.TextValuePerfectDrive_3d = SceneKit.Label("PerfectValue3d", details.Item_PerfectDriveObj_3d.transform);
        details.Item_OpponentContactObj_3d = Labelled("Contact3d", vr, "Opponent contact");
        details.TextValueContact_3d = SceneKit.Label("ContactValue3d", details.Item_OpponentContactObj_3d.transform);
        details.Item_KnockOutObj_3D = Labelled("KnockOut3d", vr, "Knock out");
        details.TextValueKnockOut_3d = SceneKit.Label("KnockOutValue3d", details.Item_KnockOutObj_3D.transform);
        details.IconScalePivot_OnAirObj_3d = details.Item_OnAirObj_3d;
        details.IconScalePivot_OffroadObj_3d = details.Item_OffroadObj_3d;
        details.IconScalePivot_DriftObj_3d = details.Item_DriftObj_3d;
        details.IconScalePivot_PerfectDriveObj_3d = details.Item_PerfectDriveObj_3d;
        details.IconScalePivot_OpponentContactObj_3d = details.Item_OpponentContactObj_3d;
        details.IconScalePivot_KnockOutObj_3D = details.Item_KnockOutObj_3D;
        details.GlowClone_3d = SceneKit.Node("GlowClone3d", vr);
        details.GlowClone_3d.SetActive(false);
        details.GlowPosAir_3d = SceneKit.Node("GlowPosAir3d", details.Item_OnAirObj_3d.transform).transform;
        details.GlowPosOffroad_3d = SceneKit.Node("GlowPosOffroad3d", details.Item_OffroadObj_3d.transform).transform;
        details.GlowPosDrift_3d = SceneKit.Node("GlowPosDrift3d", details.Item_DriftObj_3d.transform).transform;
        details.GlowPosPerfect_3d = SceneKit.Node("GlowPosPerfect3d", details.Item_PerfectDriveObj_3d.transform).transform;
        details.GlowPosOpponent_3d = SceneKit.Node("GlowPosOpponent3d", details.Item_OpponentContactObj_3d.transform).transform;
        details.GlowPosKnockOut_3D = SceneKit.Node("GlowPosKnockOut3d", details.Item_KnockOutObj_3D.transform).transform;
        details.ScrollRectContentPlayers_3d = SceneKit.Add<RectTransform>("Table3d", vr);
        details.ParentForOneItem_3d = details.ScrollRectContentPlayers_3d;
        details.TableItemClone_3d = details.TableItemClone;
        details.SubMenu_3d = SubMenu(vr, "3d");
        SceneKit.Button("ButtonNext3d", vr, details.OnClickedNext);
    }

    /// <summary>
    /// Builds a sub menu whose menu, restart and leaders buttons are wired to its own component,
    /// and returns the sub menu's game object for the details window to store. The suffix is
    /// appended to every object name, so "3d" turns ButtonMenu into ButtonMenu3d.
    /// </summary>
    static GameObject SubMenu(Transform parent, string suffix)
    {
        WndRaceDetailsSubMenu subMenu = SceneKit.Add<WndRaceDetailsSubMenu>("SubMenu" + suffix, parent);
        SceneKit.Button("ButtonMenu" + suffix, subMenu.transform, subMenu.OnClick_Menu);
        SceneKit.Button("ButtonRestart" + suffix, subMenu.transform, subMenu.OnClick_Restart);
        SceneKit.Button("ButtonLeaders" + suffix, subMenu.transform, subMenu.OnClick_Leaders);
        return subMenu.gameObject;
    }

    /// <summary>
    /// Builds the racers-table row prefab through EngineHost.BuildAsset: rank, name and time labels
    /// plus a bare node named You, stored as MarkedSprite. The LayoutElement only matters if the
    /// table has a layout group.
    /// </summary>
    static GameObject TableRow()
    {
        return EngineHost.BuildAsset(() =>
        {
            TablePlayerOneItem row = new GameObject("Row").AddComponent<TablePlayerOneItem>();
            row.gameObject.AddComponent<LayoutElement>();
            row.TextRankVal = SceneKit.Label("Rank", row.transform);
            row.TextNameVal = SceneKit.Label("Name", row.transform);
            row.TextTimeVal = SceneKit.Label("Time", row.transform);
            row.MarkedSprite = SceneKit.Node("You", row.transform);
            return row.gameObject;
        });
    }
}
