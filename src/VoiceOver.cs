using UnityEngine;

/// <summary>
/// The race announcer. Each voice line is an AudioSource set in the inspector (like the game's UI
/// sounds); every line played is logged.
/// RCRankCalculation reports the main player's rank and lap distance every frame: while the race
/// runs, a better rank than the last one reported plays the overtaking line (at most once per
/// m_OvertakeLinePause seconds), and on the last lap the last-stretch line plays once when less
/// than m_LastStretchDistance remains (after more than that was seen on the last lap).
/// </summary>
public class VoiceOver : MonoBehaviour
{
    public static VoiceOver Instance;

    [Header("Voice lines:")]
    public AudioSource m_SndLetsGo;
    public AudioSource m_SndLevelDetails;
    public AudioSource m_SndOvertakingOpponent;
    public AudioSource m_SndRaceEndReachedFirst;
    public AudioSource m_SndLastStretch;

    [Header("Rules:")]
    public float m_OvertakeLinePause = 3.0f;
    public float m_LastStretchDistance = 200.0f;

    [Header("Debug values:")]
    public int m_CurrentRank = 0;
    public float m_DistanceRemaining = 0.0f;

    private float _lastOvertakeLineTime = -1000.0f;
    private bool _isLastStretchArmed = false;
    private bool _isLastStretchPlayed = false;

    /// <summary>
    /// Rank 1 is the leader. The first report only records the rank; an overtaking line needs a
    /// rank better than the previous report while the race is running.
    /// </summary>
    public void SetRank(int _rank, int _racersCount)
    {
        int _previousRank = m_CurrentRank;
        m_CurrentRank = _rank;

        if (_previousRank <= 0 || _rank <= 0)
        {
            return;
        }

        if (_rank < _previousRank && IsRaceRunning())
        {
            if (Time.time - _lastOvertakeLineTime >= m_OvertakeLinePause)
            {
                Play_OvertakingOpponent();
            }
        }
    }

    /// <summary>
    /// Distance left to the finish line of the current lap.
    /// </summary>
    public void SetDistanceRemaing(float _distance)
    {
        m_DistanceRemaining = _distance;

        if (_isLastStretchPlayed || !IsRaceRunning() || !IsLastLap())
        {
            return;
        }

        // The line needs the distance to have been seen above the mark on the last lap first, so
        // the frame in which the lap counter has moved on but the distance is still the old lap's
        // does not fire it.
        if (_distance >= m_LastStretchDistance)
        {
            _isLastStretchArmed = true;
        }
        else if (_isLastStretchArmed && _distance > 0.0f)
        {
            _isLastStretchPlayed = true;
            PlayLine(m_SndLastStretch, "LastStretch");
        }
    }

    public void Play_LetsGoAfter321()
    {
        PlayLine(m_SndLetsGo, "LetsGoAfter321");
    }

    public void Play_LevelDetails()
    {
        PlayLine(m_SndLevelDetails, "LevelDetails");
    }

    public void Play_OvertakingOpponent()
    {
        _lastOvertakeLineTime = Time.time;
        PlayLine(m_SndOvertakingOpponent, "OvertakingOpponent");
    }

    public void Play_RaceEndReachedFirst()
    {
        PlayLine(m_SndRaceEndReachedFirst, "RaceEndReachedFirst");
    }

    private void PlayLine(AudioSource _line, string _lineName)
    {
        Debug.Log("VoiceOver : Play : " + _lineName);

        if (_line)
        {
            _line.Play();
        }
        else
        {
            Debug.LogError("VoiceOver : PlayLine : sound for " + _lineName + " == null");
        }
    }

    private bool IsRaceRunning()
    {
        return RCGameManager.Instance && RCGameManager.Instance.m_GameState == RCGameManager.GameState.Race;
    }

    /// <summary>
    /// RCGameManager.CurrentLap counts from 1, so the last lap is CurrentLap == NumberOfLaps.
    /// </summary>
    private bool IsLastLap()
    {
        if (!RCGameManager.Instance)
        {
            return false;
        }
        return RCGameManager.Instance.CurrentLap >= RCGameManager.Instance.NumberOfLaps;
    }

    private void Awake()
    {
        Instance = this;
    }
}
