using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part. It registers the scenes and assets, loads scene 0, runs frames
/// and reads typed commands from standard input (see README); the end of input quits as `quit` does.
/// </summary>
public static class Program
{
    public static int Main()
    {
        GameSetup.Register();
        SceneManager.LoadScene(0);
        EngineHost.Frame();
        new Shell(Console.Out).Run(Console.In);
        if (!EngineHost.QuitRequested)
        {
            Application.Quit();
            EngineHost.Frame();
        }
        return 0;
    }
}
