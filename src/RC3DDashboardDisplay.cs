/*
 * Drives the large centre message for the main racer: a 3-2-1 countdown before the race, then a
 * lap counter and a finish message. Start subscribes two handlers to MainRacerEnter. One finds the
 * racer's RCCheckPointCounter and the other starts the countdown timer. Update does nothing until
 * that counter is found, then branches on the game manager's state. In PreRace it runs the
 * countdown, which fires the race start events when it runs out. In Race it shows lap progress.
 */
using UnityEngine;

public class RC3DDashboardDisplay : MonoBehaviour
{
    public UnityEngine.UI.Text m_DisplayText;
    [Header("debug values:")]
    public Transform MainPlayer;
    public RCCheckPointCounter m_RCCheckPointCounter;
    public bool playAnimation = false;
    [Space]
    public int totalLaps = -1;
    public int currentLap = -1;
    public int counterPassed = -1;
    public int totalWayPointsCount = -1;
    [Space]
    public float timerValue = -1;
    /// <summary>
    /// Runs before StartCoundownCameraAnimaton for the same event because it is added first. Both
    /// handlers set MainPlayer.
    /// </summary>
    void OnMainRacerEnter(Transform Racer)
    {
        MainPlayer = Racer;
        m_RCCheckPointCounter = MainPlayer.GetComponent<RCCheckPointCounter>();
        if (!m_RCCheckPointCounter)
        {
            Debug.LogError("RC3DDashboardDisplay : OnMainRacerEnter : cant find RCCheckPointCounter on racer");
        }
    }


    public void StartCoundownCameraAnimaton(Transform Racer)
    {
        playAnimation = true;
        MainPlayer = Racer;
        // Each countdown step is measured from this time.
        timerValue = Time.time;
        Debug.Log(timerValue);
    }

    /// <summary>
    /// With a start time t, "3" shows until t+1.1, "2" until t+2.1 and "1" until t+3.0. The first
    /// frame after that fires the start events once, because playAnimation is cleared in the same
    /// branch.
    /// </summary>
    void DisplayCountDown()
    {
        if (playAnimation)
        {

            if (Time.time < timerValue + 1.1f)
            {
                SetText("3");
            }
            else if (Time.time < timerValue + 2.1f)
            {
                SetText("2");
            }
            else if (Time.time < timerValue + 3.0f)
            {
                SetText("1");
            }
            else
            {
                RCEventHandler.TriggerStartRaceEvent();

                // The multiplayer notice follows the general start event only in multiplayer
                // games.
                if (GlobalMultiplayerValues.IsMultiplayer)
                {
                    MultiplayerEventHandler.OnMultiplayerRaceStarted();
                }

                Debug.Log("Trigger Race SartEvent");
                timerValue = -1;
                SetText("Start");
                playAnimation = false;
                //start voice
                if (VoiceOver.Instance)
                {
                    VoiceOver.Instance.Play_LetsGoAfter321();
                }
                else
                {
                    Debug.LogError("DisplayCountDown : VoiceOver.Instance == null");
                }
            }
        }
    }

    void SetText(string txt)
    {
        if (m_DisplayText)
        {
            m_DisplayText.text = txt;
        }
        else
        {
            Debug.LogError("RC3DDashboardDisplay : SetText :  " + txt + " m_DisplayText == null. not setuped in ispector");
        }
    }

    void SubscribeEvents()
    {
        RCEventHandler.MainRacerEnter += new RCEventHandler.m_MainRacerEnter(OnMainRacerEnter);
        RCEventHandler.MainRacerEnter += new RCEventHandler.m_MainRacerEnter(StartCoundownCameraAnimaton);
    }
    void UnSubscribeEvents()
    {
        // Removal works because delegates built from the same instance method and target compare
        // equal.
        RCEventHandler.MainRacerEnter -= new RCEventHandler.m_MainRacerEnter(OnMainRacerEnter);
        RCEventHandler.MainRacerEnter -= new RCEventHandler.m_MainRacerEnter(StartCoundownCameraAnimaton);
    }

    void Awake()
    {
    }
    // Use this for initialization
    void Start()
    {
        SubscribeEvents();
        SetText("solneNia");

        if (RCGameManager.Instance)
        {
            // The lap total is read only once, here, so later changes to NumberOfLaps are not
            // picked up.
            totalLaps = RCGameManager.Instance.NumberOfLaps;
        }
        else
        {
            Debug.LogError("RC3DDashboardDisplay : Start() : RCGameManager.Instatnce == null");
        }

    }

    // Update is called once per frame
    void Update()
    {
        if (!m_RCCheckPointCounter)
        {
            return;
        }

        // These values are copied from the counter every frame, before the state check.
        counterPassed = m_RCCheckPointCounter.CounterPassed;
        totalWayPointsCount = m_RCCheckPointCounter.GetWaypointsCount();
        if (RCGameManager.Instance)
        {
            if (RCGameManager.Instance.m_GameState == RCGameManager.GameState.PreRace)
            {
                DisplayCountDown();
            }
            else if (RCGameManager.Instance.m_GameState == RCGameManager.GameState.Race)
            {

                currentLap = (int)RCGameManager.Instance.CurrentLap;
                // "Finish" shows on the last lap once more than 20 checkpoints are passed, for
                // example lap 3 of 3 with counterPassed at 21. Otherwise the text reads, for
                // example, "Lap: 2/3".
                if (totalLaps == currentLap && counterPassed > 20)
                {
                    SetText("Finish");
                    m_DisplayText.fontSize = 250;
                }
                else
                {
                    SetText("Lap: " + currentLap + "/" + totalLaps);
                }
            }
        }
    }
}
