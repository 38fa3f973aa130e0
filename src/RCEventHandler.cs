    /*
     * Static event hub linking race flow, rank lookups and home-screen navigation. Each Trigger
     * method raises its event only when it has subscribers, and the rank getters return 0 when no
     * handler is attached. Reset nulls the race and rank events, which drops handlers such as
     * those RCCameraManager attaches in Start.
     */
    using UnityEngine;

    public class RCEventHandler : MonoBehaviour
    {

    public delegate void Genaral();

    /// <summary>
    /// Raised through the Trigger methods below; when several handlers are attached, all of them
    /// run in subscription order.
    /// </summary>
    public static event Genaral StartRace, EndRace, GameOver, ReplayFinished;
    public delegate void m_MainRacerEnter(Transform Racer);
    public static event m_MainRacerEnter MainRacerEnter;


    /// <summary>
    /// When several handlers are attached, GetPlayerRank returns the result of the last one.
    /// </summary>
    public static event RankCallBack SetPlayerRank;
    int m_Rank;
    public delegate int RankCallBack();
    public delegate int RankCallBack1(Transform t);
    public static event RankCallBack1 SetRank;


    /// <summary>
    /// Nulls MainRacerEnter, StartRace, GameOver, EndRace and both rank events; ReplayFinished and
    /// the home-screen events keep their handlers.
    /// </summary>
    public static void Reset()
    {
        MainRacerEnter = null;
        StartRace = null;
        GameOver = null;
        EndRace = null;
        SetPlayerRank = null;
        SetRank = null;
    }

    public static RCEventHandler m_Instance;


    public delegate void HomeCameraMotionEvents();
    public static event HomeCameraMotionEvents EventToHomeMenu;
    public static event HomeCameraMotionEvents EventToLevelScreen;
    public static event HomeCameraMotionEvents EventToVehicleScreen;
    public static event HomeCameraMotionEvents EventToAvatarScreen;
    public static event HomeCameraMotionEvents EventToSettingsScreen;
    public static event HomeCameraMotionEvents EventToRoomDetailsScreen;
    // Use this for initialization
    void Start()
    {
        // Set in Start, so it is still null for code running in another object's Awake.
        m_Instance = this;
    }

    // Update is called once per frame
    void Update()
    {

    }
    public static void TriggerStartRaceEvent()
    {
        // The null check avoids invoking an event that has no handlers, which would throw.
        if (StartRace != null)
        {

            StartRace();
        }
    }
    public static void TriggerMainRacerEnterEvent(Transform Racer)
    {
        if (MainRacerEnter != null)
        {
            MainRacerEnter(Racer);
        }
    }
    public static void TriggerEndRaceEvent()
    {
        if (EndRace != null)
        {

            EndRace();
        }
    }
    public static void TriggerGameOver()
    {
        if (GameOver != null)
        {

            GameOver();
        }
    }
    /// <summary>
    /// Returns 0 when no handler is attached to SetPlayerRank.
    /// </summary>
    public static int GetPlayerRank()
    {
        int _r = 0;
        if (SetPlayerRank != null)
        {

            _r = SetPlayerRank();
        }
        return _r;
    }
    /// <summary>
    /// Overload that asks SetRank for the rank of a given transform; it also returns 0 when no
    /// handler is attached.
    /// </summary>
    public static int GetPlayerRank(Transform t)
    {
        int _r = 0;
        if (SetRank != null)
        {

            _r = SetRank(t);
        }
        return _r;
    }
    public void InvokeWith(float t)
    {

    }
    #region HOME_SCREEN events

    /// <summary>
    /// Each home-screen trigger follows the same null-checked pattern, one per screen.
    /// </summary>
    public static void TriggerToMenuEvent()
    {
        if(EventToHomeMenu!=null)
            EventToHomeMenu();
    }
     
    public static void TriggerToLevelEvent()
    {
        if(EventToLevelScreen!=null)
            EventToLevelScreen();
    }
    public static void TriggerToVehicleEvent()
    {
        if(EventToVehicleScreen!=null)
            EventToVehicleScreen();
    }
    public static void TriggerToAvatarEvent()
    {
        if(EventToAvatarScreen!=null)
            EventToAvatarScreen();
    }
    public static void TriggerToSettingsEvent()
    {
        if(EventToSettingsScreen!=null)
            EventToSettingsScreen();
    }
    public static void TriggerToRoomDetailsEvent()
    {
        if(EventToRoomDetailsScreen!=null)
            EventToRoomDetailsScreen();
    }
    #endregion
}
