using StartScreen;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start screen's race loading window (job 15): the level's name, brief, laps, racers and tip,
/// the progress bar and the Ready button; it goes along into the race scene.
/// </summary>
public static class RaceLoadingWindow
{
    public static GameObject Build(Transform parent)
    {
        WndStartScreenLoading loading = SceneKit.Add<WndStartScreenLoading>("WndLoading", parent);
        Transform t = loading.transform;
        loading.TextRaceNameValue = SceneKit.Label("TextRaceName", t);
        loading.TextBriefValue = SceneKit.Label("TextBrief", t);
        loading.TextLapsValue = SceneKit.Label("TextLaps", t);
        loading.TextRacersValue = SceneKit.Label("TextRacers", t);
        loading.TextTipsValue = SceneKit.Label("TextTip", t);
        loading.TextPercentsValue = SceneKit.Label("TextPercents", t);
        loading.ProgressBar = SceneKit.Add<Slider>("ProgressBar", t);
        loading.m_LoadingScreensParent = SceneKit.Node("LoadingImages", t).transform;
        foreach (string scene in new[] { "RaceTrack_City", "RaceTrack_Desert", "Tutorial_Level" })
        {
            SceneKit.Add<Image>(scene, loading.m_LoadingScreensParent);
        }
        loading.PivotOnAllLoadedRoot = SceneKit.Node("Loaded", t);
        loading.m_ButtonContinue_2d = SceneKit.Button("ButtonReady", loading.PivotOnAllLoadedRoot.transform, loading.OnClickedReady).gameObject;
        GameObject vr = SceneKit.Node("Ui3d", t);
        vr.SetActive(false);
        loading.m_MyCanvas_3D = SceneKit.Add<Canvas>("Canvas3d", vr.transform);
        loading.m_MyCanvas_3D.gameObject.AddComponent<CanvasScaler>();
        loading.ProgressBar_3d = SceneKit.Add<Slider>("ProgressBar3d", vr.transform);
        loading.gameObject.SetActive(false);
        return loading.gameObject;
    }
}
