using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the host (the game's start) in its own process with its own GAME_DATA_DIR, types the
/// given commands and returns what it printed. The game keeps static state, so each run starts
/// fresh; runs on the same folder see what the earlier ones saved.
/// </summary>
public sealed class HostRun : IDisposable
{
    public readonly string DataDir = Path.Combine(Path.GetTempPath(), "racegame-test-" + Guid.NewGuid().ToString("N"));

    public HostRun()
    {
        Directory.CreateDirectory(DataDir);
    }

    public string Type(params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Host.dll"))
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            UseShellExecute = false
        };
        start.Environment["GAME_DATA_DIR"] = DataDir;
        using (Process host = Process.Start(start))
        {
            host.StandardInput.Write(string.Join("\n", commands) + "\nquit\n");
            host.StandardInput.Close();
            string output = host.StandardOutput.ReadToEnd();
            host.WaitForExit();
            return output;
        }
    }

    public void Dispose()
    {
        Directory.Delete(DataDir, true);
    }
}
