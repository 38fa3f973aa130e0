/*
 * Turns the main racer's finish data into stars, rank, formatted time, score and credits. It keeps
 * these as current values for other code to read, and folds the race into saved progress in
 * PrefsManager and the season manager. ScoreDo is the single entry point: it reads rank data from
 * RCRankCalculation and stunt data from RaceDetailsData, asks ScoringMechanism for each figure,
 * and stores the results through private setters. It then updates saved points, difficulty and
 * skill, and posts the score to Google Play leaderboards. Start must run before ScoreDo, because
 * ScoreDo uses the season manager that Start fetches without checking it for null.
 */
using UnityEngine;

using GamePlay;

namespace GamePlay
{
public class ScoresCtrl : MonoBehaviour
{
    /// <summary>
    /// Every instance sets this in Awake, so with several in a scene the last one to wake wins.
    /// </summary>
    public static ScoresCtrl Instance = null;

    // temp data
    public solneNiaSeasonManager m_SeasonManager;

    /// <summary>
    /// These fields are written at runtime by ScoreDo and SetMainRacer; values typed in the
    /// Inspector are overwritten.
    /// </summary>
    [HeaderAttribute("Debug values not edit! :")]
    public string RacerName = string.Empty;

    /// <summary>
    /// Used as the index into LeaderboardUtil.leaderboardIDArray by ShowLeaderboard and
    /// OnSubmitScoreToLeaderboard; it is copied from the season manager during ScoreDo, so it stays
    /// 0 until the first ScoreDo.
    /// </summary>
    public int currentLevelId = 0;
    public int currentStars = 0;
    public int currentRank = 0;
    public string currentRankSufix = string.Empty;
    public double currentFinishTime = 0;
    public string currentFinisihTimeStr = string.Empty;
    public int currentScore = 0;
    public float currentSkill = 0;
    /// <summary>
    /// When false, ScoreDo still saves all progress but skips both leaderboard posts.
    /// </summary>
    public bool IsPostScoreToLeaderBoard = true;

    /// <summary>
    /// ref
    /// </summary>
    public RaceCityGameCenterManager m_GameCenterManager = null;
    public GooglePlayLeaderboardManager m_GoogleLeaderBoardmanager = null;

    // temp values
    public string _unlockMessage = string.Empty;
    /// <summary>
    /// Set to true together with _unlockMessage when the season manager returns an unlock text;
    /// nothing in this class sets it back to false.
    /// </summary>
    public bool _isHaveMessageOnlocked = false;

    // comes from teh scoring mechanism - need not reset manually. 
    private int currentMudra = -1;

    /// <summary>
    /// Searches the scene only when no reference is cached, and logs an error if the search also
    /// finds nothing; Start calls this once.
    /// </summary>
    private void RefreshRaceCityGameCenterManager()
    {
        if (m_GameCenterManager == null)
        {
            m_GameCenterManager = FindObjectOfType<RaceCityGameCenterManager>();
        }
        if (m_GameCenterManager == null)
        {
            Debug.LogError("_GameCenterManager == null");
        }
    }

    /// <summary>
    /// GooglePlayLeaderboardManager.getInstance creates its singleton and activates Play Games on
    /// first use, so the first leaderboard action triggers that setup.
    /// </summary>
    void RefreshGoogleLeaderBoardManager()
    {
        if (m_GoogleLeaderBoardmanager == null)
        {
            m_GoogleLeaderBoardmanager = GooglePlayLeaderboardManager.getInstance();
        }
        if (m_GoogleLeaderBoardmanager == null)
        {
            Debug.LogError("m_GoogleLeaderBoardmanager == null");
        }
    }

    #region SCORE
    /// <summary>
    /// Run once per finished race, after Start. Each call adds this race's points and credits to
    /// the saved totals, so calling it twice for one race counts the race twice.
    /// </summary>
    public void ScoreDo()
    {
        Debug.LogError("=== SCORES CALCULATION ===");
        ScoringMechanism scoring = ScoringMechanism.getInstance();
        PrefsManager prefsManager = PrefsManager.getInstance();
        // Default RankedCar used when RCRankCalculation is absent, so scoring then runs on its
        // default field values; bestTime stays -1 in that case.
        RankedCar mainRacerData = new RankedCar();
        double bestTime = -1;
        if (RCRankCalculation.Instance)
        {
            mainRacerData = RCRankCalculation.Instance.GetMainCar();
            bestTime = RCRankCalculation.Instance.GetBestTime();
        }
        else
        {
            Debug.LogError("ScoresCtrl : ScoreDo : RaceFinishPlayersData.Instance == null");
        }

        // Check weather is multiplayer or not?
        bool isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;
        // This is -1 when the manager for the current mode is missing. Later calls replace counts
        // of zero or below with 10, except getStars, which receives the raw value.
        int playerCount = GetRacersCount();

        #region SCORE_STARS
        int ranking = mainRacerData.m_CarRank;
        int stars = scoring.getStars(ranking, playerCount);
        SetStars(stars);
        #endregion

        #region SCORE_RANK
        SetRank(ranking);
        string rankSufix = scoring.getPositionSuffixText(ranking);
        SetSufix(rankSufix);
        #endregion

        #region SCORE_TIME
        double finishTime = mainRacerData.m_finTime;
        string finishTimeStr = RCTimeHandler.FormatTime(finishTime);
        SetFinishTime(finishTime);
        SetFinishTimeStr(finishTimeStr);
        #endregion

        #region SCORE_POINTS
        // The car's damage value is what GetRCPoints receives as its points argument.
        float points = mainRacerData.m_Damage;
        // This is the difficulty saved by the previous race, or 1 if none is stored; the new
        // difficulty is computed further down from the updated points.
        int level = PrefsManager.getInstance().getDifficultyLevel(1);
        float pointsGained = scoring.GetRCPoints(ranking, (float)finishTime, points, level, (float)bestTime, (playerCount > 0 ? playerCount : 10));

        float offroadTime = GetOffroadTime();
        float onAirTime = GetOnAirTime();
        int perfectDriveCount = GetPerfectDriveCount();
        int knockoutCount = GetKnockOutCount();

        #endregion

        #region MUDRA_BUDGET
        // The score also weighs offroad time, perfect drives, air time and knockouts, while
        // credits use only rank, player count, points, level and mode.
        int score = scoring.getLevelScore(ranking, (playerCount > 0 ? playerCount : 10), pointsGained, level, isMultiplayer
            , offroadTime, perfectDriveCount, onAirTime, knockoutCount);
        int credits = scoring.getLevelCredits(ranking, (playerCount > 0 ? playerCount : 10), pointsGained, level, isMultiplayer);
        SetCurrentMudra(credits);
        // This receives only this race's points; the lines below overwrite pointsGained with the
        // running total, so this call must stay above them.
        UpdateRacePoints(pointsGained);
        UpdateTotalCredits(credits);
        SetScore(score);
        #endregion

        #region DifficultyCalculation
        // Turns pointsGained into the saved running total, clamped to 0..230. For example, 60
        // stored plus 35 gained gives 95.
        pointsGained += prefsManager.getRCPoints(0);
        pointsGained = Mathf.Clamp(pointsGained, 0, 230);
        prefsManager.setRCPoints(pointsGained);

        // Every 30 points raises difficulty by one, giving levels 1 to 8. For example, 95 / 30 = 3
        // plus 1 gives level 4, and 230 / 30 = 7 plus 1 gives the top level 8.
        level = (Mathf.Clamp((int)pointsGained / 30, 0, 7) + 1);
        prefsManager.setDifficultyLevel(level);

        // Maps the level to a percentage: level 4 gives 4 / 8 * 100 = 50. The saved skill is only
        // ever raised, so a weaker race never lowers it.
        float levelSkill = level / 8f * 100f;
        float savedSkill = PrefsManager.getInstance().GetSkill();
        if (savedSkill < levelSkill)
        {
            prefsManager.SetSkill(levelSkill);
        }
        // Reading back from prefs makes currentSkill hold the saved maximum, not just this race's
        // level skill.
        SetCurrentSkill(prefsManager.GetSkill());
        #endregion

        #region SEASON_MANAGER_CTRL
        currentLevelId = m_SeasonManager.CurrentlevelId;
        // Stores this race's stars and score for the current season and level before asking the
        // season manager for unlock updates.
        m_SeasonManager.UpdateLevelParams(m_SeasonManager.CurrentSeasonId, currentLevelId, stars, score);
        string temp = m_SeasonManager.updateTorqueSeasonLockedStates();
        
        // A returned string counts as an unlock message only if it has more than five characters;
        // null or shorter strings leave any earlier message in place.
        if (temp != null && temp.Length > 5)
        {
            _isHaveMessageOnlocked = true;
            _unlockMessage = temp;
        }
        #endregion
        // Posts to the current level's board and, when the season manager reports a positive score
        // total, also to board index 0 with the same race score. Neither post starts sign-in.
        if (IsPostScoreToLeaderBoard)
        {
            PostScoreToLeaderBoard(currentLevelId, score, false);
            int totalScores = m_SeasonManager.getTotalLevelScores();
            if (totalScores > 0)
            {
                PostScoreToLeaderBoard(0, score, false);
            }
        }
    }

    /// <summary>
    /// Picks the source by mode: the room's player count in multiplayer, or RCRankCalculation's
    /// racer count in single player.
    /// </summary>
    private int GetRacersCount()
    {
        bool isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;
        int playerCount = -1;
        if (isMultiplayer)
        {
            if (MultiplayerGameManager.Instance != null)
            {
                playerCount = MultiplayerGameManager.Instance.getNoOfPlayersInRoom();
            }
            else
            {
                Debug.LogError("ScoresCtrl : GetRacersCount : MultiplayerGameManager.Instance == null. //multiplayer mode");
            }
        }
        else
        {
            if (RCRankCalculation.Instance)
            {
                playerCount = RCRankCalculation.Instance.GetRacersCount();
            }
            else
            {
                Debug.LogError("ScoresCtrl : GetRacersCount : RCRankCalculation.Instance == null. //single player mode");
            }
        }
        return playerCount;
    }

    public int GetStars()
    {
        return currentStars;
    }

    public int GetRank()
    {
        return currentRank;
    }

    public string GetSufix()
    {
        return currentRankSufix;
    }

    public double GetFinishTime()
    {
        return currentFinishTime;
    }

    public string GetFinishTimeStr()
    {
        return currentFinisihTimeStr;
    }

    public int GetScore()
    {
        return currentScore;
    }

    public float GetSkill()
    {
        return currentSkill;
    }

    /// <summary>
    /// Returns the int credits value as a float; it is -1 until ScoreDo has run.
    /// </summary>
    public float GetMudra()
    {
        return currentMudra;
    }

    private void SetStars(int val)
    {
        currentStars = val;
    }

    private void SetRank(int val)
    {
        currentRank = val;
    }

    private void SetSufix(string val)
    {
        currentRankSufix = val;
    }

    public void SetFinishTime(double val)
    {
        currentFinishTime = val;
    }

    public void SetFinishTimeStr(string val)
    {
        currentFinisihTimeStr = val;
    }

    private void SetScore(int val)
    {
        currentScore = val;
    }

    private void SetCurrentSkill(float val)
    {
        currentSkill = val;
    }

    private void SetCurrentMudra(int val)
    {
        currentMudra = val;
    }

    private string GetMainRacerName()
    {
        Debug.Log("ScoresCtrl : GetRacerName = " + RacerName);
        return RacerName;
    }

    /// <summary>
    /// Returns 0 without logging when RaceDetailsData is absent. The perfect-drive and knockout
    /// getters below also return 0 in that case but log an error.
    /// </summary>
    private float GetOffroadTime()
    {
        float val = 0f;
        if (RaceDetailsData.Instance)
        {
            val = RaceDetailsData.Instance.GetOffroadTime();
        }
        return val;
    }

    private float GetOnAirTime()
    {
        float val = 0f;
        if (RaceDetailsData.Instance)
        {
            val = RaceDetailsData.Instance.GetOnAirTime();
        }
        return val;
    }

    private int GetPerfectDriveCount()
    {
        int val = 0;
        if (RaceDetailsData.Instance)
        {
            val = RaceDetailsData.Instance.GetPerfectDriveCount();
        }
        else
        {
            Debug.LogError("ScoresCtrl : GetPerfectDriveCount : RaceDetailsData.Instance == null");
        }
        return val;
    }

    private int GetKnockOutCount()
    {
        int val = 0;
        if (RaceDetailsData.Instance)
        {
            val = RaceDetailsData.Instance.GetKnockOut();
        }
        else
        {
            Debug.LogError("ScoresCtrl : GetKnockOutCount : RaceDetailsData.Instance == null");
        }
        return val;
    }

    #endregion

    // Common listener functions
    #region GOOGLE_LEADERBOARD

    public void ShowLeaderboard()
    {
        // leaderboardIDArray must have an entry at currentLevelId.
        RefreshGoogleLeaderBoardManager();
        if (m_GoogleLeaderBoardmanager != null)
        {
            m_GoogleLeaderBoardmanager.showLeaderboard(LeaderboardUtil.leaderboardIDArray[currentLevelId]);
        }
    }

    public void ShowAllLeaderBoards()
    {
        RefreshGoogleLeaderBoardManager();
        if (m_GoogleLeaderBoardmanager != null)
        {
            m_GoogleLeaderBoardmanager.showAllLeaderboards();
        }
    }

    /// <summary>
    /// If the user is signed in, this only opens the current level's board. Otherwise it signs in,
    /// submits the saved RC points total (at least 1), and opens the board after a successful
    /// submit.
    /// </summary>
    public void OnSubmitScoreToLeaderboard()
    {
        RefreshGoogleLeaderBoardManager();
        if (m_GoogleLeaderBoardmanager != null)
        {
            if (m_GoogleLeaderBoardmanager.isUserAuthenticated())
            {
                m_GoogleLeaderBoardmanager.showLeaderboard(LeaderboardUtil.leaderboardIDArray[currentLevelId]);
            }
            else
            {
                float rcPointsCount = PrefsManager.getInstance().getRCPoints(0);

                m_GoogleLeaderBoardmanager.submitToLeaderboardWithAuth(LeaderboardUtil.leaderboardIDArray[currentLevelId], (rcPointsCount > 0) ? (long)rcPointsCount : 1, true);

            }
        }
    }

    /// <summary>
    /// Scores of zero or below are sent as 1. This method does not start sign-in: for a signed-out
    /// user it logs an error and posts nothing.
    /// </summary>
    void PostScoreToLeaderBoard(int curLevelId, float pointsToSubmit, bool isShowLeaderBoardOnSubmit)
    {
        RefreshGoogleLeaderBoardManager();
        if (m_GoogleLeaderBoardmanager != null)
        {
            if (m_GoogleLeaderBoardmanager.isUserAuthenticated())
            {
                m_GoogleLeaderBoardmanager.submitToLeaderboardWithAuth(LeaderboardUtil.leaderboardIDArray[curLevelId], (pointsToSubmit > 0) ? (long)pointsToSubmit : 1, isShowLeaderBoardOnSubmit);
            }
            else
            {
                Debug.LogError("PostScoreToLeaderBoard : m_GoogleLeaderBoardmanager.isUserAuthenticated == FALSE");
            }
        }
    }
    #endregion GOOGLE_LEADERBOARD

    #region GLOBAL_POINTS_CALCULATIONS
    /// <summary>
    /// Only positive gains are added to the saved race-point total; zero or negative values leave
    /// it unchanged.
    /// </summary>
    void UpdateRacePoints(float val)
    {
        if (val > 0)
        {
            float points = PrefsManager.getInstance().getRCTotalRacePoints(0);
            points += val;
            PrefsManager.getInstance().setRCTotalRacePoints(points);
        }
    }

    /// <summary>
    /// The same rule applies to credits: only positive amounts are added to the saved coin total.
    /// </summary>
    void UpdateTotalCredits(int currentCredits)
    {
        if (currentCredits > 0)
        {
            int credits = PrefsManager.getInstance().getTotalCoinsCollected(0);
            credits += currentCredits;
            PrefsManager.getInstance().setTotalCoinsCollected(credits);
        }
    }
    #endregion GLOBAL_POINTS_CALCULATIONS

    // Common Funtions to get events from Actions.*
    #region EVENT_HANDLERS
    /// <summary>
	/// called when Main racer enter in the scene .
	/// </summary>
    void SetMainRacer(Transform t)
    {
        // Stores the racer object's name for GetMainRacerName to return.
        RacerName = t.name;
    }
    #endregion EVENT_HANDLERS

    #region MONO

    void Awake()
    {
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
		// ScoreDo depends on this reference, so it must be set before the first score calculation.
		m_SeasonManager = solneNiaSeasonManager.getInstance();
		// Each MainRacerEnter event passes the racer Transform to SetMainRacer, which updates
		// RacerName.
		RCEventHandler.MainRacerEnter +=new RCEventHandler.m_MainRacerEnter((Transform Racer) => {SetMainRacer(Racer); });
		RefreshRaceCityGameCenterManager();
    }

    void OnDestroy()
    {
    }

    #endregion MONO
}
}
