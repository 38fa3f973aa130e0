/*
 * Play sessions are recorded per level, and completed ones are appended to a JSON file in the
 * persistent data path. Start resolves the season manager, subscribes to the race start and end
 * events, and loads the existing file. StartSession stamps a new session with the current level
 * name. StopSession saves that session only if the level name still matches. Every save adds the
 * session to the in-memory list and rewrites the whole file.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

public class GameStats : MonoBehaviour
{
    public bool m_isSessionStarted;
    public GameStatsPlaySession m_CurrentSession = null;
    solneNiaSeasonManager m_solneNiaSeasonManager = null;
    public GameStatsSessions m_AllSessions;

    [Header("Simple timer:")]
    public float m_PlayTimer = 0f;

    public void StartSession()
    {
        Debug.Log("GameStats : StartSession ");
        // Start must have run before this call, because the season manager reference is assigned
        // there.
        string _levelName = m_solneNiaSeasonManager.CurrentLevelName;
        m_CurrentSession = new GameStatsPlaySession(_levelName);
        m_isSessionStarted = true;
    }

    public void StopSession()
    {
        Debug.Log("GameStats : StopSession ");

        string _levelName = m_solneNiaSeasonManager.CurrentLevelName; 

        bool _isStopOk = false;
        // When no session exists, nothing is saved and the started flag is left unchanged.
        if (m_CurrentSession != null)
        {
            _isStopOk = m_CurrentSession.StopSession(_levelName);
            m_isSessionStarted = false;
        }
        else
        {
            Debug.LogError("GameStats : StopSession : CANT STOP, session not exist");
        }

        if (_isStopOk)
            SaveSession(m_CurrentSession);
    }

    public void DesstroySession()
    {

    }

    void SaveSession(GameStatsPlaySession _session)
    {
        if (m_AllSessions != null)
        {
            m_AllSessions.SaveSession(_session);
        }
        else
        {
            Debug.LogError("!!!");
        }
    }

    void ReadSessions()
    {
        // The file name is fixed. If the file does not exist, the list starts empty.
        m_AllSessions = new GameStatsSessions(Path.Combine(Application.persistentDataPath, "GameStatsData.JSON"));
    }

    void OnRaceStart()
    {
        StartSimpleCounter();
    }

    void OnRaceEnd()
    {
        StopSimpleCounter();
    }

    void StartSimpleCounter()
    {


    }

    void StopSimpleCounter()
    {

    }

    void SaveSimpleCounter()
    {

    }

    void UpdateSimpleCounter()
    {

    }

    void Awake()
    {

    }

    void Start()
    {
        m_solneNiaSeasonManager = solneNiaSeasonManager.getInstance();

        // Race start and end events are routed to the timer methods.
        RCEventHandler.StartRace += OnRaceStart;
        RCEventHandler.EndRace += OnRaceEnd;

        ReadSessions();
    }

    void Update()
    {
        UpdateSimpleCounter();
    }

}

[System.Serializable]
public class GameStatsSessions
{
    public List<GameStatsPlaySession> m_Sessions = null;
    string _persistentDataPath;
    public string m_GameStatsFileName = "from Constructor";

    public GameStatsSessions(string _dataPath)
    {
        m_Sessions = new List<GameStatsPlaySession>();

        m_GameStatsFileName = _dataPath;
        string _dataFromFile = ReadFile(m_GameStatsFileName);

        // An empty result means the file is missing, and the empty list from the line above is
        // kept. Otherwise the stored list replaces it.
        if (_dataFromFile != string.Empty)
        {
            SavedSessions _SavedSessions = JsonUtility.FromJson<SavedSessions>(_dataFromFile);
            m_Sessions = _SavedSessions.m_SessionsList;
        }

    }

    /// <summary>
    /// The whole list is serialized on every call, so each save rewrites all sessions recorded so
    /// far.
    /// </summary>
    public void SaveSession(GameStatsPlaySession _session)
    {
        m_Sessions.Add(_session);

        SavedSessions _SessionsForSave = new SavedSessions() { m_SessionsList = m_Sessions };
        string _json = JsonUtility.ToJson(_SessionsForSave);

        SaveFile(m_GameStatsFileName, _json);
    }

    public string ReadFile(string _path)
    {
        Debug.Log("GameStats : ReadFile : PATH = " + _path);

        if (File.Exists(_path))
        {
            string _resultData = File.ReadAllText(_path);
            return _resultData;
        }
        else
        {
            Debug.Log("GameStats : ReadFile : file not exist");
            return string.Empty;
        }
    }

    void SaveFile(string _path, string _data)
    {
        Debug.Log("GameStats : SaveFile : PATH = " + _path);
        File.WriteAllText(_path, _data);
    }

}

/// <summary>
/// This wrapper is needed because JsonUtility cannot serialize a bare List at the top level.
/// </summary>
[System.Serializable]
public class SavedSessions
{
    public List<GameStatsPlaySession> m_SessionsList;
}

[System.Serializable]
public class GameStatsPlaySession
{
    public System.DateTime m_StartTime;
    public System.DateTime m_StopTime;
    public string m_LevelName;
    public float m_PlayLevelTime;
    public float m_FinishTime;

    public GameStatsPlaySession(string _levelName)
    {
        m_LevelName = _levelName;
        m_StartTime = System.DateTime.Now;
    }

    /// <summary>
    /// Returns true only when the given level name equals the one recorded at construction; no
    /// field is changed.
    /// </summary>
    public bool StopSession(string _levelName)
    {
        bool res = false;

        if (m_LevelName == _levelName)
        {
            res = true;
        }

        return res;
    }
}
