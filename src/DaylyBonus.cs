/*
 * Two rewards are tracked in PlayerPrefs: a login reward, offered when the stored day differs from
 * today, and a play-time reward, offered once the stored foreground seconds reach a threshold.
 * Start waits two seconds before calling DelayedStart. DelayedStart evaluates both rewards, stores
 * them as 0/1 flags, shows the UI when a login reward exists, makes the object persistent and
 * begins timing. Pause, focus and quit events add the elapsed seconds to the stored total, but
 * only once DelayedStart has set the handled flag. GetDaylyBonus then consumes the pending flags
 * and adds coins through PrefsManager.
 */
using UnityEngine;

public class DaylyBonus : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its own GameObject in Awake.
    /// </summary>
    public static DaylyBonus Instance;

    [Header("Debug have:")]
    public bool m_isHaveBonusTime;
    public bool m_isHaveBonusLogin;

    [Header("Debug:")]
    public int m_TotalSavedTime;
    public int m_SecondsToBonusGet = 30; 
    public bool m_IsSessionStarted;

    [Header("Test kill prefs:")]
    public bool m_IsKillPrefsOnStart;
    public bool m_SetFakeDateBeforeDay;

    [Header("Setup bonus values:")]
    public int m_BonusValueLogin = 10;
    public int m_BonusValuePlayTime = 10;
    public string m_LastLiveDate = "date";

    /// <summary>
    /// Wall-clock start of the current timed span, read by PauseSession to measure elapsed seconds.
    /// </summary>
    public System.DateTime m_SessionTimeStamp;

    private const string KEY_PREF_PLAY_SECONDS = "DaylyBonus_AppLiveSeconds";
    private const string KEY_PREF_LAST_LIVE_DATE = "DaylyBonus_ApplastLiveDate";
    private const string KEY_PREF_TIME_BONUS_HAVE = "DaylyBonus_TimeBonusHave";
    private const string KEY_PREF_LOGIN_BONUS_HAVE = "DaylyBonus_LoginBonusHave";
    private bool _isAllowSession = false;
    /// <summary>
    /// Keeps the application callbacks inert until DelayedStart has run, so nothing is timed during
    /// the initial two-second delay.
    /// </summary>
    bool _AwakeHandled = false;

    void KillAllPrefsAtStart()
    {
        PlayerPrefs.DeleteKey(KEY_PREF_PLAY_SECONDS);
        PlayerPrefs.DeleteKey(KEY_PREF_LAST_LIVE_DATE);
        PlayerPrefs.DeleteKey(KEY_PREF_TIME_BONUS_HAVE);
        PlayerPrefs.DeleteKey(KEY_PREF_LOGIN_BONUS_HAVE);
    }

    /// <summary>
    /// Each flag is set back to 0 before its coins are added, so a reward pays once per pending
    /// flag. Collecting the time reward resets the seconds to 0. Collecting the login reward stores
    /// today's date, so later checks that day find no login reward.
    /// </summary>
    public void GetDaylyBonus()
    {
        Debug.Log("DaylyBonus : GetDaylyBonus :");

        //get time bonus : 
        if (PlayerPrefs.HasKey(KEY_PREF_TIME_BONUS_HAVE))
        {
            int _have = PlayerPrefs.GetInt(KEY_PREF_TIME_BONUS_HAVE);
            if (_have == 1)
            {
                PlayerPrefs.SetInt(KEY_PREF_TIME_BONUS_HAVE, 0);
                ResetLiveTime();
                m_isHaveBonusTime = false;
                AddMudras(m_BonusValuePlayTime);
            }
        }

        //get login bonus : 
        if (PlayerPrefs.HasKey(KEY_PREF_LOGIN_BONUS_HAVE))
        {
            int _have = PlayerPrefs.GetInt(KEY_PREF_LOGIN_BONUS_HAVE);
            if (_have == 1)
            {
                PlayerPrefs.SetInt(KEY_PREF_LOGIN_BONUS_HAVE, 0);
                SaveLastLiveDate();
                m_isHaveBonusLogin = false;
                AddMudras(m_BonusValueLogin);
            }
        }

        PlayClicklSnd();
    }

    private void AddMudras(int _value)
    {
        // The stored coin total is read, increased and written back. For example, 50 coins plus a
        // reward of 10 stores 60.
        int _totalCoins = PrefsManager.getInstance().getTotalCoinsCollected(0);

        _totalCoins += _value;

        PrefsManager.getInstance().setTotalCoinsCollected(_totalCoins);

    }

    void ShowBonusesUI(int _creditsLogin, int _creditsSession)
    {
        Debug.Log("DaylyBonus : ShowBonusesUI");
        if (StartScreen.StartScreenRootUiCtrl.Instance != null)
        {
            StartScreen.StartScreenRootUiCtrl.Instance.ShowDaylyBonus(true, _creditsLogin, _creditsSession);
        }       
    }

    void CheckExistBonusesAtStart()
    {
        // For example, 45 saved seconds against a threshold of 30 sets the time reward to
        // m_BonusValuePlayTime.
        int _time = GetSavedLiveTime();
        int _loginBonusValue = 0;
        int _sessionBonusValue = 0;

        //playTimeBonus:
        if (_time >= m_SecondsToBonusGet)
        {
            m_isHaveBonusTime = true;
            _sessionBonusValue = m_BonusValuePlayTime;
        }
        else
        {
            m_isHaveBonusTime = false;
        }

        //login bonus
        System.DateTime _savedLiveDate = GetLastLiveDate();
        System.DateTime _nowDate = System.DateTime.Today;

        Debug.LogError("_savedLiveDate = " + _savedLiveDate.ToString());
        Debug.LogError("_nowDate = " + _nowDate.ToString());

        // Both dates are compared at midnight precision. When no date has ever been saved,
        // GetLastLiveDate returns today, so the first run gives no login reward and stores today's
        // date.
        if (_savedLiveDate != _nowDate)
        {
            m_isHaveBonusLogin = true;
            _loginBonusValue = m_BonusValueLogin;
            Debug.LogError("HAVE LOGIN BONUS");
        }
        else
        {
            m_isHaveBonusLogin = false;
            // The date is stored only when there is no reward. While a login reward is pending,
            // the old date stays, so the reward is offered again on the next launch until it is
            // collected.
            SaveLastLiveDate();
        }

        SaveGetedBonusesToPrefs(m_isHaveBonusLogin, m_isHaveBonusTime);

        // The UI opens only for a login reward. A time reward by itself is flagged in prefs but
        // not shown here.
        if (m_isHaveBonusLogin)
        {
            ShowBonusesUI(_loginBonusValue, _sessionBonusValue);
        }


    }

    /// <summary>
    /// Both flags are overwritten on every start, so a pending time flag is recomputed from the
    /// current seconds total.
    /// </summary>
    void SaveGetedBonusesToPrefs(bool _loginBonusHave, bool _timeBonusHave)
    {
        int _mudras_login = 0;
        if (_loginBonusHave)
            _mudras_login = 1;
        else
            _mudras_login = 0;
        int _mudras_play_time = 0;
        if (_timeBonusHave)
            _mudras_play_time = 1;
        else
            _mudras_play_time = 0;

        PlayerPrefs.SetInt(KEY_PREF_LOGIN_BONUS_HAVE, _mudras_login);
        PlayerPrefs.SetInt(KEY_PREF_TIME_BONUS_HAVE, _mudras_play_time);
    }

    /// <summary>
    /// Repeated focus or unpause events do not move the timestamp of a span that is already
    /// running.
    /// </summary>
    void StartSession()
    {
        if (m_IsSessionStarted)
            return;

        m_SessionTimeStamp = System.DateTime.Now;
        m_IsSessionStarted = true;
    }

    /// <summary>
    /// The guard stops the same span from being counted twice when both focus loss and pause fire.
    /// Seconds are truncated, so 12.9 elapsed seconds adds 12.
    /// </summary>
    void PauseSession()
    {
        if (!m_IsSessionStarted)
            return;

        System.DateTime _now = System.DateTime.Now;
        System.TimeSpan _passedTime = _now - m_SessionTimeStamp;
        int _sec = (int)_passedTime.TotalSeconds;

        SaveLiveTime(_sec);
        m_IsSessionStarted = false;
    }

    /// <summary>
    /// The new seconds are added to the stored total rather than replacing it. The inspector field
    /// mirrors the result.
    /// </summary>
    void SaveLiveTime(int _sec)
    {
        int _seconds = 0;

        if (PlayerPrefs.HasKey(KEY_PREF_PLAY_SECONDS))
        {
            _seconds = PlayerPrefs.GetInt(KEY_PREF_PLAY_SECONDS);
        }

        _seconds += _sec;

        PlayerPrefs.SetInt(KEY_PREF_PLAY_SECONDS, _seconds);

        m_TotalSavedTime = _seconds;
    }

    void ResetLiveTime()
    {
        PlayerPrefs.SetInt(KEY_PREF_PLAY_SECONDS, 0);
    }

    int GetSavedLiveTime()
    {
        int _t = 0;

        if (PlayerPrefs.HasKey(KEY_PREF_PLAY_SECONDS))
        {
            _t = PlayerPrefs.GetInt(KEY_PREF_PLAY_SECONDS);
        }

        return _t;
    }

    void SaveLastLiveDate()
    {
        System.DateTime _now = System.DateTime.Today;
        // The date is written with the current culture's format and read back with DateTime.Parse
        // in GetLastLiveDate.
        string _nows = _now.ToString();
        m_LastLiveDate = _nows;
        PlayerPrefs.SetString(KEY_PREF_LAST_LIVE_DATE, _nows);
    }

    System.DateTime GetLastLiveDate()
    {
        string _date = System.DateTime.Today.ToString();

        if (PlayerPrefs.HasKey(KEY_PREF_LAST_LIVE_DATE))
        {
            _date = PlayerPrefs.GetString(KEY_PREF_LAST_LIVE_DATE);
            Debug.LogError("GetLastLiveDate : date = " + _date);
        }
        else
        {
            Debug.LogError("GetLastLiveDate : not has key = DaylyBonus_ApplastLiveDate");
        }

        // DateTime.Parse throws a FormatException if the stored text cannot be read as a date.
        System.DateTime _savedDate = System.DateTime.Parse(_date);
        return _savedDate;
    }

    void PlayClicklSnd()
    {
        if (StartScreen.StartScreenRootUiCtrl.Instance)
        {
            StartScreen.StartScreenRootUiCtrl.Instance.PlaySnd_ButtonClick();
        }
        else
        {
            Debug.LogError("PlayClicklSnd : tartScreenRootUiCtrl.Instance == null");
        }
    }

    /// <summary>
    /// A pause of true ends the timed span, and a pause of false starts a new one.
    /// </summary>
    void OnApplicationPause(bool pause)
    {
        if (!_AwakeHandled)
            return;
        
        if (pause)
        {
            PauseSession();
        }
        else
        {
            StartSession();
        }
    }

    void OnApplicationQuit()
    {
        if (!_AwakeHandled)
            return;

        PauseSession();
    }

    void OnApplicationFocus(bool focus)
    {
        if (!_AwakeHandled)
            return;
        
        if (focus)
        {
            StartSession();
        }
        else
        {
            PauseSession();
        }
    }

    void Awake()
    {
        if(Instance != null)
        {
            Destroy(this.gameObject);
            return;
        }

        Instance = this;

        // The wipe runs in Awake, before DelayedStart reads any keys, so the checks then see
        // first-run state.
        if(m_IsKillPrefsOnStart)
        {
            KillAllPrefsAtStart();
        }

    }

    void DelayedStart()
    {
        CheckExistBonusesAtStart();

        // The object is detached first because Unity applies DontDestroyOnLoad only to root
        // GameObjects.
        transform.parent = null;
        DontDestroyOnLoad(this.gameObject);
        _AwakeHandled = true;
        StartSession();
    }

    void Start() 
    {
        // Anything the application callbacks report during these two seconds is ignored.
        Invoke("DelayedStart", 2f);
    }

    void Update ()
    {

    }
}
