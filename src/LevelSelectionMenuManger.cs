/*
 * Drives the race-selection menu: it keeps the season list from solneNiaSeasonManager, plus a
 * cursor into that list and into the current season's levels, and pushes names, stars, coins, lock
 * state and race specs to WndStartScreenRaceSelect. Navigation methods move a cursor and then call
 * ShowLevel and ShowSeason, which read progress from prefs by SeasonID and LevelID. Unlock methods
 * spend coins through PrefsManager and save lock state through SeasonPrefsDataManager. Choosing a
 * level hands it to the season manager and the garage; onSelectedCar then starts an async load of
 * the tutorial or the level scene, and LevelCoroutine reports its progress. Start must fill
 * SeasonsList before any navigation runs.
 */
using Starter.Bunch.VO;
using System;
using System.Collections;
using System.Collections.Generic;
using StartScreen;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelSelectionMenuManger : MonoBehaviour
{
    private int unlockedSeason;
    private int totalCompetions; //season counterpart
    private int LevelsIncompetion; // level counterpart

    public GameObject LockedCompetition;
    public Text UnlockCreditsInfo;
    public Text facts;
    public Text PercentageLoaded;

    /// <summary>
    /// Assigned in Awake, so the most recently awakened manager wins; onSelectedCar and outside
    /// callers reach the manager through here.
    /// </summary>
    public static LevelSelectionMenuManger Instance;

    [Header("Debug current car type:")]
    public VechicleType m_CurrentCarType;

    public MenuLobby m_MenuLobby;
    public Sprite[] LoadingSprites = new Sprite[12];
    public Sprite[] m_StarsSprite;
    public solneNiaSeasonManager m_solneNiaSeasonManager;
    public MenuManager m_MenuManager;
    public int MaxComp = 8;

    /// <summary>
    /// Index into SeasonsList, not a SeasonID; OnLevelClicked and LoadLevel still pass it on as the
    /// season number, while prefs lookups use CurSeason.SeasonID.
    /// </summary>
    [Header("Eldenex new")] public int CurrentCompetitionNum;
    /// <summary>
    /// Position of CurLevel within CurCompLevels, kept in step by every level-navigation method; it
    /// is not the LevelID.
    /// </summary>
    public int CurLevelNum;
    public solneNiaSeason CurSeason;
    public solneNiaLevel CurLevel;

    [Header("Debug loaded competitions")]
    public List<solneNiaSeason> SeasonsList;

    [Header("Debug loaded levels")]
    public List<solneNiaLevel> CurCompLevels;

    /// <summary>
    /// True after LoadTutorial and false after LoadLevel, so it tells which kind of scene the last
    /// load started.
    /// </summary>
    private bool isTutorialLevel;

    public string tutor_RaceName = "Tutorial";
    public string tutor_Laps = "1";
    public string tutor_Racers = "1";
    public string tutor_Brief = "Level tutorial will allow to learn to drive";
    public string tutor_Tips = "To become a driver performs all tasks";

    /// <summary>
    /// The scene load in progress; each local load replaces it, and SetAllowSceneActivation and
    /// LevelCoroutine act on whichever one is current.
    /// </summary>
    AsyncOperation async;
    /// <summary>
    /// Set once a local load has started; while it stays true, Update starts a new LevelCoroutine
    /// every frame, and this class never clears it.
    /// </summary>
    bool estActive;

    #region Season and levels methods


    /// <summary>
    /// Writes the collected-coin total from prefs into the stars-total text; ShowSeason later
    /// writes the star total into that same text.
    /// </summary>
    public void updatelevelSelectionScreen()
    {
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();

        if (WndStartScreenRaceSelect.Instance)
        {
            WndStartScreenRaceSelect.Instance.SetStarsTotalText(totalCoins);
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : updatelevelSelectionScreen : WndStartScreenRaceSelect.Instance == null");
        }
    }

    public void ShowNextcompetition()
    {
        // Moves forward only if another season exists and it is not totally locked; a locked
        // target undoes the increment, so the index never rests on it. Example: with 3 seasons at
        // index 2, 3 < 3 fails and nothing happens.
        if (CurrentCompetitionNum + 1 < SeasonsList.Count)
        {
            CurrentCompetitionNum++;
            if (SeasonsList[CurrentCompetitionNum].seasonUnlockParams.isTotallyLocked)
            {
                CurrentCompetitionNum--;
                return;
            }
            // SetCurrentComp must run before ShowFirstLevel, which reads CurCompLevels of the new
            // season; ShowSeason then refreshes the season panel.
            SetCurrentComp(CurrentCompetitionNum);
            ShowFirstLevel();
            ShowSeason();
        }
    }

    public void ShowPreviousscompetition()
    {
        // Unlike moving forward, going back does not check isTotallyLocked.
        if (CurrentCompetitionNum > 0)
        {
            CurrentCompetitionNum--;
            SetCurrentComp(CurrentCompetitionNum);
            ShowFirstLevel();
            ShowSeason();
        }
    }

    public void ShowFirstCompetition()
    {
        // Needs a non-empty SeasonsList and a non-empty first season, since SetCurrentComp and
        // ShowFirstLevel both index element 0.
        CurrentCompetitionNum = 0;
        SetCurrentComp(CurrentCompetitionNum);
        ShowFirstLevel();
        ShowSeason();
    }

    void SetCurrentComp(int num)
    {
        // An index past the end falls back to season 0 but leaves CurCompLevels as it was; a
        // negative index is not caught here, and the list indexer throws.
        if (num > SeasonsList.Count - 1)
        {
            Debug.LogError("LevelSelectionMenuManger : SetCurrentSeason num = " + num + " SeasonsList.Count = " +
                           SeasonsList.Count);
            CurSeason = SeasonsList[0];
            return;
        }
        CurSeason = SeasonsList[num];
        CurCompLevels = CurSeason.SeasonLevels;
    }

    public void ShowLevel(int _num)
    {
        // Matches by LevelID, not list position; with no match nothing changes, and if two levels
        // share an ID each match is shown in turn and the last one stays selected.
        foreach (solneNiaLevel item in CurCompLevels)
        {
            if (item.LevelID == _num)
            {
                CurLevel = item;
                CurLevelNum = CurCompLevels.IndexOf(item);
                ShowLevel();
                // Unlike ShowNextLevel and ShowPrevLevel, this path also moves the level zone view
                // to the chosen level.
                StartScreenLevelsZoneCtrl2.Instance.ShowLevel(item.LevelID);
                RefreshCurrentCarType();
            }
        }
    }

    public void ShowNextLevel()
    {
        // Clamps at the end: with 5 levels and CurLevelNum 4, it becomes 5, is reset to 4, and the
        // method returns without redrawing anything.
        CurLevelNum = CurLevelNum + 1;
        if (CurLevelNum > CurCompLevels.Count - 1)
        {
            CurLevelNum = CurCompLevels.Count - 1;
            return;
        }
        CurLevel = CurCompLevels[CurLevelNum];
        ShowLevel();

        RefreshCurrentCarType();
    }

    public void ShowPrevLevel()
    {
        // Same clamp at the start: from 0 it goes to -1, is reset to 0, and nothing is redrawn.
        CurLevelNum = CurLevelNum - 1;
        if (CurLevelNum < 0)
        {
            CurLevelNum = 0;
            return;
        }
        CurLevel = CurCompLevels[CurLevelNum];
        ShowLevel();
        RefreshCurrentCarType();
    }

    void ShowFirstLevel()
    {
        CurLevelNum = 0;
        // Throws if the current season has no levels.
        CurLevel = CurCompLevels[0];
        ShowLevel();
        int i = CurLevel.LevelID;
        // The zone view is keyed by LevelID, not by list index.
        StartScreenLevelsZoneCtrl2.Instance.ShowLevel(i);
        RefreshCurrentCarType();
    }

    /// <summary>
    /// Gets the first unlocked level index.
    /// </summary>
    /// <returns>The first unlocked level index.</returns>
    public int getFirstUnlockedLevelIndex(List<solneNiaLevel> levels)
    {
        solneNiaPrefsLevel _level;
        // Three passes, each stopping at its first hit: an unlocked level with no stars, then any
        // unlocked level, then the first level whose ID is not 0. Example: for IDs 0,1,2,3 where 1
        // is unlocked with 3 stars, 2 unlocked with 0 stars and 3 locked, the result is index 2;
        // if 2 also had stars, the second pass returns 1. Prefs come from CurSeason, so the list
        // should belong to it, and each missing entry logs an error.
        if (levels != null)
        {
            // Get first level which is unlocked and font completed!
            for (int i = 0; i < levels.Count; i++)
            {
                if (CurSeason != null && levels[i] != null)
                {
                    // getLevelPrefs returns null for a level with no prefs entry (such as the
                    // tutorial, ID 0); such a level is skipped here and in the next pass.
                    _level = getLevelPrefs(CurSeason.SeasonID, levels[i].LevelID);

                    if (_level != null && !_level.LevelIsLocked && _level.LevelNoOfStars < 1)
                    {
                        return i;
                    }
                }
            }

            // Reached when every unlocked level already has at least one star.
            for (int i = 0; i < levels.Count; i++)
            {
                if (CurSeason != null && levels[i] != null)
                {
                    _level = getLevelPrefs(CurSeason.SeasonID, levels[i].LevelID);
                    if (_level != null && !_level.LevelIsLocked)
                    {
                        return i;
                    }
                }
            }

            // If all levels are locked, return first level which have level id > 0
            for (int i = 0; i < levels.Count; i++)
            {
                // This pass does not need CurSeason; a null or empty list skips all passes and
                // yields 0.
                if (levels[i] != null && levels[i].LevelID != 0)
                {
                    return i;
                }
            }
        }

        //If not level seleced then return 0;
        return 0;
    }
    #endregion

    void RefreshCurrentCarType()
    {
        // Needs CurLevel and its spec to be set; every navigation path calls this after changing
        // CurLevel, so GetCurrentCarType matches the level shown.
        solneNiaLevelVehicleSpecifications _specs = CurLevel.levelSpecDefinition.vehicleSpec;
        m_CurrentCarType = _specs.VehicleCategory;
    }
    public VechicleType GetCurrentCarType()
    {
        return m_CurrentCarType;
    }

    public void UnlockCurrentSelectedLevel()
    {
        // Deducts the level's coin cost without checking the balance or stars itself; ShowLevel
        // shows the unlock button only when both suffice.
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();

        int newCoinsAmountUnlock = CurLevel.levelUnlockParams.noOfUnlockMudra;
        totalCoins -= newCoinsAmountUnlock;
        PrefsManager.getInstance().setTotalCoinsCollected(totalCoins);

        SeasonPrefsDataManager speMan = SeasonPrefsDataManager.getInstnace();

        // Lock state is keyed by SeasonID and LevelID, not by list index.
        speMan.updateLevelLockState(CurSeason.SeasonID, CurLevel.LevelID, false);

        speMan.saveSeasonPrefs();
        // Both panels are redrawn after saving, so the new coin total appears at once.
        ShowSeason();
        ShowLevel();
    }

    // Here should be all season and levels are unluch
    public void UnlockAllLevels()
    {        
        SeasonPrefsDataManager speMan = SeasonPrefsDataManager.getInstnace();
        // Sweeps season IDs 0–9 and level IDs 0–99 whatever the loaded lists hold: 1,000
        // updateLevelLockState calls and one save per season, 10 in all.
        for (int i = 0; i < 10; i++)
        {
            for (int j = 0; j < 100; j++)
            {
                speMan.updateLevelLockState(i, j, false);
            }
            speMan.saveSeasonPrefs();
        }
        
    }

    public void UnlockCurrentSelectedCompetition()
    {
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();

        int newCoinsAmountUnlock = CurSeason.seasonUnlockParams.noOfUnlockMudra;

        int totalStars = m_solneNiaSeasonManager.getTotalStars();
        SeasonPrefsDataManager speMan = SeasonPrefsDataManager.getInstnace();

        // Requires both the coin cost and the star threshold, but spends only coins. Example: cost
        // 1,000 coins and 20 stars with a balance of 1,500 coins and 25 stars leaves 500 coins and
        // 25 stars. Failing either check only logs and changes neither coins nor prefs.
        if(totalCoins >= CurSeason.seasonUnlockParams.noOfUnlockMudra && totalStars >= CurSeason.seasonUnlockParams.noOfUnlockStars)
        {
            totalCoins -= newCoinsAmountUnlock;
            PrefsManager.getInstance().setTotalCoinsCollected(totalCoins);
            speMan.setSeasonLockState(CurSeason.SeasonID, false);
            speMan.saveSeasonPrefs();

            ShowSeason();
            ShowLevel();
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : UnlockCurrentSelectedCompetition : CANT BUY. some values is small.");
        }
    }

    public bool GetIsLevelLockedInCurrentCompetition(int _levelId)
    {
        // A level with no prefs entry, such as the tutorial, is reported as unlocked.
        int seasonID = CurSeason.SeasonID;
        solneNiaPrefsLevel _level = getLevelPrefs(seasonID, _levelId);

        if (_level != null)
        {
            bool _IsLevelLocked = _level.LevelIsLocked;
            return _IsLevelLocked;
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : GetIsLevelLockedInCurrentCompetition : level == null . Try check level num =" + _levelId);
        }
        return false;
    }

    public void ShowLevel()
    {
        //show the locked level
        if (!CurLevel)
        {
            Debug.LogError("LevelSelectionMenuManger : CurLevel == null");
            return;
        }

        // CurSeason must be set as well; the tutorial (ID 0) leaves every text as it was.
        int seasonId = CurSeason.SeasonID;
        int levelId = CurLevel.LevelID;
        if (levelId == 0)
        {
            // if tutorial, then not need to update any info.
            return;
        }
        // Every non-tutorial level needs a prefs entry, because the fields below are read without
        // a null check.
        solneNiaPrefsLevel _level = getLevelPrefs(seasonId, levelId);

        bool _IsLevelLocked = _level.LevelIsLocked;
        int _noOfStars = _level.LevelNoOfStars;
        int _score = _level.LevelScore;

        string _text = CurLevel.levelNAME; //level name
        Sprite _icon = CurLevel.LevelICON; //level icon
        // _acceleration holds the vehicle category name that SetVehicleCategory displays.
        string _acceleration = CurLevel.levelSpecDefinition.vehicleSpec.VehicleCategory.ToString();
        string _noOflaps = CurLevel.levelSpecDefinition.levelDifficultyDefiniton.noOfLaps.ToString();
        string _noOfAis = CurLevel.levelSpecDefinition.levelDifficultyDefiniton.noOfAis.ToString();

        int _noOfUnlockstarslevel = CurLevel.levelUnlockParams.noOfUnlockStars;
        int _noOfUnlockMudralevel = CurLevel.levelUnlockParams.noOfUnlockMudra;
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();
        bool unlockLvlBtnVisible = false;

        // Stars are counted over all seasons, not only the current one.
        int totalStars = m_solneNiaSeasonManager.getTotalStars();

        // Example: a level costing 500 coins and 10 stars shows the button at 600 coins and 12
        // stars, but not at 400 coins; an already unlocked level never shows it.
        if (_IsLevelLocked && totalCoins >= _noOfUnlockMudralevel && totalStars >= _noOfUnlockstarslevel)
        {
            unlockLvlBtnVisible = true;
        }

        if (levelId == 0)
        {
            _IsLevelLocked = true;
            unlockLvlBtnVisible = false;
        }
       
        // Each setter runs only when the race-select window exists; otherwise the values above are
        // computed and only an error is logged.
        if (WndStartScreenRaceSelect.Instance)
        {
            WndStartScreenRaceSelect.Instance.SetLevelName(_text);
            WndStartScreenRaceSelect.Instance.ShowStars(_noOfStars);
            WndStartScreenRaceSelect.Instance.SetCurrentLevelStars(_noOfStars);
            WndStartScreenRaceSelect.Instance.SetCurrentLevelLocked(_IsLevelLocked); //lock or not lock for current level
            WndStartScreenRaceSelect.Instance.SetLevelScore(_score); //ui score one level

            WndStartScreenRaceSelect.Instance.SetNumOfUnlockStarsLevel(_noOfUnlockstarslevel);
            WndStartScreenRaceSelect.Instance.SetNumOfUnlockMudraLevel(_noOfUnlockMudralevel);

            WndStartScreenRaceSelect.Instance.SetVehicleCategory(_acceleration);
            WndStartScreenRaceSelect.Instance.SetNumLaps(_noOflaps);
            WndStartScreenRaceSelect.Instance.SetNumAis(_noOfAis);

            WndStartScreenRaceSelect.Instance.SetMudra(totalCoins);
            WndStartScreenRaceSelect.Instance.ShowUnlockButton(unlockLvlBtnVisible);
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : ShowLevel : WndStartScreenRaceSelect.Instanc == null");
        }
    }

    /// <summary>
    /// Shows the league.
    /// </summary>
    public void ShowSeason()
    {
        // IsSeasonUnlocked is queried by list index; its result is then overwritten, so every
        // season counts as unlocked.
        bool _isLeagueLocked = m_solneNiaSeasonManager.IsSeasonUnlocked(CurrentCompetitionNum);
        _isLeagueLocked = true; // Everything is free!

        // With that override _isLocked is always false, so the unlock-competition button stays
        // hidden and HideAll receives false.
        bool _isLocked = !_isLeagueLocked;
        string _text = m_solneNiaSeasonManager.getTheSeasonName(CurrentCompetitionNum);
        int _starsTotal = m_solneNiaSeasonManager.getTotalStars(); //total number of stars on all tracks the user collected
        // Stars in the season are looked up by SeasonID, while the name above is looked up by list
        // index.
        int _starsCurComp = m_solneNiaSeasonManager.NoOfStarsInseason(CurSeason.SeasonID); //number of stars the user collected in the current competition

        int _noOfUnlockstarsSeason = CurSeason.seasonUnlockParams.noOfUnlockStars;
        int _noOfUnlockMudraSeason = CurSeason.seasonUnlockParams.noOfUnlockMudra;
        int totalCoins = PrefsManager.getInstance().getTotalCoinsCollected();
        bool unlockCompBtnVisible = false;

        int totalStars = m_solneNiaSeasonManager.getTotalStars();

        if (_isLocked && totalCoins >= _noOfUnlockMudraSeason && totalStars >= _noOfUnlockstarsSeason)
        {
            unlockCompBtnVisible = true;
        }

        //ui part
        StartScreenLevelsZoneCtrl2.Instance.HideAll(_isLocked);
        if (WndStartScreenRaceSelect.Instance)
        {
            WndStartScreenRaceSelect.Instance.SetCompetitionText(_text);
            WndStartScreenRaceSelect.Instance.SetCompetitionLocked(_isLocked); //lock or not lock for current season
            WndStartScreenRaceSelect.Instance.SetStarsTotalText(_starsTotal);
            WndStartScreenRaceSelect.Instance.SetStarsCurentCompetitionText(_starsCurComp);

            WndStartScreenRaceSelect.Instance.SetNumOfUnlockStarsComp(_noOfUnlockstarsSeason);
            WndStartScreenRaceSelect.Instance.SetNumOfUnlockMudraComp(_noOfUnlockMudraSeason);

            WndStartScreenRaceSelect.Instance.ShowUnlockCompetitionButton(unlockCompBtnVisible);

            // The level button list is rebuilt last, after the season and lock values have been
            // set.
            WndStartScreenRaceSelect.Instance.RefreshLevelsButtonList();
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : showSeason : WndStartScreenRaceSelect.Instance == null");
        }
    }

    /// <summary>
    /// On level clicked. Event published from level button to level selection manager.
    /// </summary>
    /// <param name="levelId">Level identifier.</param>
    /// <param name="levelName">Level name.</param>
    /// <param name="sceneIndex">Scene index.</param>
    /// <param name="sceneName">Scene name.</param>
    public void OnLevelClicked(int levelId, string levelName, int sceneIndex, string sceneName)
    {
        // The list index is sent as the season id, so it matches CurSeason.SeasonID only when the
        // two numberings agree.
        int seasonId = CurrentCompetitionNum;

        string seasonName = m_solneNiaSeasonManager.getTheSeasonName(CurrentCompetitionNum);

        if (m_solneNiaSeasonManager != null)
        {
            m_solneNiaSeasonManager.OnLevelSelected(seasonId, levelId, levelName, seasonName, sceneIndex, sceneName);
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : OnLevelClicked");
        }
    }

    /// <summary>
    /// On level selected.
    /// </summary>
    public void OnLevelSelected()
    {
        // Order matters: the level is published globally and to the season manager, then the car
        // type is refreshed before the garage views read m_CurrentCarType.
        solneNiaGlobalLevelDefinition.selectedLevel = CurLevel;
        GlobalMultiplayerValues.SetWeatherParticles(CurLevel.EffectParticles, CurLevel.m_DustStormEnabled);
        OnLevelClicked(CurLevel.LevelID, CurLevel.levelNAME, CurLevel.levelSpecDefinition.sceneIndex, CurLevel.levelSpecDefinition.sceneName);

        RefreshCurrentCarType();

        // Each scene object is optional; missing ones are skipped, and only the car manager and
        // the root UI log an error.
        if (StartScreenCameraMotionCtrl.Instance)
        {
            StartScreenCameraMotionCtrl.Instance.PlaySelectRace_SelectCar_CARS();
        }

        if (Garage.PaintShopCarZone.Instance)
        {
            Garage.PaintShopCarZone.Instance.RefreshZonePosition(m_CurrentCarType);
        }

        if (Garage.PaintShopCarManager.Instance)
        {
            Garage.PaintShopCarManager.Instance.ShowFirstCar(m_CurrentCarType);
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : OnLevelSelected : PaintShopCarManager.Instance == null");
        }

        if (StartScreenRootUiCtrl.Instance)
        {
            StartScreenRootUiCtrl.Instance.Show_SelectCar();
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : OnLevelSelected : StartScreenRootUiCtrl.Instance == null");
        }
    }

    public void SetIsNowTutorial(bool isTuror) //set from tutorial level
    {
        isTutorialLevel = isTuror;
    }

    public bool GetIsNowTutorial()
    { //get from MenuLobby
        return isTutorialLevel;
    }

    public void LoadTutorial()
    {
        // Sets the tutorial flag before loading, so GetIsNowTutorial reports it during the load.
        SetIsNowTutorial(true);

        string _sceneName = "Tutorial_Level";

        if (StartScreenRootUiCtrl.Instance)
        {
            StartScreenRootUiCtrl.Instance.ShowLoadingScreen();
        }
        else
        {
            Debug.LogError("LevelSelectionMenuManger : LoadTutorial : StartScreenRootUiCtrl.Instance == null");
        }

        // Loads by a fixed scene name with activation allowed at once, so the scene switches as
        // soon as it is ready; estActive then starts progress reporting.
        async = SceneManager.LoadSceneAsync(_sceneName);
        SetAllowSceneActivation(true);

        estActive = true;
    }

    public void LoadLevelAfterTutorial(solneNiaLevel level)
    {
        // OnLevelClicked runs first, so the season manager has been given this level before its
        // CurrentSceneName and CurrentLevelName are read; activation is allowed immediately.
        solneNiaGlobalLevelDefinition.selectedLevel = level;
        OnLevelClicked(level.LevelID, level.levelNAME, level.levelSpecDefinition.sceneIndex, level.levelSpecDefinition.sceneName);
        LoadLevel(m_solneNiaSeasonManager.CurrentSceneName, m_solneNiaSeasonManager.CurrentLevelName, false);
    }

    public void LoadLevel(string _sceneName, string levelName, bool enableWaitContinueButton = false)
     {
        SetIsNowTutorial(false);

        if (facts)
        {
            facts.text = string.Empty;
        }

        // Stores the list index, not the SeasonID, as the current competition.
        PrefsManager.getInstance().SetCurrentCompetion(CurrentCompetitionNum);

         // These two checks only log and do not change the path taken below.
         Debug.LogError("LevelSelectionMenuManger : NEED CHECK");
        if (m_MenuLobby != null){ } else {
            Debug.LogError("LevelSelectionMenuManger : m_MenuLobby NOT EXIST");
        }

        if (m_MenuLobby != null && m_MenuLobby.getIsMultiplayer()){} else {
            Debug.LogError("LevelSelectionMenuManger : getIsMultiplayer FALSE");
        }

        // Loads locally when there is no lobby or the lobby is not in multiplayer; otherwise the
        // lobby receives the scene and level names and no local load starts.
        if (m_MenuLobby == null || (m_MenuLobby != null && m_MenuLobby.getIsMultiplayer() == false))
        {
            if (StartScreenRootUiCtrl.Instance)
            {
                StartScreenRootUiCtrl.Instance.ShowLoadingScreen();
            }
            else
            {
                Debug.LogError("LevelSelectionMenuManger : LoadTutorial : StartScreenRootUiCtrl.Instance == null");
            }

            async = SceneManager.LoadSceneAsync(_sceneName);

            // With enableWaitContinueButton true, the scene loads but waits unactivated, its
            // progress stopping at 0.9, until SetAllowSceneActivation(true) is called.
            SetAllowSceneActivation(!enableWaitContinueButton);

            estActive = true;
        }
        else if (m_MenuLobby != null)
        {
            m_MenuLobby.OnLevelSelectSceneName(_sceneName, levelName);
        }
    }

    IEnumerator LevelCoroutine()
    {
        // With no load started it logs and ends at once.
        if (async == null)
        {
            Debug.LogError("Loading async == null");
            yield break;
        }

        // Polls once per frame after rendering; since Update starts a copy every frame while
        // estActive is true, several copies run together and write the same value.
        while (!async.isDone)
        {
            if (WndStartScreenLoading.Instance)
            {
                // progress runs from 0 to 1 but holds at 0.9 while activation is withheld, so the
                // bar stalls there.
                WndStartScreenLoading.Instance.SetLoadingValue(async.progress);
            }
            yield return new WaitForEndOfFrame();
        }
        yield return async;
    }

    public void SetAllowSceneActivation(bool isAllow)
    {
        // Only has an effect after a load has begun; before the first LoadSceneAsync it only logs.
        if (async != null)
        {
            async.allowSceneActivation = isAllow;
        }
        else
        {
            Debug.LogError("SetAllowSceneActivation : async == null");
        }
    }

    public void onSelectedCar()
    {
        bool _isMultiplayer = GlobalMultiplayerValues.IsMultiplayer;
        // The tutorial runs only when it has not been passed, VR mode is off and the game is not
        // multiplayer. Example: a first offline launch without VR loads the tutorial, while the
        // same launch in VR or multiplayer loads the chosen level.
        bool _isTutorialNeed = false;

        PrefsManager _prefsManager = PrefsManager.getInstance();

        bool _tutorialPassed = _prefsManager.GetTutorialPassed();

        _isTutorialNeed = !_tutorialPassed;

        if (GlobalMultiplayerValues.isVRModeEnable)
        {
            _isTutorialNeed = false;
            Debug.LogError("LevelSelectionMenuManger : onSelectedCar : VR mode, tutorial ignored!");
        }

        if (_isTutorialNeed && !_isMultiplayer)
        {
            // Tutorial. 
            Instance.LoadTutorial();
        }
        else
        {
            LoadLevel(m_solneNiaSeasonManager.CurrentSceneName, m_solneNiaSeasonManager.CurrentLevelName);
        }

    }

    public solneNiaPrefsLevel getLevelPrefs(int seasonId, int levelId)
    {
        // Logs and returns null when the season manager is missing or has no entry for the pair,
        // so callers get null in both cases.
        if (m_solneNiaSeasonManager != null)
        {
            solneNiaPrefsLevel level = m_solneNiaSeasonManager.getLevelPrefs(seasonId, levelId);
            if (level != null)
            {
                return level;
            }
            else
            {
                Debug.LogError("===No Level===" + " with season id===" + seasonId + "===" + levelId);
            }
        }
        else
        {
            Debug.LogError("===Season manager is null===");
        }
        return null;
    }

    #region Eldenex new
    void FillSeasonList()
    {
        if (m_solneNiaSeasonManager == null)
        {
            Debug.LogError("FillSeasonList : m_solneNiaSeasonManager == null");
            return;
        }
        // The fresh list is immediately replaced by the one the season manager returns; with no
        // manager, the Inspector value is kept.
        SeasonsList = new List<solneNiaSeason>();
        SeasonsList = m_solneNiaSeasonManager.GetSeasonList();
    }
    #endregion

    void Awake()
    {
        // Set in Awake so other objects can reach the manager from their Start.
        Instance = this;
    }

    // Use this for initialization
    void Start()
    {
        // The season manager is fetched before FillSeasonList, which needs it; the lobby and menu
        // manager are searched for only when not set in the Inspector.
        m_solneNiaSeasonManager = solneNiaSeasonManager.getInstance();

        FillSeasonList();

        if (m_MenuLobby == null)
        {
            m_MenuLobby = FindObjectOfType<MenuLobby>();
        }

        if (m_MenuManager == null)
        {
            m_MenuManager = FindObjectOfType<MenuManager>();
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame; see estActive for why this starts LevelCoroutine repeatedly.
        if (estActive)
        {
            StartCoroutine(LevelCoroutine());
        }
    }
}
