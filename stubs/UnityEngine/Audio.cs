// Stand-in for the Unity engine's AudioSource, AudioClip, AudioListener and
// UnityEngine.Audio.AudioMixerSnapshot (engine stand-in; see README). Nothing is heard: a source
// keeps its clip, volume and playing state (a clip, having no samples here, plays until stopped).
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        private float m_Volume = 1f;

        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }

        public float volume
        {
            get { return m_Volume; }
            set { m_Volume = Mathf.Clamp01(value); }
        }

        // As in Unity, a source without a clip plays nothing.
        public void Play()
        {
            isPlaying = clip != null;
        }
    }

    public class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
            Debug.Log("AudioMixerSnapshot : TransitionTo " + name + " over " + timeToReach + " s");
        }
    }
}
