/*
 * Holds the race state (PreRace, Race, End, GameOver) and lap settings. RCEventHandler's StartRace
 * and GameOver events set the state, and MainRacerEnter supplies the player car and its
 * RCCheckPointCounter. Once a car is known, Update compares its lap count with NumberOfLaps to end
 * the race and then the game.
 */
using UnityEngine;

public class RCGameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. The last instance to wake wins.
    /// </summary>
    public static RCGameManager Instance;


    public float BestLapTime;
    public Environment m_Environment;
    public int NumberOfLaps = 2;

    public GameState m_GameState;

    private Transform m_MainRacer;

    private RCCheckPointCounter m_CheckPointCounter;

    public Cubemap CubeMap;

    /// <summary>
    /// Current Lap + 1
    /// </summary>
    public float CurrentLap
    {
        // Returns 0 until MainRacerEnter supplies a counter. Example: Lap 0 returns 1.
        get
        {
            if (m_CheckPointCounter != null)
            {
                return m_CheckPointCounter.Lap + 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// SetGameState_PreRace
    /// </summary>
    public void SetGameState_PreRace()
    {
        SetGameState(GameState.PreRace);
    }

    /// <summary>
    /// SetGameState_Race
    /// </summary>
    public void SetGameState_Race()
    {
        SetGameState(GameState.Race);
    }

    /// <summary>
    /// SetGameState_End
    /// </summary>
    public void SetGameState_End()
    {
        SetGameState(GameState.End);
    }

    public void SetGameState_GameOver()
    {
        SetGameState(GameState.GameOver);
    }

    private void SetGameState(GameState _gameState)
    {
        m_GameState = _gameState;
    }

    /// <summary>
    /// GetIsPreRaceNow
    /// </summary>
    /// <returns></returns>
    public bool GetIsPreRaceNow()
    {
        if (m_GameState == GameState.PreRace)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// GetBestRaceTime
    /// </summary>
    public float GetBestRaceTime => BestLapTime * NumberOfLaps;


    private void Awake()
    {
        Instance = this;
    }


    private void Start()
    {
        RCEventHandler.MainRacerEnter += OnMainRacerEnter;

        RCEventHandler.StartRace += () => { SetGameState_Race(); };
        RCEventHandler.GameOver += () => { SetGameState_GameOver(); };
    }

    private void Update()
    {
        // Waits until MainRacerEnter has run. After that, m_CheckPointCounter is read without a
        // null check.
        if (m_MainRacer == null)
            return;

        // With NumberOfLaps 2, reaching Lap 2 during Race moves the state to End and raises
        // EndRace.
        if (m_CheckPointCounter.Lap >= NumberOfLaps && m_GameState == GameState.Race)
        {
            SetGameState_End();
            RCEventHandler.TriggerEndRaceEvent();
        }

        // One more lap after End (Lap 3 when NumberOfLaps is 2) moves to GameOver. The GameOver
        // event handler sets GameOver again, which changes nothing.
        if (m_CheckPointCounter.Lap >= NumberOfLaps + 1 && m_GameState == GameState.End)
        {
            SetGameState_GameOver();
            RCEventHandler.TriggerGameOver();
        }
    }

    private void OnMainRacerEnter(Transform Racer)
    {
        m_MainRacer = Racer;
        // The counter is fetched once per entering racer and reused every frame.
        m_CheckPointCounter = m_MainRacer.GetComponent<RCCheckPointCounter>();
    }

    public enum Environment
    {
        day,
        Night
    }

    /// <summary>
    /// PreRace ->Race-> end
    /// </summary>
    public enum GameState
    {
        PreRace,
        Race,
        End,
        GameOver
    }
}
