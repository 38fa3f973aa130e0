// Stand-in for UnityEngine's Time (engine stand-in; see README): the clock moves only in EngineHost.Frame.
namespace UnityEngine
{
    public class Time
    {
        internal const float Step = 1f / 30f;

        internal static double s_Time;
        internal static float s_DeltaTime;
        internal static double s_UnscaledTime;
        internal static int s_FrameCount;
        internal static bool s_InFixedStep;
        private static float s_TimeScale = 1f;

        internal static void Advance()
        {
            s_FrameCount++;
            // Real time grows by the fixed step each frame, unlike Unity, where
            // realtimeSinceStartup reads the wall clock.
            s_UnscaledTime += Step;
            s_DeltaTime = Step * s_TimeScale;
            s_Time += s_DeltaTime;
        }

        public static float time
        {
            get { return (float)s_Time; }
        }

        // Inside FixedUpdate, deltaTime is the fixed step (as in Unity).
        public static float deltaTime
        {
            get { return s_InFixedStep ? fixedDeltaTime : s_DeltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return Step; }
        }

        public static float realtimeSinceStartup
        {
            get { return (float)s_UnscaledTime; }
        }

        public static float timeScale
        {
            get { return s_TimeScale; }
            set { s_TimeScale = value < 0f ? 0f : value; }
        }
    }
}
