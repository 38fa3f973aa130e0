/*
 * Collects statistics for the main racer's race in a single shared Instance. The setters for timed
 * and counted values do nothing while isIgnoreSetValues is set. The race end event sets that lock,
 * so later updates cannot change the final figures. ResetAll lifts the lock and zeroes the values.
 * The racer's name comes from the MainRacerEnter event.
 */
using UnityEngine;

public class RaceDetailsData : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so the last instance to wake is the one used.
    /// </summary>
    public static RaceDetailsData Instance;


    [Header("Dont edit it, its automate sets")]
    public string mainRacerName = string.Empty;
    public int playerRank;
    public string rankSuffix = "--";
    public double raceTime = 0;
    public float OffroadTime = 0;
    public float OnAirTime = 0;
    public float DriftTime = 0;
    public int PerfectDriveCount = 0;
    public int m_KnockOut = 0;
    /// <summary>
    /// While this is true, the five Set methods for times and counts return without changing
    /// anything.
    /// </summary>
    public bool isIgnoreSetValues = false;



    /// <summary>
    /// Clears the lock first, because while it is set the zeroing calls would be ignored.
    /// </summary>
    public void ResetAll()
    {
        Debug.Log("RaceDetailsData : ResetAll");
        SetIgnoreChanges(false);
        SetDriftTime(0);
        SetOffroadTime(0);
        SetOnAirTime(0);
        SetKnockOutCount(0);
        SetPerfectDriveCount(0);
    }

    public void SetIgnoreChanges(bool isIgnore)
    {
        Debug.Log("RaceDetailsData : SetIgnoreChanges = " + isIgnore);
        isIgnoreSetValues = isIgnore;
    }

    public void SetOffroadTime(float val)
    {
        if (isIgnoreSetValues)
            return;


        OffroadTime = val;
    }
    public void SetOnAirTime(float val)
    {
        if (isIgnoreSetValues)
            return;
        OnAirTime = val;
    }

    public void SetDriftTime(float val)
    {
        if (isIgnoreSetValues)
            return;
        DriftTime = val;
    }
    public void SetPerfectDriveCount(int val)
    {
        if (isIgnoreSetValues)
            return;
        PerfectDriveCount = val;
    }
    public void SetKnockOutCount(int val)
    {
        if (isIgnoreSetValues)
            return;
        m_KnockOut = val;
    }


    public string GetMainRacerName()
    {
        return mainRacerName;
    }
    public int GetPlayerRank()
    {
        return playerRank;
    }
    public string GetPlayerRankSuffix()
    {
        return rankSuffix;
    }
    public double GetRaceTime()
    {
        return raceTime;
    }
    public float GetOffroadTime()
    {
        return OffroadTime;
    }
    public float GetOnAirTime()
    {
        return OnAirTime;
    }
    public float GetDriftTime()
    {
        return DriftTime;
    }
    public int GetPerfectDriveCount()
    {
        return PerfectDriveCount;
    }
    public int GetKnockOut()
    {
        return m_KnockOut;
    }

    /// <summary>
    /// Takes the same lock as the race end handler.
    /// </summary>
    void OnReplayFinish()
    {
        Debug.Log("RaceDetailsData : OnReplayFinish");
        SetIgnoreChanges(true);
    }

    void OnRaceEnd()
    {
        Debug.Log("RaceDetailsData : OnRaceEnd");
        SetIgnoreChanges(true);
    }

    void OnStartRace()
    {
        Debug.Log("RaceDetailsData : OnStartRace");
        ResetAll();
    }

    void OnMainRacerEnter(Transform racer)
    {
        mainRacerName = racer.name;
    }

    void SubscribeEvents()
    {
        Debug.Log("RaceDetailsData : SubscribeEvents");
        // Handlers are added in Start, so events raised before this object's Start runs are not
        // received.
        RCEventHandler.EndRace += new RCEventHandler.Genaral(OnRaceEnd);
        RCEventHandler.MainRacerEnter += ((Transform Racer) =>
        {
            OnMainRacerEnter(Racer);
        });
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        SubscribeEvents();
    }
}
