// Stand-in for UnityEngine's Application (engine stand-in; see README).
using System;
using System.IO;

namespace UnityEngine
{
    public class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".racegame");
                }
                Directory.CreateDirectory(dir);
                return dir;
            }
        }

        // Unity's default Player Settings version (the project settings are not in the repository).
        public static string version
        {
            get { return "1.0"; }
        }

        // OnApplicationQuit goes to every behaviour (at the end of the frame); the host reads EngineHost.QuitRequested and stops.
        public static void Quit()
        {
            EngineHost.QuitRequested = true;
            EngineHost.OnQuit();
        }
    }
}
