using UnityEngine;

/// <summary>
/// Build index 1: the start screen.
/// </summary>
public static class StartScreenScene
{
    public static void Build()
    {
        SceneKit.Node("StartScreen");
    }
}
