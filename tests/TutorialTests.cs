/*
 * Types scripted commands into one HostRun and checks the text it prints. From the car select, the
 * tutorial shows each hint in track order, and its finish saves the pass and loads the race. A
 * second play from the car select then goes straight to the race.
 */
using System.Linq;
using Xunit;

// The tutorial, played from the car select of the first level while it is not passed.
public class TutorialTests
{
    static readonly string[] ToCarSelect = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1",
        "click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickPlay", "wait 1" };

    // Looks every 7 frames; each hint shows for 11.
    static string[] Looks(int n)
    {
        // Flattens n pairs into 2n commands, so Looks(2) gives wait 0.2, show, wait 0.2, show.
        return Enumerable.Repeat(new[] { "wait 0.2", "show" }, n).SelectMany(c => c).ToArray();
    }

    [Fact]
    public void EachTriggerShowsItsHintThenTheFinishSavesThePassAndLoadsTheRace()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(ToCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 2",
                "click WndStartScreenLoading.OnClickedReady", "wait 3.5", "press Vertical" }).Concat(Looks(6))
                .Concat(new[] { "press Horizontal 0.25" }).Concat(Looks(17)).Concat(new[] { "wait 2", "show", "prefs" }).ToArray());
            // The search starts at press Vertical so it skips the earlier loading waits; it cuts
            // before the final wait.
            string tutorial = output.Substring(0, output.IndexOf("> wait 2\n", output.IndexOf("> press Vertical")));
            // The hints in the order of their triggers along the track, the finish's last.
            int at = 0;
            foreach (string hint in new[] { "TurnRight", "Brake", "Accelerate", "HandBrake", "Camera", "NosStart", "NosStop", "TurnLeft", "FadeIn" })
            {
                // Each search starts at the previous match, so hints must appear in order. A
                // missing hint gives -1 and fails the assert.
                at = tutorial.IndexOf("    Text" + hint + ": \"", at);
                Assert.True(at > 0, hint);
            }
            string race = output.Substring(output.LastIndexOf("> show"));
            Assert.Contains("[LevelDefinition] TrafficVehicleManager, LevelDefinitionManager", race);
            Assert.DoesNotContain("TutorialCtrl", race);
            Assert.Contains("RCGameTutorialPassed = 1", race);

            // The same run keeps the saved pass, so this play shows the race name.
            string again = run.Type(ToCarSelect.Concat(new[] { "click WndStartScreenCarSelect.OnClickPlay", "wait 1", "show" }).ToArray());
            Assert.Contains("TextRaceName: \"Downtown Sprint\"", again.Substring(again.LastIndexOf("> show")));
        }
    }
}
