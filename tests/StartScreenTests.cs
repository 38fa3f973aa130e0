/*
 * Checks the start screen through the host: the VR or flat mode chosen on the splash, settings,
 * the daily login bonus, race select browsing and unlocking, and the menu extras. Each test puts
 * Start in front of its commands through Typed, so every run passes the splash in non-VR mode
 * unless it types the VR click itself. Several tests call Type twice on one HostRun, and the
 * second process reads what the first saved in the shared data folder; this is how persistence is
 * checked. Output is cut with After at the last echo of a command, or split at "> show" echoes.
 */
using System;
using System.IO;
using Xunit;

public class StartScreenTests
{
    static readonly string[] Start = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1" };

    static string[] Typed(params string[] commands)
    {
        // Start's three commands come first, then the given ones: Typed("show") gives wait 3, the
        // non-VR click, wait 1 and show.
        string[] all = new string[Start.Length + commands.Length];
        Start.CopyTo(all, 0);
        commands.CopyTo(all, Start.Length);
        return all;
    }

    static string After(string output, string command)
    {
        // LastIndexOf takes the last echo, so with repeated commands this is the final one and
        // everything after it. A command that was never typed gives -1, and Substring throws.
        return output.Substring(output.LastIndexOf("> " + command));
    }

    [Fact]
    public void StartScreenTakesTheModeChosenOnTheSplashAndRequestsTheBanner()
    {
        using (HostRun run = new HostRun())
        {
            // The VR run comes first. The flat run after it, on the same folder, must show none of
            // the VR texts, so the mode comes from each run's own splash click.
            string vr = run.Type("wait 3", "click SplashScreenImage.OnClickedVr", "wait 1", "show");
            Assert.Contains("GoogleAdmobAds : RequestBanner : banner loaded", vr);
            vr = After(vr, "show");
            Assert.Contains("[StartScreenCanvas/MainMenu] WndStartScreenMainMenu", vr);
            Assert.Contains("\"Single player (VR)\"", vr);
            Assert.Contains("VrViewerMainText: \"VR viewer\"", vr);
            Assert.Contains("GvrReticleText: \"Gaze reticle\"", vr);
            string flat = After(run.Type(Typed("show")), "show");
            Assert.Contains("NowSinglePlayerText: \"Single player\"", flat);
            Assert.DoesNotContain("VR viewer", flat);
            Assert.DoesNotContain("(VR)", flat);
        }
    }

    [Fact]
    public void SettingsCycleTheOptionsSetTheVolumesAndSurviveARestart()
    {
        using (HostRun run = new HostRun())
        {
            // Each option is clicked once from its starting value, and then both volume sliders
            // are set.
            string output = run.Type(Typed("click WndStartScreenMainMenu.OnClickSettings",
                "click WndStartScreenSettings.OnClickSensivity", "click WndStartScreenSettings.OnClickMusicStyle",
                "click WndStartScreenSettings.OnClickVehicleControl", "click WndStartScreenSettings.OnClickCameraType",
                "click WndStartScreenSettings.OnMusicVolumeChange 0.8", "click WndStartScreenSettings.OnFXVolumeChange 0.2", "prefs", "show"));
            Assert.Contains("RCGameAccelerometerSensitivity = 2", output);
            Assert.Contains("RCGameMusicTrackIndex = 2", output);
            Assert.Contains("RCGamevehicleAccelerationMode = 0", output);
            Assert.Contains("RCGameCameraTypeIndex = 1", output);
            // Volumes are saved as whole tenths, so 0.8 is stored as 8 and 0.2 as 2, while the
            // show prints the fraction.
            Assert.Contains("RCGameMusicVolume = 8", output);
            Assert.Contains("RCGameFxVolume = 2", output);
            Assert.Contains("AudioManager: sound 0.8, playing MusicStyle2", After(output, "show"));
            Assert.Contains("SndButtonClick: sound 0.2", After(output, "show"));
            // A fresh process on the same folder must show the options and volumes the first run
            // saved.
            string again = After(run.Type(Typed("click WndStartScreenMainMenu.OnClickSettings", "show", "prefs")), "show");
            Assert.Contains("\"Sensitivity: high\"", again);
            Assert.Contains("\"Music: 2\"", again);
            Assert.Contains("\"Control: 0\"", again);
            Assert.Contains("\"Camera: 1\"", again);
            Assert.Contains("RCGameMusicVolume = 8", again);
            Assert.Contains("RCGameFxVolume = 2", again);
        }
    }

    [Fact]
    public void LoginBonusOfANewDayShowsItsAmountAndOkAddsTheCoinsOncePerDay()
    {
        using (HostRun run = new HostRun())
        {
            // Seeds the prefs file with one tab-separated entry: type s, the key, and yesterday's
            // date in the current culture's format. Today then counts as a new day.
            File.WriteAllText(Path.Combine(run.DataDir, "PlayerPrefs.txt"),
                "s\tDaylyBonus_ApplastLiveDate\t" + DateTime.Today.AddDays(-1) + "\n");
            // The OK click is typed after the show, so prefs lists the coins it added.
            string output = run.Type(Typed("wait 2", "show", "click WndStartScreenDaylyBonus.OnClicedOk", "prefs"));
            Assert.Contains("[StartScreenCanvas/DaylyBonusWindow] WndStartScreenDaylyBonus", output);
            Assert.Contains("LoginValue: \"10\"", output);
            Assert.Contains("RCGameCoinsCollected = 10", output);
            // Run again on the same day, the window must not open and the coins must stay at 10,
            // not 20.
            string again = run.Type(Typed("wait 2", "show", "prefs"));
            Assert.DoesNotContain("DaylyBonusWindow", again);
            Assert.Contains("RCGameCoinsCollected = 10", again);
        }
    }

    [Fact]
    public void RaceSelectBrowsesCompetitionsAndLevelsAndTheDebugButtonsSave()
    {
        using (HostRun run = new HostRun())
        {
            // Shows come at these points: the first level; the next level; the next competition
            // and its next level; back again with the debug buttons pressed; then the Harbour
            // button followed by previous.
            string output = run.Type(Typed("click WndStartScreenMainMenu.OnClickPlay", "show",
                "click WndStartScreenRaceSelect.OnClickRaceNext", "show",
                "click WndStartScreenRaceSelect.OnClickCompetitionNext", "click WndStartScreenRaceSelect.OnClickRaceNext", "show",
                "click WndStartScreenRaceSelect.OnClickCompetitionPrev", "click WndStartScreenRaceSelect.OnClicked_DEBUG_AddMudra",
                "click WndStartScreenRaceSelect.OnClicked_DEBUG_AddRacePoints", "click WndStartScreenRaceSelect.OnClicked_DEBUG_UnlockAllLevels",
                "click WndStartScreenRaceSelect.OnClicked_DEBUG_SetTutorialPassed", "show", "prefs",
                "click StartScreenLevelOneButton@OneLevelSelectButton_Harbour.OnClick", "click WndStartScreenRaceSelect.OnClickRacePrev", "show"));
            string[] shows = output.Split("> show");
            Assert.Contains("CompetitionName: \"City Cup\"", shows[1]);
            Assert.Contains("LevelName: \"Downtown Sprint\"", shows[1]);
            Assert.Contains("LevelLaps: \"2\"", shows[1]);
            Assert.Contains("LevelAis: \"3\"", shows[1]);
            Assert.Contains("LevelStars: \"0\"", shows[1]);
            Assert.Contains("LevelUnlockedText", shows[1]);
            // The locked level's name is shown cut short with three dots.
            Assert.Contains("NameLocked: \"Harbou...\"", shows[1]);
            Assert.Contains("LevelName: \"Harbour Loop\"", shows[2]);
            Assert.Contains("UnlockCoins: \"500\"", shows[2]);
            Assert.Contains("CompetitionName: \"Desert Cup\"", shows[3]);
            Assert.Contains("LevelName: \"Canyon Rush\"", shows[3]);
            // One add gives 250 coins, and with all levels unlocked no locked name remains.
            Assert.Contains("Coins: \"250\"", shows[4]);
            Assert.DoesNotContain("NameLocked", shows[4]);
            Assert.Contains("RCGameCoinsCollected = 250", shows[4]);
            Assert.Contains("RCGameTotalRacePoints = 100", shows[4]);
            Assert.Contains("RCGameTutorialPassed = 1", shows[4]);
            // From a level picked by its button, previous goes to the level before it.
            Assert.Contains("LevelName: \"Downtown Sprint\"", shows[5]);
        }
    }

    [Fact]
    public void LockedLevelCannotBeRaced()
    {
        using (HostRun run = new HostRun())
        {
            // Only the tutorial flag is set, so the second level stays locked and its Play button
            // refuses the click.
            string output = run.Type(Typed("click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClicked_DEBUG_SetTutorialPassed",
                "click WndStartScreenRaceSelect.OnClickRaceNext", "click WndStartScreenRaceSelect.OnClickPlay", "wait 1", "show"));
            Assert.Contains("refused: hidden or not interactable: StartScreenCanvas/RaceSelect/Ui2d/LevelUnlocked/ButtonPlay", output);
            Assert.Contains("LevelName: \"Harbour Loop\"", After(output, "show"));
            // No car select may open anywhere in the output.
            Assert.DoesNotContain("[StartScreenCanvas/CarSelect]", output);
        }
    }

    [Fact]
    public void LevelUnlockTakesItsCostOnlyWhenTheCoinsCoverIt()
    {
        using (HostRun run = new HostRun())
        {
            // Harbour Loop costs 500. One add of 250 does not cover it, so no unlock button shows.
            // A second add reaches 500, the button shows, and unlocking takes all 500, leaving 0.
            string output = run.Type(Typed("click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickRaceNext",
                "click WndStartScreenRaceSelect.OnClicked_DEBUG_AddMudra", "show",
                "click WndStartScreenRaceSelect.OnClicked_DEBUG_AddMudra", "show",
                "click WndStartScreenRaceSelect.OnClick_UnlockLevel", "prefs"));
            string[] shows = output.Split("> show");
            Assert.Contains("LevelLockedText", shows[1]);
            Assert.DoesNotContain("ButtonUnlockLevel", shows[1]);
            Assert.Contains("ButtonUnlockLevel: button", shows[2]);
            Assert.Contains("RCGameCoinsCollected = 0", shows[2]);
            // A new run must find the level still unlocked from the saved state.
            string again = After(run.Type(Typed("click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickRaceNext", "show")), "show");
            Assert.Contains("LevelName: \"Harbour Loop\"", again);
            Assert.Contains("LevelUnlockedText", again);
        }
    }

    [Fact]
    public void MenuExtrasRefuseTheLeaderboardShareShowTheNetworkPopupAndExit()
    {
        using (HostRun run = new HostRun())
        {
            // The leaderboard is refused without sign-in, then come a share, a skill of 50 and
            // multiplayer. The first show is the connecting popup, and the second, 3.5 s later,
            // has the network panel gone.
            string output = run.Type(Typed("click WndStartScreenMainMenu.OnClickStanding", "click WndStartScreenMainMenu.OnClickSosial_TW",
                "click WndStartScreenMainMenu.Debug_OnClickSetSkill 50", "click WndStartScreenMainMenu.OnClickMultiPlayer", "show",
                "wait 3.5", "show", "click WndStartScreenMainMenu.OnClick_Exit", "show"));
            Assert.Contains("Social : Authenticate : not signed in", output);
            Assert.Contains("ERROR AUTH ERROR", output);
            Assert.Contains("NativeShare : ShareScreenshotWithText : Playing solneNia", output);
            Assert.Contains("SkillValue: \"50\"", output);
            string[] shows = output.Split("> show");
            Assert.Contains("TextMessage: \"Connecting...\"", shows[1]);
            Assert.DoesNotContain("[StartScreenCanvas/NetworkInfo]", shows[2]);
            // The show after exit prints no echo, because the host takes no more commands once
            // exit is clicked.
            Assert.DoesNotContain("> show", After(output, "click WndStartScreenMainMenu.OnClick_Exit"));
        }
    }
}
