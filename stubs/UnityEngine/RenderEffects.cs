// Stand-in for the Unity engine's Light, LensFlare and ParticleSystem (engine stand-in; see README).
// Nothing is lit or emitted; they hold their values.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }

    public sealed class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
    }

    public class ParticleSystem : Component
    {
        private MinMaxGradient m_StartColor = new MinMaxGradient(Color.white);

        public MainModule main
        {
            get { return new MainModule(this); }
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        // A view on the system's main settings: setting through a copy changes the system.
        public struct MainModule
        {
            private readonly ParticleSystem m_System;

            internal MainModule(ParticleSystem system)
            {
                m_System = system;
            }

            public MinMaxGradient startColor
            {
                get { return m_System.m_StartColor; }
                set { m_System.m_StartColor = value; }
            }
        }

        public struct MinMaxGradient
        {
            private readonly Color m_Color;

            public MinMaxGradient(Color color)
            {
                m_Color = color;
            }
        }
    }
}
