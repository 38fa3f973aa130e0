/*
 * Defines a level as a ScriptableObject asset that bundles its display data (name, icon, brief
 * text and weather) with nested serializable groups for scene, vehicle category, challenge
 * settings and unlock cost. Level buttons read the name, icon, unlock parameters and the scene
 * index and name from these groups, and seasons hold lists of these assets.
 */
using UnityEngine;
using System;

/// <summary>
/// solneNia level.
/// </summary>
[Serializable]
public class solneNiaLevel:ScriptableObject {

    /// <summary>
    /// Seasons look levels up by this value, and when two levels share an ID the lookup returns the
    /// later one in the list.
    /// </summary>
    public int LevelID;
	public string levelNAME = "Coming Soon";
	[Space]
	public Sprite LevelICON;
	public string LevelBriefText = "need fill LevelBriefText";

	[Header("Weather effects:")]
	public WeatherParticles EffectParticles;
	public bool m_DustStormEnabled;

	public solneNiaLevelSpecifications levelSpecDefinition;
	public solneNiaLevelUnlockParams levelUnlockParams;


}
//level specs
[Serializable]
public class solneNiaLevelSpecifications {
	
	public int sceneIndex;
	public string sceneName;
	
	public solneNiaLevelSceneSpecifications levelSceneDefinition;
	public solneNiaLevelVehicleSpecifications vehicleSpec;
	public solneNiaLevelChallengeSpecifications levelDifficultyDefiniton;
}
[Serializable]
public class solneNiaLevelUnlockParams{

    /// <summary>
    /// Defaults to true; while it is set, the level button hides its unlock-by-stars and
    /// unlock-by-credits panels instead of showing the costs.
    /// </summary>
    public bool IsPermenantlyLocked=true;
	/// <summary>
	/// The cost in credits that solneNiaLevelButton shows on the lock screen.
	/// </summary>
	public int noOfUnlockMudra;
	public int noOfUnlockStars;
	public int unlockCarClassIndex;
}
[Serializable]
public class solneNiaLevelVehicleSpecifications{
	public VechicleType VehicleCategory;
}



[Serializable]
public class solneNiaLevelChallengeSpecifications{
    
   
	public Level_Challenge levelChallenge;
	public Level_Direction m_LevelDirection;
    public int noOfLaps;
	public int AIExpertise;
    public int noOfAis;
    public Level_TrafficDensity densityOfTraffic;
    //for adding nonracers
    public GameObject[] NonRacerVehicles;
	//Bonus Challenges
	public bool addForwardTraffic;
	public bool addReverseTraffic;
	public bool isHotPursuit;//only Police Traffic
	
}
[Serializable]
public class solneNiaLevelSceneSpecifications{
	public int sceneID;
	public int sceneIndex;
	public string sceneName;
	public GameObject[] sceneComponentPrefab;
}
