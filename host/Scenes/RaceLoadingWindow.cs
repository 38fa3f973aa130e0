/*
 * Builds the start screen's loading window. StartScreenScene.Window adds the WndStartScreenLoading
 * component and returns the 2D pivot t and the VR pivot ui3d, and each field of the component is
 * then wired to a new child under one of the two. The VR half repeats the 2D half field for field
 * with a 3d suffix, and both Ready buttons call the same OnClickedReady.
 */
using StartScreen;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start screen's race loading window: the level's name, brief, laps, racers and tip,
/// the progress bar and the Ready button, in a 2D and a VR copy; it goes along into the race scene.
/// </summary>
public static class RaceLoadingWindow
{
    public static GameObject Build(Transform parent)
    {
        Transform t, ui3d;
        WndStartScreenLoading loading = StartScreenScene.Window<WndStartScreenLoading>("WndLoading", parent, out t, out ui3d);
        loading.TextRaceNameValue = SceneKit.Label("TextRaceName", t);
        loading.TextBriefValue = SceneKit.Label("TextBrief", t);
        loading.TextLapsValue = SceneKit.Label("TextLaps", t);
        loading.TextRacersValue = SceneKit.Label("TextRacers", t);
        loading.TextTipsValue = SceneKit.Label("TextTip", t);
        loading.TextPercentsValue = SceneKit.Label("TextPercents", t);
        loading.ProgressBar = SceneKit.Add<Slider>("ProgressBar", t);
        // The loading images hang off the window root rather than the 2D pivot: one Image per race
        // scene, named by that scene's name.
        loading.m_LoadingScreensParent = SceneKit.Node("LoadingImages", loading.transform).transform;
        foreach (string scene in new[] { "RaceTrack_City", "RaceTrack_Desert", "Tutorial_Level" })
        {
            SceneKit.Add<Image>(scene, loading.m_LoadingScreensParent);
        }
        loading.m_MyPivot_2D = t;
        // Each copy gets its own canvas with a CanvasScaler under its own pivot.
        loading.m_MyCanvas_2D = SceneKit.Add<Canvas>("Canvas2d", t);
        loading.m_MyCanvas_2D.gameObject.AddComponent<CanvasScaler>();
        // A static and an animated background each hold their own level RawImage, in both copies.
        loading.BackGroundNotLoadStatic = SceneKit.Node("BackgroundStatic", t);
        loading.m_LevelRawImage_Static_2d = SceneKit.Add<RawImage>("LevelImageStatic", loading.BackGroundNotLoadStatic.transform);
        loading.BackGroundLoadedAnimated = SceneKit.Node("BackgroundAnimated", t);
        loading.m_LevelRawImage_Animated_2d = SceneKit.Add<RawImage>("LevelImageAnimated", loading.BackGroundLoadedAnimated.transform);
        // The not-loaded pivot carries a "Loading..." text, while the Ready button sits under the
        // loaded pivot.
        loading.PivotOnNotLoadedRoot = StartScreenScene.Pivot("NotLoaded", t, "Loading...");
        loading.PivotOnAllLoadedRoot = SceneKit.Node("Loaded", t);
        loading.m_ButtonContinue_2d = SceneKit.Button("ButtonReady", loading.PivotOnAllLoadedRoot.transform, loading.OnClickedReady).gameObject;
        loading.m_MyPivot_3D = ui3d;
        loading.m_MyCanvas_3D = SceneKit.Add<Canvas>("Canvas3d", ui3d);
        loading.m_MyCanvas_3D.gameObject.AddComponent<CanvasScaler>();
        loading.TextRaceNameValue_3d = SceneKit.Label("TextRaceName3d", ui3d);
        loading.TextBriefValue_3d = SceneKit.Label("TextBrief3d", ui3d);
        loading.TextLapsValue_3d = SceneKit.Label("TextLaps3d", ui3d);
        loading.TextRacersValue_3d = SceneKit.Label("TextRacers3d", ui3d);
        loading.TextTipsValue_3d = SceneKit.Label("TextTip3d", ui3d);
        loading.TextPercentsValue_3d = SceneKit.Label("TextPercents3d", ui3d);
        loading.ProgressBar_3d = SceneKit.Add<Slider>("ProgressBar3d", ui3d);
        loading.BackGroundNotLoadStatic_3d = SceneKit.Node("BackgroundStatic3d", ui3d);
        loading.m_LevelRawImage_Static_3d = SceneKit.Add<RawImage>("LevelImageStatic3d", loading.BackGroundNotLoadStatic_3d.transform);
        loading.BackGroundLoadedAnimated_3d = SceneKit.Node("BackgroundAnimated3d", ui3d);
        loading.m_LevelRawImage_Animated_3d = SceneKit.Add<RawImage>("LevelImageAnimated3d", loading.BackGroundLoadedAnimated_3d.transform);
        loading.PivotOnNotLoadedRoot_3d = StartScreenScene.Pivot("NotLoaded3d", ui3d, "Loading...");
        loading.PivotOnAllLoadedRoot_3d = SceneKit.Node("Loaded3d", ui3d);
        loading.m_ButtonContinue_3d = SceneKit.Button("ButtonReady3d", loading.PivotOnAllLoadedRoot_3d.transform, loading.OnClickedReady).gameObject;
        // The window is deactivated only after every reference is set, so the whole window starts
        // hidden.
        loading.gameObject.SetActive(false);
        return loading.gameObject;
    }
}
