/*
 * Sends a Unity Analytics custom event for a loaded scene, recording the scene name, whether VR
 * mode is on, and the selected vehicle and level, with a home-screen label when none is selected.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Analytics;


/// <summary>
/// solneNiaAnalyticsManager : 
/// </summary>
public class solneNiaAnalyticsManager : MonoBehaviour
{
    #region RCANALYTICS_ADDITIONS
    /// <summary>
    /// The (Scene, LoadSceneMode) parameters match the SceneManager.sceneLoaded callback signature.
    /// </summary>
    void AnalyseSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        Analytics.CustomEvent("LevelSceneLoaded", new Dictionary<string, object>
        {
                    { "SceneName", scene.name },
                    { "GameMode", GlobalMultiplayerValues.isVRModeEnable ? "VR Mode" : "Non VR Mode" },
                    { "VehicleName", GlobalMultiplayerValues.SelectedVehilce != null ? GlobalMultiplayerValues.SelectedVehilce.Name : "In Home Screen"  },
                    { "LevelName",solneNiaGlobalLevelDefinition.selectedLevel != null ? solneNiaGlobalLevelDefinition.selectedLevel.levelNAME : "In Home Screen"  }
        });
    }
    #endregion RCANALYTICS_ADDITIONS
}
