using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// What the Unity project's build settings and Resources folder hold: the scenes by build index and
/// name, and the assets the game loads by path.
/// </summary>
public static class GameSetup
{
    public static void Register()
    {
        Resources.Register("solneNiaSeasonList", SeasonData.Build());
        Resources.Register("RCVehicle List", VehicleData.Build());
        NetworkCars.Register((RCVehiclesList)Resources.Load("RCVehicle List"));
        Resources.Register("ColorPalette", GarageCarParts.Palette());

        SceneManager.Register(0, "SplashScreen", SplashScene.Build);
        // src knows the start screen as "StartScreen_2": the garage's cars keep their network parts off there.
        SceneManager.Register(1, "StartScreen_2", StartScreenScene.Build);
        SceneManager.Register(2, "RaceTrack_City", RaceScene.Build);
        SceneManager.Register(3, "RaceTrack_Desert", RaceScene.Build);
        SceneManager.Register(4, "Tutorial_Level", RaceScene.BuildTutorial);
    }
}
