// Stand-in for UnityEngine's Debug (engine stand-in; see README): one line per message on stdout.
using System;

namespace UnityEngine
{
    public sealed class Debug
    {
        private static string Text(object message)
        {
            return message == null ? "Null" : message.ToString().Replace("\r", "").Replace("\n", " | ");
        }

        public static void Log(object message)
        {
            Console.WriteLine(Text(message));
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("WARNING " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + Text(message));
        }

        // The exception and its stack on one line, without the engine's reflection frames.
        internal static void LogException(Exception exception)
        {
            var parts = new System.Collections.Generic.List<string>();
            foreach (string line in exception.ToString().Split('\n'))
            {
                string l = line.Trim();
                if (l.Length > 0 && !l.Contains("System.Reflection.") && !l.Contains("InvokeStub_") && !l.Contains("UnityEngine.EngineHost."))
                {
                    parts.Add(l);
                }
            }
            LogError(string.Join(" | ", parts));
        }

        // Drawing is for the editor's scene view: nothing to draw here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
