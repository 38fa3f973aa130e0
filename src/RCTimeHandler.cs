using System;
using UnityEngine;

/// <summary>
/// time handler for photon 
/// </summary>
public class RCTimeHandler : MonoBehaviour
{
    private float m_MPElapsedTime;

    private bool m_IsRaceStarted;

    private float m_Time;

    public static RCTimeHandler Intance;


    /// <summary>
    /// Time that has elapsed from the start of the race to the current moment
    /// </summary>
    public static float TimeElapse
    {
        get
        {
            if (Intance == null)
            {
                return 0;
            }
            if (!Intance.m_IsRaceStarted)
            {
                return 0;
            }
            var _timeElapsed = 0f;

            //normal time
            if (!GlobalMultiplayerValues.IsMultiplayer)
            {
                _timeElapsed = Time.time - Intance.m_Time;
                return _timeElapsed;
            }

            // MP time
            _timeElapsed = (float)PhotonNetwork.time - Intance.m_Time;
            return _timeElapsed;
        }
    }

    #region Monobahaviour
    private void Start()
    {
        Intance = this;

        m_MPElapsedTime = 0;

        m_IsRaceStarted = false;

        m_Time = 0f;

        RCEventHandler.StartRace += () =>
        {
            if (!GlobalMultiplayerValues.IsMultiplayer)
            {
                // Only the offline start time is captured here; online, the start time comes from
                // setRaceStartTime.
                m_Time = Time.time;
            }

            m_IsRaceStarted = true;
        };
    }

    #endregion

    /// <summary>
    /// format time to string
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static string FormatTime(double time)
    {
        var _ts = TimeSpan.FromSeconds(time);
        var _timeStr = string.Format("{0:D2}:{1:D2}:{2:D2}", _ts.Minutes, _ts.Seconds, _ts.Milliseconds / 100);
        return _timeStr;
    }

    /// <summary>
    /// get Race Start Time
    /// </summary>
    /// <returns></returns>
    public float getRaceStartTime()
    {
        return m_Time;
    }

    public float setRaceStartTime(float startTime)
    {
        m_Time = startTime;
        return m_Time;
    }

    public void setTime(float time)
    {
        m_MPElapsedTime = time;
    }

    private void OnDestroy()
    {

    }
}
