using System.Collections.Generic;
using UnityEngine;

using System;
using System.Linq;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using System.Runtime.Serialization;

// Class to track Data for Season (Season state,level state,car state)
public class SeasonPrefsDataManager
{
    #region Property Delcaration
    #region #Principle
    /// <summary>
    /// The path is read in a static initializer, which Unity allows only from the main thread, so
    /// the first use of this class must be on the main thread.
    /// </summary>
    private static string solneNiaSEASONSPREFSPATH = Application.persistentDataPath + "/seasonprefsdata.sd";
    private static SeasonPrefsDataManager m_Instance = null;
    #endregion
    #region #Local Member
    private List<solneNiaPrefsSeason> m_solneNiaSeasonList = new List<solneNiaPrefsSeason>();  // Store all the torque season data
    #endregion
    #endregion

    // Only the season data types may be read back from the prefs file
    private sealed class SeasonPrefsBinder : SerializationBinder
    {
        private static readonly Type[] AllowedTypes =
        {
            typeof(List<solneNiaPrefsSeason>),
            typeof(solneNiaPrefsSeason),
            typeof(solneNiaPrefsSeason[]),
            typeof(List<solneNiaPrefsLevel>),
            typeof(solneNiaPrefsLevel),
            typeof(solneNiaPrefsLevel[])
        };

        public override Type BindToType(string assemblyName, string typeName)
        {
            foreach (Type allowedType in AllowedTypes)
            {
                // Only the type name is compared and the assembly name is ignored, so each listed
                // type must keep its full name for older save files to still load.
                if (allowedType.FullName == typeName)
                {
                    return allowedType;
                }
            }
            throw new SerializationException("Unexpected type in season prefs: " + typeName);
        }
    }

    #region Public_Function
    private SeasonPrefsDataManager()
    {
        // A file that is corrupt or holds a type not in the list is logged and skipped, and the
        // season list then starts empty.
        LoadSeason();       // Load the information store in file
    }

    public static SeasonPrefsDataManager getInstnace()
    {
        if (m_Instance == null)
        {
            m_Instance = new SeasonPrefsDataManager();
        }
        return m_Instance;
    }

    public bool setsolneNiaSeasonPrefsData(List<solneNiaPrefsSeason> solneNiaSeasonList)
    {
        // The caller's list is stored by reference, so later changes the caller makes to it also
        // change what gets saved.
        m_solneNiaSeasonList = solneNiaSeasonList;
        SaveSeason();
        return true;
    } // Overwrite the local tTorquie season List

    private void SaveSeason()
    {
        BinaryFormatter bf = new BinaryFormatter();
        // File.Create truncates the old file at once; if Serialize throws, the stream is left open
        // and the save file is left partly written.
        FileStream file = File.Create(solneNiaSEASONSPREFSPATH);
        bf.Serialize(file, m_solneNiaSeasonList);
        file.Close();
    } // Save the torque season list data in the file

    private void LoadSeason()
    {
        if (isSeasonPrefsExist())
        {
            BinaryFormatter bf = new BinaryFormatter();
            bf.Binder = new SeasonPrefsBinder();
            try
            {
                using (FileStream file = File.Open(solneNiaSEASONSPREFSPATH, FileMode.Open))
                {
                    m_solneNiaSeasonList = (List<solneNiaPrefsSeason>)bf.Deserialize(file);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("SeasonPrefsDataManager : LoadSeason : " + e.Message);
            }
        }
    } // Load season data stored in file

    public bool isSeasonPrefsExist()
    {
        if (File.Exists(solneNiaSEASONSPREFSPATH))
        {
            return true;
        }
        return false;
    } // check whether the season prefs file exists or not
    //-------------------------------------------
    public void saveSeasonPrefs()
    {

        SaveSeason();
    }
    //------------ Get and Set the Season data in File or local Variable
    public List<solneNiaPrefsSeason> getSeasonList()
    {
        return m_solneNiaSeasonList;
    } // return solneNia season Data

    public bool setPrefsSeasonList(List<solneNiaPrefsSeason> seasonPrefsList, bool autoSave)
    {
        if (seasonPrefsList != null)
        {
            // A null list is refused, so m_solneNiaSeasonList can only become null through
            // setsolneNiaSeasonPrefsData.
            m_solneNiaSeasonList = seasonPrefsList;
            if (autoSave)
            {
                SaveSeason();   // save the entered season data to the file
            }
            return true;
        }
        return false;
    }//update season data 

    public solneNiaPrefsSeason gesolneNiaPrefsSeason(int seasonId)
    {
        if (m_solneNiaSeasonList != null && m_solneNiaSeasonList.Count > 0)
        {

            // ******* List Traversal
            for (int i = 0; i < m_solneNiaSeasonList.Count; i++)
            {
                // The first match wins, so a duplicate SeasonID is never reachable.
                if (m_solneNiaSeasonList[i].SeasonID == seasonId)
                {
                    return m_solneNiaSeasonList[i];
                }

            }
        }

        return null;
    } // Return Specfic Season Data

    // ############ Check whether Season exist or not
    public bool isSeasonExist(solneNiaPrefsSeason season)
    {
        // solneNiaPrefsSeason does not override Equals, so this tests for the same object, not for
        // equal data.
        return m_solneNiaSeasonList.Contains(season);
    }

    //--------------------------------------------------//
    //************ Unlock Season
    public bool setSeasonLockState(int seasonId, bool isSeasonLocked)
    {
        // No save is made; the change stays in memory until something else saves. Without a force
        // flag, a season can only move from locked to the value given, so an unlocked season never
        // locks again.
        return updateSeason(seasonId, isSeasonLocked, true, 0, false, 0, false, false, false);
    }
    //-------------------------------------------

    public bool isSeasonUnlocked(int seasonId)
    {
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null)
        {
            return !season.SeasonIsLocked;
        }
        return false;
    }
    //------------Get And Set the Star in Specfic Season
    public bool setSeasonStars(int seasonId, int maxSeasonStars)
    {
        return updateSeason(seasonId, false, false, maxSeasonStars, true, 0, false, false, false);
    } // set noofstar form specfic season

    public int getSeasonStars(int seasonId)
    {
        if (m_solneNiaSeasonList != null && m_solneNiaSeasonList.Count > 0)
        {
            solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId); // fetch season data
            if (season != null)
            {
                return season.SeasonNoOfStars;
            }
        }
        return 0;
    } // returns no of stars form specfic season

    //------------Get And Set the Mudra/Coin in Specfic Season

    public bool setSeasonMudra(int seasonId, int maxSeasonMudra)
    {
        return updateSeason(seasonId, false, false, 0, false, maxSeasonMudra, true, false, false);
    }//update mudra of specfic season

    public int getSeasonMudra(int seasonId)
    {
        if (m_solneNiaSeasonList != null && m_solneNiaSeasonList.Count > 0)
        {
            solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
            if (season != null)
            {
                return season.SeasonNoOfMudra;          // get the mudra of sponsiable season
            }
        }
        return 0;
    } // return Mudra of specfic season

    //--------------------------------------------------//

    public bool updateSeasonStarsAndMudra(int seasonId, int maxSeasonStars, int maxSeasonMudra)
    {
        return updateSeason(seasonId, false, false, maxSeasonStars, true, maxSeasonMudra, true, false, true);
    }

    public bool updateSeason(int seasonId, bool isSeasonLocked, int maxSeasonStars, int maxSeasonMudra)
    { //update the Entire season data in season list
        return updateSeason(seasonId, isSeasonLocked, true, maxSeasonStars, true, maxSeasonMudra, true, false, true);
    }
    /// <summary>
    /// Stars and mudra only ever go up, so lower values are ignored. The parameters named
    /// updateVehicleUpgrade and updateVehicleDamageRatio gate the stars and the mudra. True is
    /// returned whenever the season is found, even if nothing changed.
    /// </summary>
    private bool updateSeason(int seasonId, bool isSeasonLocked, bool updateLockState, int maxSeasonStars, bool updateVehicleUpgrade, int maxSeasonMudra, bool updateVehicleDamageRatio, bool isForceUpdate, bool saveAutomatically)
    {
        if (m_solneNiaSeasonList != null && m_solneNiaSeasonList.Count > 0)
        {
            solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
            if (season != null)
            {
                if (updateLockState)
                {
                    if (isForceUpdate || season.SeasonIsLocked)
                    {
                        season.SeasonIsLocked = isSeasonLocked;
                    }
                }
                if (updateVehicleUpgrade)
                {
                    if (maxSeasonStars > season.SeasonNoOfStars)
                    {
                        season.SeasonNoOfStars = maxSeasonStars;
                    }
                }
                if (updateVehicleDamageRatio)
                {
                    if (maxSeasonMudra > season.SeasonNoOfMudra)
                    {
                        season.SeasonNoOfMudra = maxSeasonMudra;
                    }

                }
                if (saveAutomatically)
                {
                    SaveSeason();  // save the entered season data to the file
                }
                return true;
            }
        }
        return false;
    }
    //-------------- Count the no of stats earned in specfic season
    public int NoOfStarsInseason(int seasonId)
    {
        int noOfStars = 0;
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null)
        {
            // Throws if the season's SeasonLevels is null; these sums are taken over the levels
            // and are separate from the stored SeasonNoOfStars.
            for (int i = 0; i < season.SeasonLevels.Count; i++)
            {
                noOfStars = noOfStars + season.SeasonLevels[i].LevelNoOfStars;
            }
        }
        return noOfStars;
    }
    public int GetSeasonScore(int seasonId)
    {
        int score = 0;
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null)
        {
            for (int i = 0; i < season.SeasonLevels.Count; i++)
            {
                score = score + season.SeasonLevels[i].LevelScore;
            }
        }
        return score;
    }
    public int getTotalStars()
    {
        int noOfStars = 0;
        if (m_solneNiaSeasonList != null)
        {
            for (int i = 0; i < m_solneNiaSeasonList.Count; i++)
            {
                // Throws if any season has a null SeasonLevels.
                for (int j = 0; j < m_solneNiaSeasonList[i].SeasonLevels.Count; j++)
                {
                    noOfStars = noOfStars + m_solneNiaSeasonList[i].SeasonLevels[j].LevelNoOfStars;
                }
            }
        }
        return noOfStars;
    }

    public int getTotalLevelScore()
    {
        int noOfScore = 0;
        if (m_solneNiaSeasonList != null)
        {
            for (int i = 0; i < m_solneNiaSeasonList.Count; i++)
            {
                for (int j = 0; j < m_solneNiaSeasonList[i].SeasonLevels.Count; j++)
                {
                    noOfScore = noOfScore + m_solneNiaSeasonList[i].SeasonLevels[j].LevelScore;
                }
            }
        }
        return noOfScore;
    }
    //------------
    public solneNiaPrefsLevel gesolneNiaPrefsLevel(int seasonId, int levelId)
    {
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null && season.SeasonLevels != null)
        {
            // ***** List Traversal
            for (int i = 0; i < season.SeasonLevels.Count; i++)
            {
                if (season.SeasonLevels[i].LevelId == levelId)
                {
                    return season.SeasonLevels[i];
                }

            }
        }
        return null;
    } // return Specfic level Data form Stored data in file

    public List<solneNiaPrefsLevel> gesolneNiaPrefsLevelList(int seasonId)     // fetch all level for Specfic season
    {
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);     //fetch season data
        if (season != null)
        {
            return season.SeasonLevels;
        }
        return null;
    }


    public bool addTorqueLevel(int seasonId, solneNiaPrefsLevel level)
    { // add the solneNia level in specfic season data in solneNiaList 
        // Existence is checked by reference, so a new object with an existing LevelId is still
        // added, and gesolneNiaPrefsLevel then finds only the first one. Nothing is saved here.
        if (isLevelExist(seasonId, level))
        {
            return false;
        }
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null)
        {
            season.SeasonLevels.Add(level);
            return true;
        }
        return false;
    }
    public bool isLevelExist(int seasonId, solneNiaPrefsLevel level)
    {
        solneNiaPrefsSeason season = gesolneNiaPrefsSeason(seasonId);
        if (season != null)
        {
            return season.SeasonLevels.Contains(level); // ######## Check whether specfic level exist in File data or not
        }
        return false;

    }

    //--------------------------------------------------------
    //---Level Functions
    public bool isLevelUnlocked(int seasonId, int levelId)
    {
        solneNiaPrefsLevel level = gesolneNiaPrefsLevel(seasonId, levelId);
        if (level != null)
        {
            return !level.LevelIsLocked;
        }
        return false;
    }

    public int getLevelStars(int seasonId, int levelId)
    {
        solneNiaPrefsLevel level = gesolneNiaPrefsLevel(seasonId, levelId);
        if (level != null)
        {
            return level.LevelNoOfStars;
        }
        Debug.LogError("SeasonPrefsDataManager : getLevelStars : prefslevel == null ");
        return 0;
    }

    public int getLevelScore(int seasonId, int levelId)
    {
        solneNiaPrefsLevel level = gesolneNiaPrefsLevel(seasonId, levelId);
        if (level != null)
        {
            return level.LevelScore;
        }
        return 0;
    }

    public bool updateLevelLockState(int seasonId, int levelId, bool isSeasonLocked)
    {
        // The single-field updates never save; only updateLevelStarsAndScore and the full
        // updateLevel write to the file.
        return updateLevel(seasonId, levelId, isSeasonLocked, true, 0, false, 0, false, false, false);
    }

    public bool updateLevelStars(int seasonId, int levelId, int maxSeasonStars)
    { //Upadte level star in the file
        return updateLevel(seasonId, levelId, false, false, maxSeasonStars, true, 0, false, false, false);
    }

    public bool updateLevelScore(int seasonId, int levelId, int maxSeasonMudra)
    {
        return updateLevel(seasonId, levelId, false, false, 0, false, maxSeasonMudra, true, false, false);
    }

    public bool updateLevelStarsAndScore(int seasonId, int levelId, int maxSeasonStars, int maxSeasonMudra)
    {
        return updateLevel(seasonId, levelId, false, false, maxSeasonStars, true, maxSeasonMudra, true, false, true);
    }

    public bool updateLevel(int seasonId, int levelId, bool isSeasonLocked, int maxSeasonStars, int maxSeasonMudra)
    { // Update the Full detail in file
        return updateLevel(seasonId, levelId, isSeasonLocked, true, maxSeasonStars, true, maxSeasonMudra, true, false, true);
    }

    /// <summary>
    /// Unlike updateSeason, this returns true only when a field actually changed. It saves even
    /// when nothing changed, as long as saveAutomatically is set.
    /// </summary>
    public bool updateLevel(int seasonId, int id, bool isLocked, bool updateLockState, int noofStars, bool updateNoOfStars, int score, bool updateScore, bool isForceUpdate, bool saveAutomatically)
    {
        // flag variable to know anything updated to file or not
        bool flag = false;

        solneNiaPrefsLevel level = gesolneNiaPrefsLevel(seasonId, id);
        if (level != null)
        {
            if (updateLockState)
            {
                if (isForceUpdate || level.LevelIsLocked)
                {
                    level.LevelIsLocked = isLocked;
                    flag = true;
                }
            }
            if (updateNoOfStars)
            {
                if (noofStars > level.LevelNoOfStars)
                {
                    level.LevelNoOfStars = noofStars;
                    flag = true;
                }
            }
            if (updateScore)
            {
                if (score > level.LevelScore)
                {
                    level.LevelScore = score;
                    flag = true;
                }
            }
            //special case
            //Save the data automatically after new updates
            if (saveAutomatically)
            {
                SaveSeason();
            }
        }
        return flag;
    }

    #endregion
}

//Store the data separatly then serialize and save

[System.Serializable]
//Main container for storing season data highest hirarchy time 1
public class solneNiaPrefsSeason
{
    public int SeasonID;
    public int SeasonNoOfStars;
    public int SeasonNoOfMudra;
    public List<solneNiaPrefsLevel> SeasonLevels;
    public bool SeasonIsLocked = true;  // All the Seaons Are Locked by Default

    /// <summary>
    /// The constructor, not just the field initializer, sets the lock state, and season 0 is always
    /// unlocked whatever isLocked says.
    /// </summary>
    public solneNiaPrefsSeason(int Id, bool isLocked, int stars, int mudra, List<solneNiaPrefsLevel> levels)
    {
        SeasonID = Id;
        SeasonIsLocked = isLocked;
        SeasonNoOfStars = stars;
        SeasonNoOfMudra = mudra;
        SeasonLevels = levels;
        if (SeasonID == 0)
        {
            SeasonIsLocked = false; // Special case 1st season is gonna be unlocked by default
        }
    }
}

//after season Level hirarchy comes level hirarchy
[System.Serializable]
public class solneNiaPrefsLevel
{
    public int LevelId;
    public int LevelNoOfStars;
    public int LevelScore;
    public bool LevelIsLocked = true;

    public solneNiaPrefsLevel(int Id, bool isLocked, int noOfStars, int score)
    {
        LevelId = Id;
        LevelIsLocked = isLocked;
        LevelNoOfStars = noOfStars;
        LevelScore = score;
    }
}


//Below the level hirarchy there is solneNia vehicle hirarchy and this hirarchy is independent of level hirarchy(Can use the solneNia vehicle data in multiple season) 
//Vehicle 
[System.Serializable]
public class solneNiaPrefsVehicle
{
    public int m_RaceCityVehicleID;                                 //Vehicle Unique ID
    public string m_RaceCityVehicleName;                            //Vehicle Name
    public bool m_IsRaceCityVehicleLocked = true;                   //Setting on how car will be locked or unlocked
    public int m_RaceCityVehicleUpgradedRate;                       //Upgrading Speeds
    public int m_RaceCityVehicleUnlockCredits;                      //Credits to unlock the car 
    public int m_RaceCityVehicleNoOfUpgrades;                       //How mch of upgrades it ll have
    public int[] m_RaceCityVehicleUpgradeCredits;                   //Credit needed to setup new upgrades
    public float m_RaceCityVehicleDamageRatio;
    public float[] m_BodyColor;                                     //Car color setup

    /// <summary>
    /// A UnityEngine.Color is kept as an RGBA float array; the default argument is all zeros,
    /// giving transparent black.
    /// </summary>
    public solneNiaPrefsVehicle(int vehicleID, string vehicleName, bool isVehicleLocked, int vehicleUpgradeRating, int vehicleUnlockCredits, int vehicleNoOfUpgrades, int[] vehicleUpgradeCredits, float vehicleDamageRatio, Color BodyColor = new Color())
    {
        m_RaceCityVehicleID = vehicleID;
        m_RaceCityVehicleName = vehicleName;
        m_IsRaceCityVehicleLocked = isVehicleLocked;
        m_RaceCityVehicleUpgradedRate = vehicleUpgradeRating;
        m_RaceCityVehicleUnlockCredits = vehicleUnlockCredits;
        m_RaceCityVehicleNoOfUpgrades = vehicleNoOfUpgrades;
        m_RaceCityVehicleUpgradeCredits = vehicleUpgradeCredits;
        m_RaceCityVehicleDamageRatio = vehicleDamageRatio;
        m_BodyColor = new float[] { BodyColor.r, BodyColor.g, BodyColor.b, BodyColor.a };
    }
}
