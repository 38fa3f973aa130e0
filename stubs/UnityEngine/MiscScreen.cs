// Stand-in for the Unity engine's Screen, SystemInfo, Cursor, Gizmos and GUI (engine stand-in; see README).
// There is no display: the screen is a fixed 1920x1080, drawing calls draw nothing.
namespace UnityEngine
{
    public sealed class Screen
    {
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    public sealed class SystemInfo
    {
        // The phone the game is made for has a gyroscope, so the splash offers its VR / normal choice.
        public static bool supportsGyroscope { get { return true; } }
    }

    public class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public sealed class Gizmos
    {
        public static Color color { get; set; } = Color.white;

        public static void DrawCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
        }

        public static void DrawSphere(Vector3 center, float radius)
        {
        }

        public static void DrawWireSphere(Vector3 center, float radius)
        {
        }
    }

    public class GUI
    {
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }

        public static void DrawTexture(Rect position, Texture image)
        {
        }
    }
}
