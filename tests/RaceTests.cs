/*
 * Plays races through the host and checks the printed screens: loading, the racing HUD and its
 * controls, laps and popups, the finish windows, the saved rewards and the VR copies. ToCarSelect,
 * ToRace and Drive are command lists joined in front of each test's own commands, and Race runs
 * ToRace plus the given commands in one Type call. After, Before and Number then cut up the
 * output: After and Before by the "> command" echoes the host prints, Number by a label and the
 * digits after its opening quote. Tests that call Type twice on one HostRun rely on what the first
 * run saved.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The race, entered from the car select of the first level with the default car.
public class RaceTests
{
    /// <summary>
    /// SetTutorialPassed comes before Play, so Play opens the level and not the tutorial.
    /// </summary>
    static readonly string[] ToCarSelect = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1",
        "click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClicked_DEBUG_SetTutorialPassed",
        "click WndStartScreenRaceSelect.OnClickPlay", "wait 1" };

    // Loaded, Ready pressed, the intro and countdown over: the race runs.
    static readonly string[] ToRace = ToCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 2",
        "click WndStartScreenLoading.OnClickedReady", "wait 3.5" }).ToArray();

    // Gas held, then the steer that keeps the car on the round track (a lap takes about 7 s).
    static readonly string[] Drive = { "press Vertical", "wait 1.5", "press Horizontal 0.25" };

    static string Race(HostRun run, params string[] commands)
    {
        return run.Type(ToRace.Concat(commands).ToArray());
    }

    // What the n-th (1-based) occurrence of a command printed, up to the next command.
    static string After(string output, string command, int n = 1)
    {
        // Starting at -1 makes the first search begin at 0. Each pass restarts one character after
        // the last hit, so n passes land on the n-th echo. If there are fewer than n echoes, at
        // ends at -1 and the call below throws, which fails the test.
        int at = -1;
        for (int i = 0; i < n; i++)
        {
            at = output.IndexOf("> " + command, at + 1, StringComparison.Ordinal);
        }
        // The current echo starts with "> " and no newline, so this search finds the next echo.
        // For "> show\nA\n> wait 1\n> show\nB" with n = 2 the result is "> show\nB". For the last
        // command the part runs to the end of the output.
        int end = output.IndexOf("\n> ", at, StringComparison.Ordinal);
        return end < 0 ? output.Substring(at) : output.Substring(at, end - at);
    }

    // The first number a label shows in a part of the output ("Speed: \"105 km/h\"" gives 105).
    static int Number(string part, string label)
    {
        // Regex.Match takes the leftmost match, so a label shown on several lines gives its first
        // value. With no match the group is empty and int.Parse throws.
        return int.Parse(Regex.Match(part, label + ": \"(\\d+)").Groups[1].Value);
    }

    static string Before(string output, string command)
    {
        // Everything printed before the first echo of the command. A command that was never typed
        // makes IndexOf return -1, and Substring throws.
        return output.Substring(0, output.IndexOf("> " + command, StringComparison.Ordinal));
    }

    [Fact]
    public void PlayLoadsTheTutorialUntilPassedThenTheLevelBehindTheLoadingWindow()
    {
        using (HostRun run = new HostRun())
        {
            // This first run skips SetTutorialPassed. The second run below, on the same folder,
            // sets it and gets the level.
            string first = run.Type("wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1", "click WndStartScreenMainMenu.OnClickPlay",
                "click WndStartScreenRaceSelect.OnClickPlay", "wait 1", "click WndStartScreenCarSelect.OnClickPlay", "wait 2");
            Assert.Contains("Tutorial_Level", After(first, "click WndStartScreenCarSelect.OnClickPlay"));

            string output = run.Type(ToCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 1", "show",
                "click WndStartScreenLoading.OnClickedReady", "wait 1", "show" }).ToArray());
            // The first show comes 1 s into loading, before Ready. The second comes 1 s after
            // Ready, when the countdown window is up.
            string loading = After(output, "show");
            Assert.Contains("TextRaceName: \"Downtown Sprint\"", loading);
            Assert.Contains("TextLaps: \"2\"", loading);
            Assert.Contains("TextRacers: \"3\"", loading);
            Assert.Contains("ButtonReady: button", loading);
            // Neither a 0 % progress text nor the countdown may be on the loading screen before
            // Ready.
            Assert.DoesNotContain("TextPercents: \"0 %\"", loading);
            Assert.DoesNotContain("GamePlayWndCountDown", loading);
            Assert.Contains("[GamePlayCanvas/WndCountDown] GamePlayWndCountDown", After(output, "show", 2));
        }
    }

    [Fact]
    public void TheRaceHoldsTheChosenCarTheLevelsAICarsDirectionAndTraffic()
    {
        using (HostRun run = new HostRun())
        {
            string output = Race(run, "show");
            string race = After(output, "show");
            // Searches from the car-select Play echo to the end, so the chosen car's colour must
            // be set once Play is pressed.
            Assert.Contains("PaintShopOneCar : SetColorRaw", output.Substring(output.IndexOf("> click WndStartScreenCarSelect.OnClickPlay")));
            Assert.Contains("[Falcon] RCC_CarControllerV3", race);
            // Counts lines that name an object in brackets and list both AI components: three AI
            // cars, matching the level's racer count of 3.
            Assert.Equal(3, race.Split('\n').Count(l => l.StartsWith("[") && l.Contains("RCC_AICarController, RCRelativeToPlayer")));
            Assert.Contains("[TrackNormal]", race);
            Assert.DoesNotContain("[TrackReversed]", race);
            Assert.Equal(5, race.Split('\n').Count(l => l.StartsWith("[TrafficCar(Clone)]")));
        }
    }

    [Fact]
    public void IntroAndCountdownThenTheRaceAndItsTimerRun()
    {
        using (HostRun run = new HostRun())
        {
            // Shows at 1, 4 and 6 s after Ready: first the countdown, then the race with its lap
            // text, then the timer two seconds further on, from 00:01 to 00:03, matching the 2 s
            // wait.
            string output = run.Type(ToCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 2",
                "click WndStartScreenLoading.OnClickedReady", "wait 1", "show", "wait 3", "show", "wait 2", "show" }).ToArray());
            string countdown = After(output, "show");
            Assert.Contains("RCShowAllRacersCamera", countdown);
            Assert.Contains("DisplayText: \"3\"", countdown);
            Assert.Contains("DisplayText: \"Lap: 1/2\"", After(output, "show", 2));
            Assert.Contains("TextTime: \"00:01:", After(output, "show", 2));
            Assert.Contains("TextTime: \"00:03:", After(output, "show", 3));
        }
    }

    [Fact]
    public void GasBrakeHandbrakeCameraMirrorAndReset()
    {
        using (HostRun run = new HostRun())
        {
            // Gas for 3 s, then show. Brakes for 1 s, then show. Both released and a swipe down, 1
            // s, then show. The first reset comes straight after, before the car has stood still
            // long enough, and is refused. The reset after 10 s is taken.
            string output = Race(run, "click WndGamePlay2.OnPressedGas", "wait 3", "show", "click WndGamePlay2.OnPressedBrakes", "wait 1", "show",
                "click WndGamePlay2.OnReleasedBrakes", "click WndGamePlay2.OnReleasedGas", "click WndGamePlay2.OnSwipedown", "wait 1", "show",
                "click WndGamePlay2.OnClickedMirrorShow", "click WndGamePlay2.OnClickedCameraSwitch", "click WndGamePlay2.OnClickedCarReset", "show",
                "wait 10", "click WndGamePlay2.OnClickedCarReset");
            int gas = Number(After(output, "show"), "Speed");
            int brake = Number(After(output, "show", 2), "Speed");
            // Each stage must cut the speed by more than 30. A gas speed of 105 needs braking
            // below 75, and with braking at 70 the swipe-down show must read below 40.
            Assert.True(gas > 90 && brake < gas - 30 && Number(After(output, "show", 3), "Speed") < brake - 30);
            Assert.DoesNotContain("TextMirror", Before(output, "click WndGamePlay2.OnClickedMirrorShow"));
            Assert.Contains("TextMirror: \"Mirror\"", After(output, "show", 4));
            Assert.Contains("WndGamePlay2 : SwitchMirror : FPS", output);
            // The reset button shows once the car has stood still for a while.
            Assert.Contains("OnClickedCarReset\nrefused: hidden or not interactable", output);
            // The second occurrence is the click after the 10 s wait.
            Assert.Contains("CarReseter : ResetCar", After(output, "click WndGamePlay2.OnClickedCarReset", 2));
        }
    }

    [Fact]
    public void LapsRanksAndTheWrongWaySign()
    {
        using (HostRun run = new HostRun())
        {
            // Shows come after Drive and again 7 s later, one lap on. Then a full left steer for
            // 1.2 s turns the car round, and 5 s later the wrong-way sign must show.
            string output = Race(run, Drive.Concat(new[] { "show", "wait 7", "show", "press Horizontal -1", "wait 1.2",
                "release Horizontal", "wait 5", "show" }).ToArray());
            // The C# text "\\2" is a single backslash, so the label reads Lap 1\2.
            Assert.Contains("TextLap: \"Lap 1\\2\"", After(output, "show"));
            Assert.Contains("TextLap: \"Lap 2\\2\"", After(output, "show", 2));
            // The rank shown must change between the two laps.
            Assert.NotEqual(Number(After(output, "show"), "TextRank"), Number(After(output, "show", 2), "TextRank"));
            Assert.DoesNotContain("Wrong way!", Before(output, "press Horizontal -1"));
            Assert.Contains("TextWrongDirection: \"Wrong way!\"", After(output, "show", 3));
        }
    }

    [Fact]
    public void PickupFillsTheTankSwipeUpBoostsAndAICarsUseTheirNos()
    {
        using (HostRun run = new HostRun())
        {
            // The first show comes right after Drive, with a full tank. The swipe-up show 1 s
            // later must read a speed above 200 and a tank under 90. The pickup prints during the
            // 2.5 s after that.
            string output = Race(run, Drive.Concat(new[] { "show", "click WndGamePlay2.OnSwipeUp", "wait 1", "show", "wait 2.5", "show" }).ToArray());
            Assert.Contains("TextNos: \"100\"", After(output, "show"));
            string boosted = After(output, "show", 2);
            Assert.True(Number(boosted, "Speed") > 200);
            Assert.Contains("TextNosUse: \"NOS!\"", boosted);
            // Burning 45 over 3 s is 15 per second, so one second leaves 85, which is under 90.
            Assert.True(Number(boosted, "TextNos") < 90);
            Assert.Contains("NosCtrl : AddNos", After(output, "wait 2.5"));
            // 3 s of boost burn 45 of the full tank; the pickup gives 10 back.
            Assert.Equal(65, Number(After(output, "show", 3), "TextNos"));
            // One of the three AI cars must have lit its left NOS flame. The \s+ allows the
            // whitespace between the component names on its line.
            Assert.Matches("\\[(Aurv|Veethavya|Nagashi)/NosLeft/NosFlame\\(Clone\\)\\] OneNosMainCarEffect\\s+Glow", output);
        }
    }

    [Fact]
    public void JumpOffRoadAndContactShowTheirPopupsAndTheRaceDetails()
    {
        using (HostRun run = new HostRun())
        {
            // The first show comes 5 s after Drive, while the popups are still listed. The second
            // comes after the finish and Continue, on the race details. The last 15 s only drive
            // on after the finish.
            string output = Race(run, Drive.Concat(new[] { "wait 5", "show", "wait 10", "click GamePlayWndReplay.OnClickSkip",
                "click WndRacePassed.OnClick_Continue", "wait 1", "show", "wait 15" }).ToArray());
            string popups = After(output, "show");
            Assert.Contains("TextOnAir: \"On air\"", popups);
            Assert.Contains("TextOffRoad: \"Off road\"", popups);
            Assert.Contains("TextContact: \"Opponent contact\"", popups);
            string details = After(output, "show", 2);
            // The counters must be non-zero. The text OnAirValue: "0" appears only when the value
            // is exactly 0, not for 10 or 05.
            Assert.DoesNotContain("OnAirValue: \"0\"", details);
            Assert.DoesNotContain("OffroadValue: \"0\"", details);
            // The car drives on after the finish; its contacts no longer count or play the voice.
            Assert.DoesNotContain("VoiceOver : Play : OvertakingOpponent", After(output, "wait 15"));
        }
    }

    // Perfect drive takes about 20 s clean above 60% of top speed: the Desert Cup's time trial on the
    // reversed loop (5 laps, no rivals, no traffic) gives that room.
    [Fact]
    public void CleanFastDrivingShowsThePerfectDrivePopup()
    {
        using (HostRun run = new HostRun())
        {
            // Unlock all, then next competition and next race, reach the time trial. The steer is
            // -0.25 where Drive uses 0.25, for the reversed loop.
            string[] toTimeTrial = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1", "click WndStartScreenMainMenu.OnClickPlay",
                "click WndStartScreenRaceSelect.OnClicked_DEBUG_SetTutorialPassed", "click WndStartScreenRaceSelect.OnClicked_DEBUG_UnlockAllLevels",
                "click WndStartScreenRaceSelect.OnClickCompetitionNext", "click WndStartScreenRaceSelect.OnClickRaceNext",
                "click WndStartScreenRaceSelect.OnClickPlay", "wait 1", "click WndStartScreenCarSelect.OnClickPlay", "wait 2",
                "click WndStartScreenLoading.OnClickedReady", "wait 3.5", "press Vertical", "wait 1.5", "press Horizontal -0.25", "wait 19" };
            // Four shows one second apart follow the 19 s wait. The popup may be printed anywhere
            // from the wait 19 echo to the end, which is about 19 to 22 s of driving.
            string output = run.Type(toTimeTrial.Concat(new[] { "show", "wait 1", "show", "wait 1", "show", "wait 1", "show" }).ToArray());
            Assert.Contains("TextPerfect: \"Perfect drive\"", output.Substring(output.IndexOf("> wait 19", StringComparison.Ordinal)));
        }
    }

    [Fact]
    public void PauseResumeSettingsRestartAndMainMenu()
    {
        using (HostRun run = new HostRun())
        {
            // Shows come at these points: paused; 2 s later, still paused; after settings, resume
            // and 3 s of driving; 1 s after restart; after the main-menu click.
            string output = Race(run, "press Vertical", "wait 1", "click WndGamePlay2.OnClickedPause", "show", "wait 2", "show",
                "click GamePlayWndPause.OnClickedSettings", "click WndGamePlaySettings.OnClickCameraType",
                "click WndGamePlaySettings.OnClickMusicStyle", "click WndGamePlaySettings.OnFXVolumeChange 0.4", "prefs",
                "click WndGamePlaySettings.OnClickBack", "click GamePlayWndPause.OnClickedResume", "wait 3", "show",
                "click WndGamePlay2.OnClickedPause", "click GamePlayWndPause.OnClickedRestart", "wait 1", "show",
                "wait 6", "click WndGamePlay2.OnClickedPause", "click GamePlayWndPause.OnClickedMainMenu", "wait 1", "show");
            string paused = After(output, "show");
            // Twenty characters cover the label and its value, as in TextTime: "00:00:00".
            string time = paused.Substring(paused.IndexOf("TextTime"), 20);
            // The same text 2 s later means the timer stopped during the pause.
            Assert.Contains(time, After(output, "show", 2));
            Assert.Contains("RCGameCameraTypeIndex = 1", After(output, "prefs"));
            Assert.Contains("[GamePlayCanvas/WndGamePlay] WndGamePlay2", After(output, "show", 3));
            // One music-style click gives MusicStyle2, and the FX volume of 0.4 set in settings
            // reaches the pickup sound.
            Assert.Contains("Music: sound 0.5, playing MusicStyle2", After(output, "show", 3));
            Assert.Contains("NosPickup: sound 0.4", After(output, "show", 3));
            Assert.DoesNotContain(time, After(output, "show", 3));
            Assert.Contains("TextTime: \"00:00:00\"", After(output, "show", 4));
            Assert.DoesNotContain("GamePlayCanvas", After(output, "show", 5));
            Assert.Contains("[StartScreenCanvas] StartScreenRootUiCtrl", After(output, "show", 5));
        }
    }

    [Fact]
    public void FinishShowsRankTimeCupsThenDetailsAndSavesTheRewards()
    {
        using (HostRun run = new HostRun())
        {
            // Skip ends the replay and shows the passed window. Continue plus 3 s gives the
            // details, Next gives the sub menu, and prefs lists what was saved.
            string output = Race(run, Drive.Concat(new[] { "wait 15", "click GamePlayWndReplay.OnClickSkip", "show",
                "click WndRacePassed.OnClick_Continue", "wait 3", "show", "click WndRaceDetails.OnClickedNext", "show", "prefs" }).ToArray());
            string passed = After(output, "show");
            Assert.Contains("[GamePlayCanvas/WndRacePassed] WndRacePassed", passed);
            Assert.Contains("TextRaceTime: \"00:1", passed);
            Assert.Contains("TextCupBronze", passed);
            string details = After(output, "show", 2);
            Assert.Contains("TextCoins: \"10\"", details);
            Assert.Contains("Name: \"Aurv\"", details);
            Assert.Contains("Name: \"Falcon\"", details);
            Assert.Contains("[GamePlayCanvas/WndRaceDetails/Ui2d/SubMenu] WndRaceDetailsSubMenu", After(output, "show", 3));
            Assert.Contains("RCGameCoinsCollected = 10", After(output, "prefs"));
            Assert.Contains("isUserAuthenticated == FALSE", output);
            Assert.Contains("GoogleAdmobAds : RequestInterstitial", output);
            // A new run on the same folder reads back the saved score, so the race select must
            // show the TextScore from the details window.
            string menu = run.Type("wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1", "click WndStartScreenMainMenu.OnClickPlay", "show");
            Assert.Contains("LevelScore: \"" + Number(details, "TextScore") + "\"", After(menu, "show"));
        }
    }

    [Fact]
    public void AfterTheFinishTheCarDrivesOnWhileTheReplayShotsRunAndSkipEndsIt()
    {
        using (HostRun run = new HostRun())
        {
            // Inputs are released after the finish, yet the speed must stay above 50 a second
            // later, and the first [Falcon] line must list the AI controller.
            string output = Race(run, Drive.Concat(new[] { "wait 13", "release Vertical", "release Horizontal", "wait 1", "show",
                "click GamePlayWndReplay.OnClickSkip", "show" }).ToArray());
            string replay = After(output, "show");
            Assert.Contains("RCReplayOneTransition : Play : name = Shot0", output);
            Assert.Contains("[CameraManager/ReplayCamera/ReplayCameraRig/Shot0] RCReplayOneTransition", replay);
            Assert.Contains("RCC_AICarController", replay.Split('\n').First(l => l.StartsWith("[Falcon]")));
            Assert.True(Number(replay, "Speed") > 50);
            Assert.Contains("[GamePlayCanvas/WndReplay] GamePlayWndReplay", replay);
            Assert.Contains("[GamePlayCanvas/WndRacePassed] WndRacePassed", After(output, "show", 2));
        }
    }

    // VR mode from the splash: each window shows its VR copy (the 2D copy hidden), the stunt popups
    // go into the HUD's VR list.
    [Fact]
    public void VrRaceShowsItsValuesInTheVrCopiesOfTheWindows()
    {
        using (HostRun run = new HostRun())
        {
            // Only the splash click changes, to the VR mode; every other command is kept.
            string[] toCarSelect = ToCarSelect.Select(c => c.Replace("OnClickedNonVr", "OnClickedVr")).ToArray();
            string output = run.Type(toCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 2",
                "click WndStartScreenLoading.OnClickedReady", "wait 1", "show", "wait 2.5" }).Concat(Drive).Concat(new[] { "wait 5", "show",
                "wait 10", "click GamePlayWndReplay.OnClickSkip", "show", "click WndRacePassed.OnClick_Continue", "wait 3", "show" }).ToArray());
            // The character class accepts 1, 2 or 3, any digit of the countdown.
            Assert.Matches("TextCountDown3d: \"[123]\"", After(output, "show"));
            string hud = After(output, "show", 2);
            Assert.Contains("TextNos3d: \"100\"", hud);
            Assert.Contains("[GamePlayCanvas/WndGamePlay/Ui3d/PopupsList3d/Popup(Clone)] OnePopupItem", hud);
            Assert.Contains("TextOnAir: \"On air\"", hud);
            string passed = After(output, "show", 3);
            Assert.Contains("TextRaceTime3d: \"00:1", passed);
            Assert.Contains("TextCupBronze3d", passed);
            // The 2D race-time label must stay hidden in VR; only its 3d copy prints.
            Assert.DoesNotContain("TextRaceTime: ", passed);
            Assert.Contains("TextCoins3d: \"10\"", After(output, "show", 4));
            Assert.DoesNotContain("Exception", output);
        }
    }
}
