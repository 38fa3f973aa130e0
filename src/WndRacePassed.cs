/*
 * Fills the race-finished window each time it is enabled. OnEnable first picks the tutorial or
 * normal layout, then reads the main car's rank and finish time from RCRankCalculation and writes
 * them to matching pairs of 2d and 3d texts and cup pivots. Every setter updates both variants and
 * logs an error for an unassigned reference instead of throwing. Awake publishes the static
 * Instance, and Start subscribes to ReplayFinished, which leads to the same continue path as the
 * button. Order in OnEnable matters: SetTutorialMode calls SetCups(1) before RefreshData replaces
 * it with the real rank, and the voice line reads the _playerRank that RefreshData has just set.
 */
using UnityEngine;
using UnityEngine.UI;
using GamePlay;

public class WndRacePassed : MonoBehaviour
{
    public static WndRacePassed Instance;
    public GameObject TutorialEndPivotObj;
    [Header("Rank Time 2d")]
    public Text TextRankValue_2d;
    public Text TextRankSuffix_2d;
    public Text TextRaceTime_2d;
    [Header("Rank Time 3d")]
    public Text TextRankValue_3d;
    public Text TextRankSuffix_3d;
    public Text TextRaceTime_3d;
    [Space]
    [Header("Cups 2d")]
    public GameObject PivotCupGold_2d;
    public GameObject PivotCupSilver_2d;
    public GameObject PivotCupBronze_2d;
    [Header("Cups 3d")]
    public GameObject PivotCupGold_3d;
    public GameObject PivotCupSilver_3d;
    public GameObject PivotCupBronze_3d;
    //--
    public int _playerRank = -1;

    /// <summary>
    /// In tutorial mode the rank, suffix and time texts are hidden and only TutorialEndPivotObj is
    /// shown; otherwise the reverse.
    /// </summary>
    private void SetTutorialMode(bool isTutorial)
    {
        TextRankValue_2d.gameObject.SetActive(!isTutorial);
        TextRankSuffix_2d.gameObject.SetActive(!isTutorial);
        TextRaceTime_2d.gameObject.SetActive(!isTutorial);
        //--
        TextRankValue_3d.gameObject.SetActive(!isTutorial);
        TextRankSuffix_3d.gameObject.SetActive(!isTutorial);
        TextRaceTime_3d.gameObject.SetActive(!isTutorial);
        // Writes "1" into both rank texts and shows the gold cup; in OnEnable, RefreshData runs
        // right after and overwrites both with the real rank.
        SetCups(1);
        //--
        if (TutorialEndPivotObj)
        {
            TutorialEndPivotObj.SetActive(isTutorial);
        }
        else
        {
            Debug.LogError("WndRacePassed : SetTutorialMode : TutorialEndPivotObj == null");
        }
    }

    public void OnClick_Continue()
    {
        // Plays the click sound before handing control to the root controller to show race
        // details.
        GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
        GamePlayRootUiCtrl.Instance.ShowRaceDetails();
    }

    void SetRank(string val)
    {
        if (TextRankValue_2d)
        {
            TextRankValue_2d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
        //--
        if (TextRankValue_3d)
        {
            TextRankValue_3d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
    }

    void SetRankSuffix(string val)
    {
        if (TextRankSuffix_2d)
        {
            TextRankSuffix_2d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
        //--
        if (TextRankSuffix_3d)
        {
            TextRankSuffix_3d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
    }

    public void SetTextRaceTime(string val)
    {
        if (TextRaceTime_2d)
        {
            TextRaceTime_2d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
        //--
        if (TextRaceTime_3d)
        {
            TextRaceTime_3d.text = val;
        }
        else
        {
            Debug.LogError("error set value");
        }
    }

    /// <summary>
    /// Writes the rank text as well as the cup, so it also overwrites what SetRank wrote. For
    /// example, rank 2 shows "2" with the silver cup, and rank 5 shows "5" with bronze.
    /// </summary>
    public void SetCups(int rank)
    {
        int plRank = rank;

        if (TextRankValue_2d)
        {
            TextRankValue_2d.text = plRank.ToString();
        }
        else
        {
            Debug.LogError("WndRacePassed : RefreshRank : TextRank == null");
        }
        //--
        if (TextRankValue_3d)
        {
            TextRankValue_3d.text = plRank.ToString();
        }
        else
        {
            Debug.LogError("WndRacePassed : RefreshRank : TextRank == null");
        }

        // A -1 rank logs an error and matches no cup branch, so the cups keep their previous
        // state; rank 0 does the same without logging.
        if (plRank == -1)
        {
            Debug.LogError("WndRacePassed : RefreshRank : plRank == -1 some wrong!");
        }

        if (plRank == 1)
        {
            ShowCupGold();
        }
        if (plRank == 2)
        {
            ShowCupSilver();
        }
        // Any rank from 3 upward, for example 7, gets the bronze cup.
        if (plRank >= 3)
        {
            ShowCupBronze();
        }
    }

    void ShowCupGold()
    {
        // Clears every cup first so only the chosen pair stays active.
        HideAllCups();

        if (PivotCupGold_2d)
        {
            PivotCupGold_2d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
        //--
        if (PivotCupGold_3d)
        {
            PivotCupGold_3d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
    }

    void ShowCupSilver()
    {
        HideAllCups();

        if (PivotCupSilver_2d)
        {
            PivotCupSilver_2d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
        //--
        if (PivotCupSilver_3d)
        {
            PivotCupSilver_3d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
    }

    void ShowCupBronze()
    {
        HideAllCups();

        if (PivotCupBronze_2d)
        {
            PivotCupBronze_2d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
        //--
        if (PivotCupBronze_3d)
        {
            PivotCupBronze_3d.SetActive(true);
        }
        else
        {
            Debug.LogError("WndRacePassed : ShowCupGold : cup error");
        }
    }

    /// <summary>
    /// Unassigned pivots are skipped without logging here, whereas the Show methods log them.
    /// </summary>
    void HideAllCups()
    {
        if (PivotCupGold_2d)
        {
            PivotCupGold_2d.SetActive(false);
        }
        if (PivotCupSilver_2d)
        {
            PivotCupSilver_2d.SetActive(false);
        }
        if (PivotCupBronze_2d)
        {
            PivotCupBronze_2d.SetActive(false);
        }
        //--
        if (PivotCupGold_3d)
        {
            PivotCupGold_3d.SetActive(false);
        }
        if (PivotCupSilver_3d)
        {
            PivotCupSilver_3d.SetActive(false);
        }
        if (PivotCupBronze_3d)
        {
            PivotCupBronze_3d.SetActive(false);
        }
    }

    void RefreshData()
    {
        RefreshRankAndSiffixAndTime();
    }

    void RefreshRankAndSiffixAndTime()
    {
        // These defaults are shown if RCRankCalculation is missing: rank "-1", suffix "--" and an
        // empty time.
        _playerRank = -1;
        string sRankSiffix = "--";
        string sRaceTime = string.Empty;

        if (RCRankCalculation.Instance)
        {
            RankedCar pCar = RCRankCalculation.Instance.GetMainCar();

            _playerRank = pCar.m_CarRank;

            sRankSiffix = ScoringMechanism.getInstance().getPositionSuffixText(_playerRank);

            sRaceTime = RCTimeHandler.FormatTime(pCar.m_finTime);
        }
        else
        {
            Debug.LogError("WndRacePassed : RefreshRankAndSiffixAndTime : RCRankCalculation.Instance == null");
        }

        // Runs even without RCRankCalculation, so the defaults are displayed and SetCups(-1) logs
        // its error.
        SetRank(_playerRank.ToString());
        SetRankSuffix(sRankSiffix);
        SetTextRaceTime(sRaceTime);
        SetCups(_playerRank);
    }

    public void OnClickedTutorialFinishedOk() {
        // The tutorial-finished button returns to the main menu rather than to race details.
        GamePlayRootUiCtrl.Instance.PlaySnd_ButtonClick();
        GamePlayRootUiCtrl.Instance.GameMainMenu();
    }

    private void OnReplayFinished()
    {
        // The end of a replay counts as pressing Continue, click sound included.
        OnClick_Continue();
    }

    void Awake()
    {
        // The most recently awakened window replaces any earlier Instance.
        Instance = this;
    }

    /// <summary>
    /// Subscribed on the static event and unsubscribed in OnDestroy, so the handler does not stay
    /// attached after this object is destroyed.
    /// </summary>
    void Start()
    {
        RCEventHandler.ReplayFinished += OnReplayFinished;
    }

    void OnDestroy()
    {
        RCEventHandler.ReplayFinished -= OnReplayFinished;
    }

    void OnEnable()
    {
        // Without a TutorialCtrl, the normal layout is used.
        if (TutorialCtrl.Instance)
        {
            bool bNowTutorial = TutorialCtrl.Instance.GetIsNowTutorialRuning();
            SetTutorialMode(bNowTutorial);
        }
        else {
            SetTutorialMode(false);
        }

        RefreshData();

        // Only a first place triggers the voice line, and only if VoiceOver.Instance exists.
        if (_playerRank == 1)
        {
            if (VoiceOver.Instance)
            {
                VoiceOver.Instance.Play_RaceEndReachedFirst();
            }
            else
            {
                Debug.LogError("WndRacePassed : OnEnable : VoiceOver.Instance == null");
            }
        }
    }
}
