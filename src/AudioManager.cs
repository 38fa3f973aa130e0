using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the background music and applies the player's sound settings: the music track and
/// volume go to the music source, the effects volume to the scene's effect sources. Volumes are
/// 0..1 here; PrefsManager keeps them as 0..10. The instance last awake becomes the static I.
/// </summary>
public class AudioManager : MonoBehaviour
{
    public static AudioManager I;

    [Header("Music:")]
    public AudioSource m_MusicSource;
    /// <summary>
    /// One clip per music style of the settings windows (track index 0, 1, 2).
    /// </summary>
    public List<AudioClip> m_MusicTracks = new List<AudioClip>();

    [Header("Sound effects:")]
    public List<AudioSource> m_SfxSources = new List<AudioSource>();

    // The settings windows read the prefs with these defaults (0..10 volumes).
    private const int DEFAULT_MUSIC_TRACK = 1;
    private const float DEFAULT_MUSIC_VOLUME = 5.0f;
    private const float DEFAULT_FX_VOLUME = 3.0f;

    public void SetMusicVolume(float _volume)
    {
        if (m_MusicSource)
        {
            m_MusicSource.volume = _volume;
        }
        else
        {
            Debug.LogError("AudioManager : SetMusicVolume : m_MusicSource == null");
        }
    }

    public void SetSFXVolume(float _volume)
    {
        foreach (AudioSource source in m_SfxSources)
        {
            if (source)
            {
                source.volume = _volume;
            }
        }
    }

    /// <summary>
    /// Starts the track with this index; the track already playing is left running.
    /// </summary>
    public void SetBGMusic(int _trackIndex)
    {
        if (_trackIndex < 0 || _trackIndex >= m_MusicTracks.Count)
        {
            Debug.LogError("AudioManager : SetBGMusic : no music track " + _trackIndex + " (tracks: " + m_MusicTracks.Count + ")");
            return;
        }

        if (!m_MusicSource)
        {
            Debug.LogError("AudioManager : SetBGMusic : m_MusicSource == null");
            return;
        }

        AudioClip track = m_MusicTracks[_trackIndex];
        if (m_MusicSource.clip == track && m_MusicSource.isPlaying)
        {
            return;
        }

        m_MusicSource.clip = track;
        m_MusicSource.Play();
    }

    /// <summary>
    /// Reads the track and both volumes from PrefsManager and applies them.
    /// </summary>
    public void RefreshSettings()
    {
        PrefsManager prefs = PrefsManager.getInstance();

        SetMusicVolume(prefs.getGameMusicVolume(DEFAULT_MUSIC_VOLUME) / 10.0f);
        SetSFXVolume(prefs.getGameFxVolume(DEFAULT_FX_VOLUME) / 10.0f);
        SetBGMusic(prefs.getGameMusicTrackIndex(DEFAULT_MUSIC_TRACK));
    }

    void Awake()
    {
        I = this;
    }

    void Start()
    {
        RefreshSettings();
    }
}
