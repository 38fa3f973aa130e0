using UnityEngine;

/// <summary>
/// This Class is designed to manage App Peferences handler.
/// </summary>
 
public class PrefsManager
{

	/// <summary>
	/// Single shared instance, created lazily by getInstance; the constructor is private so nothing
	/// else can build one.
	/// </summary>
	private static PrefsManager prefmanagerinstance=null;

    private PrefsManager()
    {
    }

    /// <summary>
    /// Gets the preference manager instance.
    /// </summary>
    /// <returns>The preference manager instance.</returns>
    public static PrefsManager getInstance()
    {
        // The check and create are not locked, so the first call is expected from a single thread.
        if(prefmanagerinstance==null)
        {
            prefmanagerinstance=new PrefsManager();
        }
        return prefmanagerinstance;
    }

	/** The game cache keys that are used for storing values to game cache */
	string APPLICATIONVERSION="RaceCityApplicationVersion";
	string GAME_FX_VOLUME="RCGameFxVolume";
	string GAME_MUSIC_VOLUME="RCGameMusicVolume";
	string GAME_MUSICTRACK_INDEX="RCGameMusicTrackIndex";
	string GAME_CAMERA_TYPE_INDEX="RCGameCameraTypeIndex";
	string GAME_ACCELEROMETER_SENSITIVITY="RCGameAccelerometerSensitivity";
	string GAME_VEHICLEACCELERATION_MODE="RCGamevehicleAccelerationMode";
	string GAME_SELECTED_CHARACTER="RCGameSelectedCharacter";
	string GAME_SELECTED_VEHICLE="RCGameSelectedVehicle";
	string GAME_COINS_COLLECTED="RCGameCoinsCollected";
	string GAME_LEVELSTARS_COLLECTED="RCGameLevelStarsCollected";
    string GAME_SKILL = "RCGameGameSkill";
    string GAME_TUTORIAL_PASSED = "RCGameTutorialPassed";

	string GAME_CHARACTERS_HEALTH="RCGameCharactersHealthStored";
	string GAME_TOPMOSTCOMPETITION_UNLOCKED_INDEX="RCGameTopMostUnlockedCompetitionIndex";
	/// <summary>
	/// The stored key is this prefix with the competition name appended, for example
	/// "RCGameStarsInLevelsOf" + "City".
	/// </summary>
	string GAME_STARS_IN_LEVELS="RCGameStarsInLevelsOf";//followed by competition name
	/// <summary>
	/// The competition name is appended in the same way, giving one stored array per competition.
	/// </summary>
	string GAME_LEVELS_IN_COMPETITION="RCGameStateOfLevelIn";//followed by competition name
	string GAME_DIFFICULTYLEVEL="RCGameDifficultyLevel";
    string GAME_RCPoints = "RCGameRCPoints";
    string GAME_TOTALRACEPOINTS = "RCGameTotalRacePoints";
    string GAME_MPPLAYERNAME = "RCGameMPPlayerName";
    string SEASONPREFSVERSION = "solneNiaSeasonPrefsVersion";
    string VEHICLEPREFSVERSION = "solneNiaVehiclePrefsVersion";
    /// <summary>
    /// Gets the application version.
    /// </summary>
    /// <returns>The application version.</returns>

    public string getApplicationVersion( string defaultValue)
	{	
		// Returns defaultValue only when the key has never been written; a stored empty string is
		// returned as is.
		return PlayerPrefs.HasKey(APPLICATIONVERSION)?PlayerPrefs.GetString(APPLICATIONVERSION):defaultValue;
	}

    /// <summary>
    /// Sets the application version.
    /// </summary>
    public bool setApplicationVersion(string appVersion)
    {
        PlayerPrefs.SetString(APPLICATIONVERSION, appVersion);
        return true;
    }

    /// <summary>
    /// Gets the game FX volume.
    /// </summary>
    /// <returns>The game FX volume.</returns>
    public float getGameFxVolume(float defaultValue)
	{
		// The volume is kept under an int key, so it must be read with GetInt to match
		// setGameFxVolume.
		return PlayerPrefs.HasKey(GAME_FX_VOLUME)?PlayerPrefs.GetInt(GAME_FX_VOLUME):defaultValue;
		
	}
    /// <summary>
    /// Sets the game FX volume.
    /// </summary>
    /// <param name="fxVolume">Fx volume.</param>	
    public bool setGameFxVolume(float fxVolume)
	{
		// The cast drops any fractional part before storing, so the value read back is a whole
		// number.
		PlayerPrefs.SetInt(GAME_FX_VOLUME, (int)fxVolume);	
		return true;
	}
    /// <summary>
    /// Gets the game music volume.
    /// </summary>
    /// <returns>The game music volume.</returns>
    /// <param name="defaultValue">Default value.</param>
    public float getGameMusicVolume(float defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_MUSIC_VOLUME)?PlayerPrefs.GetInt(GAME_MUSIC_VOLUME):defaultValue ;		
	}

    /// <summary>
    /// Sets the game music volume.
    /// </summary>
    /// <param name="musicVolume">Music volume.</param>
    public bool setGameMusicVolume(float musicVolume)
	{
		// Stored as an int, like the FX volume, so getGameMusicVolume reads it with GetInt.
		PlayerPrefs.SetInt(GAME_MUSIC_VOLUME, (int)musicVolume);	
		return true;
	}

    /// <summary>
    /// Gets the index of the game music track.
    /// </summary>
    /// <returns>The game music track index.</returns>
    /// <param name="defaultValue">Default value.</param>	
    public int getGameMusicTrackIndex( int defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_MUSICTRACK_INDEX)?PlayerPrefs.GetInt(GAME_MUSICTRACK_INDEX):defaultValue;
		
	}

    /// <summary>
    /// Sets the index of the game music track.
    /// </summary>
    /// <param name="musicTrackIndex">Music track index.</param>
    public bool setGameMusicTrackIndex(int musicTrackIndex)
	{
		PlayerPrefs.SetInt(GAME_MUSICTRACK_INDEX, musicTrackIndex);	
		return true;
	}
    /// <summary>
    /// Gets the index of the game camera type.
    /// </summary>
    /// <returns>The game camera type index.</returns>
    /// <param name="defaultValue">Default value.</param>	
    public int getGameCameraTypeIndex( int defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_CAMERA_TYPE_INDEX)?PlayerPrefs.GetInt(GAME_CAMERA_TYPE_INDEX):defaultValue;
		
	}
    /// <summary>
    /// Sets the index of the game camera type.
    /// </summary>
    /// <param name="cameraTypeIndex">Camera type index.</param>
    public bool setGameCameraTypeIndex(int cameraTypeIndex)
	{
		PlayerPrefs.SetInt(GAME_CAMERA_TYPE_INDEX, cameraTypeIndex);	
		return true;
	}

    /// <summary>
    /// Gets the index of the game sensitivity .
    /// </summary>
    /// <returns>The game sensitivity index.</returns>
    /// <param name="defaultValue">Default value.</param>	
    public int getGameSensitivityIndex( int defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_ACCELEROMETER_SENSITIVITY)?PlayerPrefs.GetInt(GAME_ACCELEROMETER_SENSITIVITY):defaultValue;
		
	}
    /// <summary>
    /// Sets the index of the game sensitivity.
    /// </summary>
    /// <param name="sensitivityIndex">Sensitivity index.</param>
    public bool setGameSensitivityIndex(int sensitivityIndex)
	{
		PlayerPrefs.SetInt(GAME_ACCELEROMETER_SENSITIVITY, sensitivityIndex);	
		return true;
	}

    /// <summary>
    /// Gets the index of the vehicle acceleration mode.
    /// </summary>
    /// <returns>The vehicle acceleration mode index.</returns>
    /// <param name="defaultValue">Default value.</param>	
    public int getVehicleAccelerationModeIndex( int defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_VEHICLEACCELERATION_MODE)?PlayerPrefs.GetInt(GAME_VEHICLEACCELERATION_MODE):defaultValue;
		
	}
    /// <summary>
    /// Sets the index of the game acceleration mode.
    /// </summary>
    /// <param name="vehicleAccelerationmodeIndex">Vehicle acceleration mode index.</param>
    public bool setVehicleAccelerationModeIndex(int vehicleAccelerationmodeIndex)
	{
		PlayerPrefs.SetInt(GAME_VEHICLEACCELERATION_MODE,vehicleAccelerationmodeIndex);	
		return true;
	}


    /// <summary>
    /// Gets the selected avatar.
    /// </summary>
    /// <returns>The selected avatar.</returns>
    /// <param name="defaultValue">Default value.</param>
    public int getSelectedAvatar( int defaultValue = 0)
	{
		return PlayerPrefs.HasKey(GAME_SELECTED_CHARACTER)?PlayerPrefs.GetInt(GAME_SELECTED_CHARACTER):defaultValue;
		
	}

    /// <summary>
    /// Sets the selected avatar.
    /// </summary>
    /// <param name="selectedAvatar">Selected avatar.</param>
    public bool setSelectedAvatar(int selectedAvatar)
	{
		PlayerPrefs.SetInt(GAME_SELECTED_CHARACTER, selectedAvatar);	
		return true;
	}



    /// <summary>
    /// Gets the selected vehicle.
    /// </summary>
    /// <returns>The class of Selected vehicle.</returns>
    /// <param name="defaultValue">Default value.</param>
    public int getSelectedVehicle( int defaultValue = 0)
	{
		return PlayerPrefs.HasKey(GAME_SELECTED_VEHICLE)?PlayerPrefs.GetInt(GAME_SELECTED_VEHICLE):defaultValue;
		
	}

    /// <summary>
    /// Sets the selected vehicle class.
    /// </summary>
    /// <param name="selectedvehicle">Selected vehicle.</param>
    public bool setSelectedVehicle(int selectedvehicle)
	{
		PlayerPrefs.SetInt(GAME_SELECTED_VEHICLE, selectedvehicle);	
		return true;
	}

    /// <summary>
    ///  Stores the selected car index for a vehicle type.
    /// </summary>
    /// <param name="type"></param>
    /// <param name="index"></param>
    public void SetSelectedCar(VechicleType type, int index)
    {
        // The key is "CurrentCar_" followed by the enum name, so each vehicle type keeps its own
        // selection.
        string a = "CurrentCar_";
        string b = type.ToString();
        string carName = a+b;
        PlayerPrefs.SetInt(carName, index);
    }
    public int GetSelectedCar(VechicleType type)
    {
        string a = "CurrentCar_";
        string b = type.ToString();
        string carName = a + b;
        if (PlayerPrefs.HasKey(carName))
        {
            int selected =PlayerPrefs.GetInt(carName);
            return selected;
        }
        // Returns car index 0 when this vehicle type has never had a car selected.
        return 0;
    }
    /// <summary>
    /// The colour is stored as three float keys, carName_R, carName_G and carName_B, and alpha is
    /// not stored.
    /// </summary>
    public void SetColor(string carName, Color color)
    {
        string rColName = carName+"_R";
        string gColName = carName + "_G";
        string bColName = carName + "_B";
        PlayerPrefs.SetFloat(rColName, color.r);
        PlayerPrefs.SetFloat(gColName, color.g);
        PlayerPrefs.SetFloat(bColName, color.b);
    }
    public Color GetColor(string carName)
    {
        // Starts from cyan, so any channel that was never saved keeps cyan's value for that
        // channel.
        Color color = Color.cyan;
        string rColName = carName + "_R";
        string gColName = carName + "_G";
        string bColName = carName + "_B";
        if (PlayerPrefs.HasKey(rColName))
        {
            float r = PlayerPrefs.GetFloat(rColName);
            color.r = r;
        }
        if (PlayerPrefs.HasKey(gColName))
        {
            float g = PlayerPrefs.GetFloat(gColName);
            color.g = g;
        }
        if (PlayerPrefs.HasKey(bColName))
        {
            float b = PlayerPrefs.GetFloat(bColName);
            color.b = b;
        }
        return color;
    }
    /// <summary>
    /// Returns true only when all three channel keys exist; a partial save counts as nothing saved.
    /// </summary>
    public bool IsSomeColorSaved(string carName)
    {
        string rColName = carName + "_R";
        string gColName = carName + "_G";
        string bColName = carName + "_B";
        if (!PlayerPrefs.HasKey(rColName))
        {
            return false;
        }
        if (!PlayerPrefs.HasKey(gColName))
        {
            return false;
        }
        if (!PlayerPrefs.HasKey(bColName))
        {
            return false;
        }
        return true;
    }




    /// <summary>
    /// Gets the Game skill
    /// </summary>
    /// <returns></returns>
    public float GetSkill()
    {
        float skillval = 0;
        // The first read writes a skill of 0, so after it the key always exists.
        if (PlayerPrefs.HasKey(GAME_SKILL)) skillval = PlayerPrefs.GetFloat(GAME_SKILL);
        else SetSkill(0);

        return skillval;
    }
    /// <summary>
    /// Sets the Game skill
    /// </summary>
    public void SetSkill(float s)
    {
        PlayerPrefs.SetFloat(GAME_SKILL, s);
    }



    /// <summary>
    /// Gets the total coins collected.
    /// </summary>
    /// <returns>The total coins collected.</returns>
    public int getTotalCoinsCollected( int defaultValue = 0)
	{
		return PlayerPrefs.HasKey(GAME_COINS_COLLECTED)?PlayerPrefs.GetInt(GAME_COINS_COLLECTED):defaultValue;
		
	}

	/// <summary>
	/// Sets the total coins collected.
	/// </summary>
	/// <param name="totalCoins">Total coins.</param>
    public bool setTotalCoinsCollected(int totalCoins)
	{

		PlayerPrefs.SetInt(GAME_COINS_COLLECTED, totalCoins);	
		return true;
	}
    /// <summary>
    /// Gets the total stars collected .
    /// </summary>

    public int getTotalStarsCollected(int defaultValue)
    {
        return PlayerPrefs.HasKey(GAME_LEVELSTARS_COLLECTED) ? PlayerPrefs.GetInt(GAME_LEVELSTARS_COLLECTED) : defaultValue;

    }

    /// <summary>
    /// Sets the total stars collected.
    /// </summary>
    /// <param name="totalCoins">Total stars.</param>
    public bool setTotalStarsCollected(int totalCoins)
    {

        PlayerPrefs.SetInt(GAME_LEVELSTARS_COLLECTED, totalCoins);
        return true;
    }



    /// <summary>
    /// Gets the index of the top most competition unlocked.
    /// </summary>
    /// <returns>The top most competition unlocked index.</returns>
    public int getTopMostCompetitionUnlocked(int defaultValue)
	{
		return PlayerPrefs.HasKey(GAME_TOPMOSTCOMPETITION_UNLOCKED_INDEX)?PlayerPrefs.GetInt(GAME_TOPMOSTCOMPETITION_UNLOCKED_INDEX):defaultValue;		
	}
	/// <summary>
	/// Sets the index of the top most competition unlocked.
	/// </summary>
	/// <param name="topMostUnlockedCompetitionIndex">Top most unlocked competition index.</param>
    public bool setTopMostCompetitionUnlocked(int topMostUnlockedCompetitionIndex)
	{
		PlayerPrefs.SetInt(GAME_TOPMOSTCOMPETITION_UNLOCKED_INDEX, topMostUnlockedCompetitionIndex);	
		return true;
	}

	/// <summary>
	/// Gets the level states for Competition based on competition name.
	/// </summary>
    public int[] getLevelStatesForCompetition( string competitionName, int defaultLevelState, int totalLevelsInCompetition)
    {

        // The key is the prefix followed by the competition name; see getIntArray for how a first
        // read fills and writes the defaults.
        return getIntArray(GAME_LEVELS_IN_COMPETITION + competitionName, defaultLevelState, totalLevelsInCompetition);
    }
    /// <summary>
    /// sets the level states for Competition based on competition name.
    /// </summary>
    public bool setLevelStatesForCompetition(string competitionName, int defaultLevelState, int totalLevelsInCompetition, int levelNo, int levelState)
    {

        // When nothing is stored yet, the defaults are written first and then overwritten here.
        int[] levelStates = getIntArray(GAME_LEVELS_IN_COMPETITION + competitionName, defaultLevelState, totalLevelsInCompetition);

        // levelNo is a zero-based index and must be below the stored array length, otherwise the
        // array index throws.
        levelStates[levelNo] = levelState;

        setIntArray(GAME_LEVELS_IN_COMPETITION + competitionName, levelStates);
        return true;
    }

	/// <summary>
	/// Gets the No. of stars for Competition based on competition name.
	/// </summary>
	public int[] getStarsForCompetition( string competitionName,int defaultNoOfStars, int totalLevelsInCompetition )
	{

		return getIntArray(GAME_STARS_IN_LEVELS+competitionName, defaultNoOfStars, totalLevelsInCompetition);
	}
	/// <summary>
	/// Stores the stars of a level if they are more than the stored ones.
	/// </summary>
    public int[]  setStarsTolevel(string competitionName, int defaultNoOfStars, int totalLevelsInCompetition, int levelNo, int stars)
    {

        int[] levelstars = getIntArray(GAME_STARS_IN_LEVELS + competitionName, defaultNoOfStars, totalLevelsInCompetition);

        // Stars only ever increase; a lower or equal result leaves the stored array untouched.
        if (levelstars[levelNo] < stars)
        {
            levelstars[levelNo] = stars;
            setIntArray(GAME_STARS_IN_LEVELS + competitionName, levelstars);
        }
 
        // The returned array holds the stored values, including any update made above.
        return  levelstars;
    }

	/// <summary>
	/// Gets the health for this character.
	/// </summary>
	/// <returns>The health for this character.</returns>
    public int getHealthForThisCharacter(int  characterIndex, int defaultHealth, int totalCharacters)
		

	{
		// characterIndex must be below the stored array length, which comes from totalCharacters
		// on the first read.
		int[] charsHealth= getIntArray(GAME_CHARACTERS_HEALTH,defaultHealth,totalCharacters);
		return charsHealth[characterIndex];
	}
	
	/// <summary>
	/// Gets the health for characters.
	/// </summary>
	/// <returns>The health for characters.</returns>
    public int[] getHealthForCharacters( int defaultHealth, int totalCharacters)
    {
        return getIntArray(GAME_CHARACTERS_HEALTH, defaultHealth, totalCharacters);

	}
    /// <summary>
    /// Sets the health for characters.
    /// </summary>
    public bool setHealthToChar(int charIndex, int defaultHealth, int totalChars, int charHealthvalue)
    {

        int[] charsHealth = getIntArray(GAME_CHARACTERS_HEALTH, defaultHealth, totalChars);
        charsHealth[charIndex] = charHealthvalue;
        setIntArray(GAME_CHARACTERS_HEALTH, charsHealth);
        return true;
    }

	public void SetCurrentCompetion(int CurrentComp)
	{
		PlayerPrefs.SetInt("CurrentCompetion",CurrentComp);	
	}

	public int getCurrentCompetion(int CurrentComp)
	{
		// Returns 0 when the key is missing, whatever value is passed in.
		return PlayerPrefs.GetInt("CurrentCompetion");

	}
	public void SetCurrentLevel(int CurrentLevel)
	{
		PlayerPrefs.SetInt("CurrentLevel",CurrentLevel);	
	}
	
	public int getCurrentLevel(int CurrentLevel)
	{
		// Returns 0 when the key is missing, whatever value is passed in.
		return PlayerPrefs.GetInt("CurrentLevel");		
	}


    public void SetTutorialPassed(bool isPassed)
    {
        if (isPassed)
            PlayerPrefs.SetInt(GAME_TUTORIAL_PASSED, 1);
        else
            PlayerPrefs.SetInt(GAME_TUTORIAL_PASSED, 0);
    }

    public bool GetTutorialPassed()
    {
        int isPassed = 0;
        if (PlayerPrefs.HasKey(GAME_TUTORIAL_PASSED)) isPassed = PlayerPrefs.GetInt(GAME_TUTORIAL_PASSED);
        else isPassed = 0;

        // Only a stored 1 counts as passed; any other stored number reads as not passed.
        if (isPassed == 0) return false;
        else if (isPassed == 1) return true;

        return false;
    }

    public string getSeasonPrefsVersion(string defaultValue)
    {
        return PlayerPrefs.HasKey(SEASONPREFSVERSION) ? PlayerPrefs.GetString(SEASONPREFSVERSION) : defaultValue;
    }

    /// <summary>
    /// Sets the season prefs version.
    /// </summary>
    public bool setSeasonPrefsVersion(string appVersion)
    {
        PlayerPrefs.SetString(SEASONPREFSVERSION, appVersion);
        return true;
    }
    public string getVehiclePrefsVersion(string defaultValue)
    {
        return PlayerPrefs.HasKey(VEHICLEPREFSVERSION) ? PlayerPrefs.GetString(VEHICLEPREFSVERSION) : defaultValue;
    }

    /// <summary>
    /// Sets the vehicle prefs version.
    /// </summary>
    public bool setVehiclePrefsVersion(string appVersion)
    {
        PlayerPrefs.SetString(VEHICLEPREFSVERSION, appVersion);
        return true;
    }




    public bool clearPlayerPrefsKey(string key)
    {
        return clearPlayerPrefsValue(key);
    }
    public bool clearAll()
    {
        return clearAllPlayerPrefs();
    }

    /// <summary>
    /// Returns false only when DeleteKey throws; deleting a key that does not exist still returns
    /// true.
    /// </summary>
    bool clearPlayerPrefsValue(string key)
    {

        try
        {
            PlayerPrefs.DeleteKey(key);
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }
    bool clearAllPlayerPrefs()
    {

        try
        {
            PlayerPrefs.DeleteAll();
        }
        catch (System.Exception)
        {

            return false;
        }
        return true;
    }


    /// <summary>
    /// Sets the int array.
    /// </summary>
    bool setIntArray(string key, params int[] intArray)
    {
        // An empty or null array is not written, so any value already stored under the key stays
        // as it was.
        if (intArray == null || intArray.Length == 0)
        {
            return false;
        }
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        // The values are joined with '|' and no separator follows the last one, for example
        // {3,0,2} becomes "3|0|2".
        for (int i = 0; i < intArray.Length - 1; i++)
        {
            sb.Append(intArray[i]).Append("|");
        }
        sb.Append(intArray[intArray.Length - 1]);
        try
        {
            PlayerPrefs.SetString(key, sb.ToString());
        }
        catch (System.Exception)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    ///Gets the int array
    /// </summary>
    int[] getIntArray(string key)
    {
        if (PlayerPrefs.HasKey(key))
        {
            // The stored string is split on '|' and each part is parsed; a part that is not an
            // integer makes Convert.ToInt32 throw.
            string[] splits = PlayerPrefs.GetString(key).Split(new char[] { '|' });
            int[] finalArr = new int[splits.Length];
            for (int i = 0; i < splits.Length; i++)
            {
                finalArr[i] = System.Convert.ToInt32(splits[i]);
            }
            return finalArr;
        }
        else
        {
            // A missing key gives an empty array rather than null.
            return new int[] { };
        }
    }



    /// <summary>
    /// The stored length wins over defaultSize, so raising the level count later does not grow an
    /// array that is already saved.
    /// </summary>
    int[] getIntArray(string key, int defaultValue, int defaultSize)
    {
        if (PlayerPrefs.HasKey(key))
        {
            return getIntArray(key);
        }
        else
        {
            // With defaultSize 3 and defaultValue 0 this writes "0|0|0". A size of 0 produces an
            // empty array, which setIntArray does not store.
            int[] finalArr = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                finalArr[i] = defaultValue;
            }
            setIntArray(key, finalArr);
            return finalArr;
        }
    }



    /// <summary>
    /// Attempt to get the Difficulty Level
    /// </summary>
    public int getDifficultyLevel(int defaultValue = 1)
    {
        return PlayerPrefs.HasKey(GAME_DIFFICULTYLEVEL) ? PlayerPrefs.GetInt(GAME_DIFFICULTYLEVEL) : defaultValue;
    }
    /// <summary>
    /// Attempt to set the Difficultylevel 
    /// </summary>
    /// <param name="level">Difficulty level.</param>
    public bool setDifficultyLevel(int level)
    {
        PlayerPrefs.SetInt(GAME_DIFFICULTYLEVEL, level);
        return true;
    }


    public string getPlayerName(string defaultName)
    {
        return PlayerPrefs.HasKey(GAME_MPPLAYERNAME) ? PlayerPrefs.GetString(GAME_MPPLAYERNAME) : defaultName;
    }

    /// <summary>
    /// Attempt to set the multiplayer player name
    /// </summary>
    public void setPlayerName(string playerName)
    {
        PlayerPrefs.SetString(GAME_MPPLAYERNAME, playerName);
    }

    /// <summary>
    /// Attempts to get the Total RC Points
    /// </summary>
    public float getRCPoints(float defaultValue)
    {
        return PlayerPrefs.HasKey(GAME_RCPoints) ? PlayerPrefs.GetFloat(GAME_RCPoints) : defaultValue;
    }

    /// <summary>
    /// Attempts to set the Total RC Points
    /// </summary>
    public bool setRCPoints(float value)
    {
        PlayerPrefs.SetFloat(GAME_RCPoints, value);
        return true;
    }

    /// <summary>
    /// Attempts to get the Total RC Race Points
    /// </summary>
    public float getRCTotalRacePoints(float defaultValue = 0)
    {
        return PlayerPrefs.HasKey(GAME_TOTALRACEPOINTS) ? PlayerPrefs.GetFloat(GAME_TOTALRACEPOINTS) : defaultValue;
    }

    /// <summary>
    /// Attempts to set the Total RC Race Points
    /// </summary>
    public bool setRCTotalRacePoints(float value)
    {
        PlayerPrefs.SetFloat(GAME_TOTALRACEPOINTS, value);
        return true;
    }

}
