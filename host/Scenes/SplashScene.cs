/*
 * Builds the splash screen's canvas at runtime: a SplashScreenImage component on the canvas gets
 * its loading slider, tap text, mode panel with two buttons wired to its own click handlers, and a
 * popup.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Build index 0: the splash screen with its loading bar, text and the VR / normal mode buttons.
/// </summary>
public static class SplashScene
{
    public static void Build()
    {
        GameObject canvas = SceneKit.Node("SplashCanvas");
        canvas.AddComponent<Canvas>();
        SplashScreenImage splash = canvas.AddComponent<SplashScreenImage>();
        splash.m_SliderLoading = SceneKit.Add<Slider>("LoadingBar", canvas.transform);
        splash.TapToContinueText = SceneKit.Label("TapToContinueText", canvas.transform);
        splash.GameModePanel = SceneKit.Node("GameModePanel", canvas.transform);
        splash.ButtonVR = SceneKit.Button("ButtonVR", splash.GameModePanel.transform, splash.OnClickedVr);
        splash.ButtonNormal = SceneKit.Button("ButtonNormal", splash.GameModePanel.transform, splash.OnClickedNonVr);
        splash.Popup = SceneKit.Node("Popup", canvas.transform);
        // Only the popup is switched off at build time; everything else starts active.
        splash.Popup.SetActive(false);
    }
}
