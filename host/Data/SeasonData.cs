/*
 * Builds the season list as fresh ScriptableObject instances: Build lists the seasons, Season
 * wraps an id, name, unlock cost and its levels, and Level fills in one race. Each level's scene
 * index and name match the build indices GameSetup registers: 2 for RaceTrack_City and 3 for
 * RaceTrack_Desert. Level reads VehicleData.Traffic, so building this list also builds the shared
 * traffic car prefab the first time.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The "solneNiaSeasonList" asset of the Resources folder, in its plainest working form: two
/// competitions; in each the first level is free and the others cost coins and stars. Night Circuit
/// is raced in the Trucks category, the others in Cars.
/// </summary>
public static class SeasonData
{
    public static solneNiaSeasonList Build()
    {
        solneNiaSeasonList list = ScriptableObject.CreateInstance<solneNiaSeasonList>();
        // Season ids run 0 and 1, and level ids restart at 1 inside each season.
        list.solneNiaSeasons = new List<solneNiaSeason>
        {
            Season(0, "City Cup", 0, 0,
                Level(1, "Downtown Sprint", "RaceTrack_City", 2, 2, 3, Level_Direction.FORWARD, Level_TrafficDensity.LOW, 0, 0),
                Level(2, "Harbour Loop", "RaceTrack_City", 2, 3, 3, Level_Direction.REVERSED, Level_TrafficDensity.MEDIUM, 500, 0),
                Level(3, "Night Circuit", "RaceTrack_City", 2, 3, 4, Level_Direction.FORWARD, Level_TrafficDensity.HIGH, 1500, 3, VechicleType.Trucks)),
            Season(1, "Desert Cup", 3000, 6,
                Level(1, "Dune Run", "RaceTrack_Desert", 3, 2, 3, Level_Direction.FORWARD, Level_TrafficDensity.NILL, 0, 0),
                Level(2, "Canyon Rush", "RaceTrack_Desert", 3, 5, 0, Level_Direction.REVERSED, Level_TrafficDensity.NILL, 2500, 6))
        };
        return list;
    }

    static solneNiaSeason Season(int id, string name, int unlockCoins, int unlockStars, params solneNiaLevel[] levels)
    {
        solneNiaSeason season = ScriptableObject.CreateInstance<solneNiaSeason>();
        season.name = name;
        season.SeasonID = id;
        season.SeasonNAME = name;
        season.seasonUnlockParams = new solneNiaSeasonUnlockParams { noOfUnlockMudra = unlockCoins, noOfUnlockStars = unlockStars };
        // Difficulty is derived from the id: City Cup (id 0) gets 1 and Desert Cup (id 1) gets 2.
        season.seasonSpecifications = new solneNiaSeasonSpecifications { difficultyLevel = id + 1 };
        season.SeasonLevels = new List<solneNiaLevel>(levels);
        return season;
    }

    static solneNiaLevel Level(int id, string name, string sceneName, int sceneIndex, int laps, int ais,
        Level_Direction direction, Level_TrafficDensity traffic, int unlockCoins, int unlockStars, VechicleType category = VechicleType.Cars)
    {
        solneNiaLevel level = ScriptableObject.CreateInstance<solneNiaLevel>();
        level.name = name;
        level.LevelID = id;
        level.levelNAME = name;
        // The brief is built from the numbers: Harbour Loop's 3 laps and 3 AIs give "3 laps
        // against 3 rivals.", and Canyon Rush with 0 AIs gives "5 laps against 0 rivals.".
        level.LevelBriefText = laps + " laps against " + ais + " rivals.";
        level.levelUnlockParams = new solneNiaLevelUnlockParams { IsPermenantlyLocked = false, noOfUnlockMudra = unlockCoins, noOfUnlockStars = unlockStars };
        // The scene index and name are written both on the level spec and on its nested scene
        // spec, so change both copies together. Every level uses AI expertise 1 and reverse
        // traffic, with VehicleData's single traffic car as its only non-racer vehicle; the
        // category defaults to Cars.
        level.levelSpecDefinition = new solneNiaLevelSpecifications
        {
            sceneIndex = sceneIndex,
            sceneName = sceneName,
            levelSceneDefinition = new solneNiaLevelSceneSpecifications { sceneIndex = sceneIndex, sceneName = sceneName },
            vehicleSpec = new solneNiaLevelVehicleSpecifications { VehicleCategory = category },
            levelDifficultyDefiniton = new solneNiaLevelChallengeSpecifications
            {
                m_LevelDirection = direction,
                noOfLaps = laps,
                noOfAis = ais,
                AIExpertise = 1,
                densityOfTraffic = traffic,
                NonRacerVehicles = new[] { VehicleData.Traffic },
                addReverseTraffic = true
            }
        };
        return level;
    }
}
