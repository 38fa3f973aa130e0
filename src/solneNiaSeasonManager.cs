/*
 * Holds the season and level catalog loaded from a Resources asset, and answers progress queries
 * by delegating to SeasonPrefsDataManager. The instance is created lazily on first request.
 * Construction loads the catalog and gets the prefs manager. When the stored prefs version differs
 * from the app version, it rebuilds the saved season and level records from the catalog while
 * keeping earned progress. updateTorqueSeasonLockedStates unlocks entries whose coin and star
 * thresholds are now met, saves, and returns a congratulation string. OnLevelSelected records the
 * current choice in properties that stay set until the next selection.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class solneNiaSeasonManager  {
	static solneNiaSeasonManager m_SeasonManagerInstance = null;

	List<solneNiaSeason> m_solneNiaSeasonsList;

	private SeasonPrefsDataManager m_SeasonsPrefsManager;



	/// <summary>
	/// The current-selection fields below are plain storage. OnLevelSelected writes all of them at
	/// once.
	/// </summary>
	private int  m_currentSeasonId = 0;

	public int CurrentSeasonId {
		get {
			return m_currentSeasonId;
		}
		set {
			m_currentSeasonId = value;
		}
	}

	int m_currentLevelId=0;


	public int CurrentlevelId {
		get {
			return m_currentLevelId;
		}
		set {
			m_currentLevelId = value;
		}
	}
	string m_currentLevelName = string.Empty;
	public string CurrentLevelName {
		get {
			return m_currentLevelName;
		}
		set {
			m_currentLevelName = value;
		}
	}
	string m_currentSeasonName = string.Empty;
	public string CurrentSeasonName {
		get {
			return m_currentSeasonName;
		}
		set {
			m_currentSeasonName = value;
		}
	}
	/// <summary>
	/// Stays at -1 until a level is chosen through OnLevelSelected.
	/// </summary>
	int m_currentSceneIndex = -1;
	public int CurrentSceneIndex {
		get {
			return m_currentSceneIndex;
		}
		set {
			m_currentSceneIndex = value;
		}
	}
	string m_currentSceneName = string.Empty;
	public string CurrentSceneName {
		get {
			return m_currentSceneName;
		}
		set {
			m_currentSceneName = value;
		}
	}

	/// <summary>
	/// Order matters here. The catalog and prefs manager must be set before OnApplicationUpdated,
	/// because the rebuild walks the catalog and reads existing unlock state through the prefs
	/// manager. If the asset fails to load, the list stays null and the rebuild does nothing.
	/// </summary>
	private solneNiaSeasonManager()
	{
		
		solneNiaSeasonList tSeasonListAsset = Resources.Load ("solneNiaSeasonList") as solneNiaSeasonList;
		if (tSeasonListAsset != null) {
			m_solneNiaSeasonsList = tSeasonListAsset.solneNiaSeasons;
		}
		else
		{
			Debug.LogError ("===seasonsListAsset not Loaded=====");
		}
		m_SeasonsPrefsManager = SeasonPrefsDataManager.getInstnace ();

		OnApplicationUpdated ();
	}
	/// <summary>
	/// Returns the same list object the asset holds, or null if loading failed.
	/// </summary>
	public List<solneNiaSeason> GetSeasonList()
	{
		return m_solneNiaSeasonsList;
	}

	public static solneNiaSeasonManager getInstance()
	{
		if(m_SeasonManagerInstance ==null)
		{
			m_SeasonManagerInstance = new solneNiaSeasonManager();
		}
		return m_SeasonManagerInstance;
	}

	/// <summary>
	/// Searches by SeasonID, not by list position. Returns null when no season matches or the
	/// catalog failed to load.
	/// </summary>
	public solneNiaSeason gesolneNiaSeason(int seasonId)
	{
		if (m_solneNiaSeasonsList != null) {
			for (int seasonIndex = 0; seasonIndex < m_solneNiaSeasonsList.Count; seasonIndex++) {
				if (m_solneNiaSeasonsList [seasonIndex].SeasonID == seasonId) {
					return m_solneNiaSeasonsList [seasonIndex];
				}
			}

		}
		return null;
	}

	public solneNiaPrefsSeason getSeasonPrefs(int seasonId)
	{
		return m_SeasonsPrefsManager.gesolneNiaPrefsSeason(seasonId);
	}



	public solneNiaPrefsLevel getLevelPrefs(int seasonId, int levelId)
	{
		return m_SeasonsPrefsManager.gesolneNiaPrefsLevel(seasonId,levelId);
	}
	public bool UpdateLevelParams (int seasonId, int levelId, int noOfStrs, int score)
	{
		return m_SeasonsPrefsManager.updateLevelStarsAndScore (seasonId, levelId, noOfStrs, score);

	}
	public int getTotalStars()
	{
		return m_SeasonsPrefsManager.getTotalStars ();
	}

	public int getTotalLevelScores()
	{
		return m_SeasonsPrefsManager.getTotalLevelScore ();
	}

	public int GetStarsInLevel (int seasonId, int levelId)
	{
		return m_SeasonsPrefsManager.getLevelStars (seasonId, levelId);
	}

	public int GetScoresInLevel (int seasonId, int levelId)
	{
		return m_SeasonsPrefsManager.getLevelScore (seasonId, levelId);
	}

	public int NoOfStarsInseason(int seasonId)
	{
		return m_SeasonsPrefsManager.NoOfStarsInseason (seasonId);
	}

	public int NoOfScoresInseason(int seasonId)
	{
		return m_SeasonsPrefsManager.GetSeasonScore(seasonId);
	}



	public bool IsSeasonUnlocked(int seasonId)
	{

		return m_SeasonsPrefsManager.isSeasonUnlocked(seasonId);
	}

	public bool IsLevelUnlocked(int seasonId, int levelId)
	{
		return m_SeasonsPrefsManager.isLevelUnlocked(seasonId,levelId);
	}


	public int totalStarsInSeason(int seasonId)
	{
		return m_SeasonsPrefsManager.getSeasonStars (seasonId);

	}

	/// <summary>
	/// Unlocks in prefs every season and level that is not permanently locked, is still locked, and
	/// has both its coin and star requirements met. Levels with ID 0 are skipped. For example, with
	/// 500 coins and 12 stars, a locked level needing 400 coins and 10 stars gets unlocked. Only
	/// level unlocks set the returned message, and each one overwrites the previous, so at most one
	/// message comes back. An empty string means no level was unlocked.
	/// </summary>
	public string updateTorqueSeasonLockedStates ()
	{
		string[] congrats = new string[4]{ "Congrats !!","Great !!","Cool !!","Good going !!" };
		string _congats=string.Empty;
		
		// Both totals are read once, before the loop. Stars come from the saved level results and
		// coins from PrefsManager.
		int totalCoins = PrefsManager.getInstance ().getTotalCoinsCollected (0);
		int totalStars = getTotalStars ();
		int seasonIndex =- 1;
		solneNiaSeason _season;
		solneNiaLevel _level;
		for (int i = 0; i < m_solneNiaSeasonsList.Count; i++) {
			_season = m_solneNiaSeasonsList [i];
			bool permanentLock = _season.seasonUnlockParams.IsPermanentlyLocked;
			int unlockCoins = _season.seasonUnlockParams.noOfUnlockMudra;
			int unlockStars = _season.seasonUnlockParams.noOfUnlockStars;

			if (!permanentLock) {
				if (IsSeasonUnlocked (_season.SeasonID) == false) {
					if ((totalCoins >= unlockCoins) && (totalStars >= unlockStars)) {
						
						m_SeasonsPrefsManager.setSeasonLockState (_season.SeasonID, false);
					}
				}
			}

			for (int j = 0; j < _season.SeasonLevels.Count; j++) {
				_level = _season.SeasonLevels [j];
				bool levelPermanentLock = _level.levelUnlockParams.IsPermenantlyLocked;
				int levelUnlockCoins = _level.levelUnlockParams.noOfUnlockMudra;
				int levelUnlockStars = _level.levelUnlockParams.noOfUnlockStars;
				if (_level.LevelID!=0 && levelPermanentLock == false) {
					if (IsLevelUnlocked (_season.SeasonID, _level.LevelID) == false) {
						if ((totalCoins >= levelUnlockCoins) && (totalStars >= levelUnlockStars)) {
							_congats=congrats [UnityEngine.Random.Range (0, congrats.Length)]+" You have unlocked more levels!";
							m_SeasonsPrefsManager.updateLevelLockState (_season.SeasonID, _level.LevelID, false);
						}
					}
				}
				
			}
		}
		// One save covers every lock change made in the loops above.
		m_SeasonsPrefsManager.saveSeasonPrefs ();
		return _congats;
	}



	/// <summary>
	/// Stores the selection exactly as given, with no check against the catalog.
	/// </summary>
	public void OnLevelSelected(int seasonIndex , int levelIndex , string levelName , string seasonName , int sceneIndex , string sceneName)
	{
		CurrentSeasonId = seasonIndex;
		CurrentlevelId= levelIndex;
		CurrentLevelName= levelName;
		CurrentSeasonName = seasonName;
		CurrentSceneIndex = sceneIndex;
		CurrentSceneName = sceneName;
	}

	/// <summary>
	/// Returns an empty string and logs an error when the season ID is unknown.
	/// </summary>
	public string getTheSeasonName (int seasonId)
	{
		string name = string.Empty;

		solneNiaSeason _season = gesolneNiaSeason (seasonId);
		if (_season != null) {
			name = _season.SeasonNAME;
		} else {
			Debug.LogError  ("solneNiaSeasonManager : getTheSeasonName : _season == null");
		}
		return name;
	}


	/// <summary>
	/// Rebuilds season prefs whenever the saved prefs version differs from Application.version. It
	/// then stores the current version, so the rebuild runs once per app version.
	/// </summary>
	void OnApplicationUpdated ()
	{
		if (Application.version.Equals (PrefsManager.getInstance ().getSeasonPrefsVersion ("0"))) {
			// Version number same. App not updated
		} else {
			Debug.Log ("===Application Updated. Updating Prefs data...====");
			CreateSeasonDataPrefs ();
			PrefsManager.getInstance ().setSeasonPrefsVersion (Application.version);

		}
	}

	/// <summary>
	/// Builds a fresh prefs record for every season and level in the catalog, carrying over
	/// progress from the existing prefs. An entry ends up unlocked if it was unlocked before, or if
	/// it needs fewer than 1 coin and fewer than 1 star. Only unlocked entries keep their old stars
	/// and score; locked ones get 0. Permanently locked entries are always locked with zero
	/// progress. The old state is read before setPrefsSeasonList replaces it.
	/// </summary>
	void CreateSeasonDataPrefs ()
	{
		if (m_solneNiaSeasonsList != null) {
			List<solneNiaPrefsSeason> _listOfPrefsSeason=new List<solneNiaPrefsSeason>();
			solneNiaPrefsSeason _prefsSeason;
			List<solneNiaPrefsLevel> _levelsPrefsList=new List<solneNiaPrefsLevel> ();
			solneNiaPrefsLevel _prefsLevel;

			bool _isSeasonLocked =true;
			int _noOfStrsInSeason = 0;
			int _noScoresInSeason=0;
			bool _isLevelLocked= true;
			int _noOfStrsInSeasonLevel = 0;
			int _noScoresInSeasonLevel=0;
			for (int seasonIndex = 0; seasonIndex < m_solneNiaSeasonsList.Count; seasonIndex++) {
				// A new list is created for each season, so each season record holds only its own
				// levels.
				_levelsPrefsList=new List<solneNiaPrefsLevel> ();
				_isSeasonLocked = true;
				_noOfStrsInSeason = 0;
				_noScoresInSeason= 0;
				if (!m_solneNiaSeasonsList [seasonIndex].seasonUnlockParams.IsPermanentlyLocked) {
					if (IsSeasonUnlocked (m_solneNiaSeasonsList [seasonIndex].SeasonID) || (m_solneNiaSeasonsList [seasonIndex].seasonUnlockParams.noOfUnlockMudra < 1 && m_solneNiaSeasonsList [seasonIndex].seasonUnlockParams.noOfUnlockStars < 1)) {
						_isSeasonLocked = false;
						_noOfStrsInSeason = NoOfStarsInseason (m_solneNiaSeasonsList [seasonIndex].SeasonID);
						_noScoresInSeason= NoOfScoresInseason (m_solneNiaSeasonsList [seasonIndex].SeasonID);

					}
				}
				for (int levelIndex = 0; levelIndex < m_solneNiaSeasonsList [seasonIndex].SeasonLevels.Count; levelIndex++) {
					_isLevelLocked = true;
					_noOfStrsInSeasonLevel = 0;
					_noScoresInSeasonLevel=0;
					if (!m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].levelUnlockParams.IsPermenantlyLocked) {
						if (IsLevelUnlocked (m_solneNiaSeasonsList [seasonIndex].SeasonID, m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].LevelID) || (m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].levelUnlockParams.noOfUnlockMudra < 1 && m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].levelUnlockParams.noOfUnlockStars < 1)) {
							_isLevelLocked = false;
							_noOfStrsInSeasonLevel = GetStarsInLevel (m_solneNiaSeasonsList [seasonIndex].SeasonID, m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].LevelID);
							_noScoresInSeasonLevel= GetScoresInLevel (m_solneNiaSeasonsList [seasonIndex].SeasonID, m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].LevelID);

						}
					}
					_prefsLevel = new solneNiaPrefsLevel (m_solneNiaSeasonsList [seasonIndex].SeasonLevels [levelIndex].LevelID, _isLevelLocked, _noOfStrsInSeasonLevel,_noScoresInSeasonLevel);
					_levelsPrefsList.Add (_prefsLevel);
				}
				_prefsSeason = new solneNiaPrefsSeason (m_solneNiaSeasonsList [seasonIndex].SeasonID, _isSeasonLocked, _noOfStrsInSeason, _noScoresInSeason, _levelsPrefsList);
				_listOfPrefsSeason.Add (_prefsSeason);
			}
			m_SeasonsPrefsManager.setPrefsSeasonList (_listOfPrefsSeason, true);
		}
	}

	public string getLeveltip()
	{
		string[] _tiplist = new string[13]{ "Plunge into the air off the ramp and earn credits ",
			"Get advantage by dashing to your opponents ",
            "Strike the barricades on the way and get benefitted ",
            "Relish the nitro boost and surpass the opponents ",
            "Swipe-off in upward direction on the device screen to activate nitro boost ",
            "Reach Finish line first and earn 3 stars ",
            "Do not finish at 4th position or later, you won’t collect stars ",
            "Do not get slammed by opponents. You will be knocked-out. ",
            "Earn Mudra on the go and unlock other awesome racing cars ",
            "Beware of reverse traffic and save yourself from getting wrecked ",
            "Nitro boost is for limited time. Use it efficiently ",
            "Drift your car by applying hand brake and firing off nitro-boost in sync",
					"Plunge into the air off the ramp and earn credits "};
		// The int overload of Random.Range excludes its upper bound, so with Length - 1 the index
		// runs from 0 to 11. The first tip's text also sits at index 12.
		return _tiplist [UnityEngine.Random.Range (0, _tiplist.Length - 1)];

	}

	/// <summary>
	/// Variant for testing tools. Unlike the parameterless overload, it does not check whether an
	/// entry is already unlocked, does not skip level ID 0, adds a message for season unlocks too,
	/// and appends every message instead of keeping only the last. When the flag is true, stars
	/// collected per PrefsManager are added to the level-based total. For example, 8 level stars
	/// plus 5 collected stars gives 13 to compare against each threshold.
	/// </summary>
	public string updateTorqueSeasonLockedStates (bool ISTESTINGUTILITY)
	{
		string[] congrats = new string[4]{ "Congrats !!","Great !!","Cool !!","Good going !!" };
		string _congats=string.Empty;
		int totalCoins = PrefsManager.getInstance ().getTotalCoinsCollected (0);
		int totalStars = getTotalStars ();
		if (ISTESTINGUTILITY == true) {
			totalStars += PrefsManager.getInstance ().getTotalStarsCollected (0);
		}
		solneNiaSeason _season;
		solneNiaLevel _level;

		for (int i = 0; i < m_solneNiaSeasonsList.Count; i++) {
			_season = m_solneNiaSeasonsList [i];

			if (!_season.seasonUnlockParams.IsPermanentlyLocked && (totalCoins >= _season.seasonUnlockParams.noOfUnlockMudra) && (totalStars >= _season.seasonUnlockParams.noOfUnlockStars)) {
				_congats=_congats+congrats [UnityEngine.Random.Range (0, congrats.Length)]+" You have unlocked more Seasons!";
				m_SeasonsPrefsManager.setSeasonLockState (_season.SeasonID, false);
			}
			for (int j = 0; j < _season.SeasonLevels.Count; j++) {
				_level = _season.SeasonLevels [j];

				if (!_level.levelUnlockParams.IsPermenantlyLocked && (totalCoins >= _level.levelUnlockParams.noOfUnlockMudra) && (totalStars >= _level.levelUnlockParams.noOfUnlockStars)) {
					_congats=_congats+congrats [UnityEngine.Random.Range (0, congrats.Length)]+" You have unlocked more levels!";
					m_SeasonsPrefsManager.updateLevelLockState (_season.SeasonID, _level.LevelID, false);
				}

			}
		}
		m_SeasonsPrefsManager.saveSeasonPrefs ();
		return _congats;
	}
}
