/*
 * Heads-up display for the main racer, showing elapsed time, lap, rank with its suffix and a
 * wrong-direction icon. It also holds buttons that step the selected vehicle and restart the game.
 * The racer and its RCCheckPointCounter arrive through the MainRacerEnter event. Time and lap
 * update before that event, but rank and the icon wait for it.
 */
using UnityEngine;

public class RCDashboardDisplay : MonoBehaviour {

    public GameObject WrongDirectionIcon;
    public RCCheckPointCounter m_RCCheckPointCounter;
    public UnityEngine.UI.Text m_Lap;
    public UnityEngine.UI.Text Time;
    public UnityEngine.UI.Text m_RankText;
    public UnityEngine.UI.Text m_Suffixfix;
    /// <summary>
    /// Vehicle indices wrap within 0 to 10.
    /// </summary>
    private int maxIndex=11;

    [Header("Debug values:")]

    public Transform MainPlayer;

    public int lap = -1;
    public int Totallaps;
    public int Rank;

    /// <summary>
    /// Mirrors the counter's wrong-direction flag and keeps its last value while no counter is set.
    /// </summary>
    public bool m_IsWringDirection = false;
    private int Index = 0;

    void UpdateWrongDirection()
    {
        if (m_RCCheckPointCounter)
        {
            m_IsWringDirection = m_RCCheckPointCounter.GetisWrongDirection();
        }
        else
        {
            Debug.LogError("m_RCCheckPointCounter == null");
        }

        WrongDirectionIcon.SetActive(m_IsWringDirection);
    }

    void Start()
    {


        RCEventHandler.MainRacerEnter += ((Transform Racer) =>
        {
            MainPlayer = Racer;
            m_RCCheckPointCounter = Racer.GetComponent<RCCheckPointCounter>();
        });

        // The lap total is read once, at Start.
        Totallaps = RCGameManager.Instance.NumberOfLaps;
    }

    // Update is called once per frame
    void Update()
    {
        if (Time)
        {
            Time.text = RCTimeHandler.FormatTime(RCTimeHandler.TimeElapse);
        }
        else
        {
            Debug.LogError("RCDashboardDisplay : Update() : Time");
        }

        // The lap text is rebuilt only when CurrentLap changes. The "\\" literal puts a single
        // backslash between the numbers, as in "Lap 2\3".
        if (RCGameManager.Instance != null)
            if (lap != RCGameManager.Instance.CurrentLap)
            {
                lap = (int)RCGameManager.Instance.CurrentLap;

                if (m_Lap)
                {
                    m_Lap.text = "Lap " + lap + "\\" + Totallaps;
                }
                else
                {
                    Debug.LogError("RCDashboardDisplay : Update() : m_Lap == null");
                }


            }
        // Rank, the icon and the suffix update only after the main racer has entered.
        if (MainPlayer == null)
            return;

        Rank = m_RCCheckPointCounter.GetRank();

        UpdateWrongDirection();
        if (m_RankText)
        {
            m_RankText.text = (Rank).ToString();
        }
        else
        {
            Debug.LogError("RCDashboardDisplay : Update() : m_RankText == null");
        }

        if (m_Suffixfix)
        {
            m_Suffixfix.text = ScoringMechanism.getInstance().getPositionSuffixText(Rank);
        }
        else
        {
            Debug.LogError("RCDashboardDisplay : Update() : m_Suffixfix == null");
        }



    }

    /// <summary>
    /// Wraps around, so index 10 becomes 0. The new index is saved, then the game is restarted.
    /// </summary>
    public void NextCar()
    {
        Index = PrefsManager.getInstance().getSelectedVehicle(0);

        if (Index < maxIndex - 1)
        {
            Index++;
        }
        else
        {
            Index = 0;
        }
        PrefsManager.getInstance().setSelectedVehicle(Index);

        GamePlay.GamePlayRootUiCtrl.Instance.GameRestart();
    }

    /// <summary>
    /// Mirrors NextCar, so index 0 wraps to 10.
    /// </summary>
    public void Prev()
    {
        Index = PrefsManager.getInstance().getSelectedVehicle(0);

        if (Index > 0)
        {
            Index--;
        }
        else
        {
            Index = maxIndex - 1;
        }

        PrefsManager.getInstance().setSelectedVehicle(Index);

        GamePlay.GamePlayRootUiCtrl.Instance.GameRestart();
    }
}
