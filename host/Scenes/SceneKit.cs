using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The few object shapes the scene builders repeat: a node, a label, a button wired to its target.
/// </summary>
public static class SceneKit
{
    public static GameObject Node(string name, Transform parent = null)
    {
        GameObject node = new GameObject(name);
        if (parent != null)
        {
            node.transform.SetParent(parent, false);
        }
        return node;
    }

    public static T Add<T>(string name, Transform parent) where T : Component
    {
        return Node(name, parent).AddComponent<T>();
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    public static Button Button(string name, Transform parent, UnityAction onClick)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>
    /// The scene's music player: its source and one track per music style of the settings windows.
    /// </summary>
    public static void Music(GameObject holder, AudioSource source)
    {
        AudioManager audio = holder.AddComponent<AudioManager>();
        audio.m_MusicSource = source;
        for (int i = 0; i < 3; i++)
        {
            audio.m_MusicTracks.Add(new AudioClip { name = "MusicStyle" + i });
        }
    }

    /// <summary>
    /// Every sound the scene holds, the music aside, takes the effects volume.
    /// </summary>
    public static void EffectSounds()
    {
        AudioManager audio = Object.FindObjectOfType<AudioManager>();
        foreach (AudioSource source in Resources.FindObjectsOfTypeAll<AudioSource>())
        {
            if (source != audio.m_MusicSource)
            {
                audio.m_SfxSources.Add(source);
            }
        }
    }
}
