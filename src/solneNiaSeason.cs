/*
 * Holds a season as a ScriptableObject with an ID, a name, unlock parameters, a difficulty and an
 * ordered list of level assets. Lookups scan that list linearly, and those keyed by ID or name
 * keep the last match rather than the first. Every method treats a null list as empty: it returns
 * false, null or -1, or does nothing. replaceLevelInSeasonlevelList relies on
 * getLevelIdIndexInLevelsList to choose between overwriting an entry and appending one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class solneNiaSeason : ScriptableObject
{

    public int SeasonID;
    public string SeasonNAME;
    public solneNiaSeasonUnlockParams seasonUnlockParams;
    public solneNiaSeasonSpecifications seasonSpecifications;
    /// <summary>
    /// Appends without checking for an existing entry, so the same level can appear twice; returns
    /// false only when the list is null.
    /// </summary>
    public bool AddLevelsToSeason(solneNiaLevel level)
    {
        if (SeasonLevels != null)
        {
            SeasonLevels.Add(level);
            return true;
        }

        return false;
    }

    public void replaceLevelInSeasonlevelList(solneNiaLevel season)
    {

        if (SeasonLevels != null)
        {
            // A match by ID or name overwrites that slot, while no match yields Count, and
            // inserting at Count appends. For IDs [1, 4] and a level with ID 9 and a new name, the
            // index is 2 and the level goes to the end.
            int seasonIdIndex = getLevelIdIndexInLevelsList(season);
            if (seasonIdIndex > -1)
            {
                if (seasonIdIndex < SeasonLevels.Count)
                {
                    SeasonLevels[seasonIdIndex] = season;
                }
                else
                {
                    SeasonLevels.Insert(seasonIdIndex, season);
                }
            }
        }
    }

    public solneNiaLevel getLevel(int levelId)
    {
        solneNiaLevel seasonLevel = null;
        if (SeasonLevels != null)
        {
            for (int i = 0; i < SeasonLevels.Count; i++)
            {
                if (SeasonLevels[i].LevelID == levelId)
                {
                    seasonLevel = SeasonLevels[i];
                }
            }
        }
        return seasonLevel;
    }

    public int getLevelIdIndexInLevelsList(solneNiaLevel level)
    {
        int seasonIndex = -1;
        if (SeasonLevels != null)
        {
            // Starting at Count rather than -1 makes a miss read as one past the end, which the
            // replace method turns into an append.
            seasonIndex = SeasonLevels.Count;
            for (int i = 0; i < SeasonLevels.Count; i++)
            {
                // A level matches if either its ID or its name agrees, so levels that still carry
                // the default name all match each other.
                if (SeasonLevels[i].LevelID == level.LevelID
                        || SeasonLevels[i].levelNAME.Equals(level.levelNAME))
                {
                    seasonIndex = i;
                }
            }
        }
        return seasonIndex;
    }

    public bool isLevelExistInSeason(solneNiaLevel level)
    {
        if (SeasonLevels != null)
        {
            // Compares by object, unlike the ID-or-name checks below.
            return SeasonLevels.Contains(level);
        }
        else
        {
            return false;
        }
    }

    public bool isLevelWithIdOrNameExistInSeason(solneNiaLevel level)
    {
        if (SeasonLevels != null)
        {
            for (int i = 0; i < SeasonLevels.Count; i++)
            {
                if (SeasonLevels[i].LevelID == level.LevelID
                        || SeasonLevels[i].levelNAME.Equals(level.levelNAME))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool isLevelWithIdExistInList(int levelId)
    {
        if (SeasonLevels != null)
        {
            for (int i = 0; i < SeasonLevels.Count; i++)
            {
                if (SeasonLevels[i].LevelID == levelId)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool islevelWithNameExistInList(string levelName)
    {
        if (SeasonLevels != null)
        {
            for (int i = 0; i < SeasonLevels.Count; i++)
            {
                if (SeasonLevels[i].levelNAME.Equals(levelName))
                {
                    return true;
                }
            }
        }
        return false;
    }

    public List<solneNiaLevel> SeasonLevels;
}




[Serializable]
public class solneNiaSeasonUnlockParams
{
    public int noOfUnlockMudra;
    public int noOfUnlockStars;
    public int unlockCarClassIndex;
    public bool IsPermanentlyLocked=false;
    [Header("To not show in selection:")]
    public bool isTotallyLocked=false;
}

[Serializable]
public class solneNiaSeasonSpecifications
{
    public int difficultyLevel;

}
