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

        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogWarning(object message)
        {
            Console.WriteLine("WARNING " + Text(message));
        }

        public static void LogError(object message)
        {
            Console.WriteLine("ERROR " + Text(message));
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        public static void LogException(Exception exception)
        {
            LogError(exception);
        }

        // Drawing is for the editor's scene view: nothing to draw here.
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }
}
