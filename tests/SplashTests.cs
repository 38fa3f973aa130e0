/*
 * Runs the host through the splash only. Shows before and after the non-VR click are split at the
 * first click echo: the first must have the full bar and no start screen, the second must have no
 * splash. The click must also leave seasonprefsdata.sd in the run's data folder.
 */
using System.IO;
using Xunit;

public class SplashTests
{
    [Fact]
    public void SplashFillsTheBarHoldsTheStartScreenUntilAModeIsChosen()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type("wait 3", "show", "click SplashScreenImage.OnClickedNonVr", "wait 1", "show");

            string beforeClick = output.Substring(0, output.IndexOf("> click"));
            Assert.Contains("LoadingBar: slider 1", beforeClick);
            Assert.Contains("[SplashCanvas] SplashScreenImage", beforeClick);
            Assert.DoesNotContain("[StartScreen", beforeClick);
            string afterClick = output.Substring(output.IndexOf("> click"));
            Assert.DoesNotContain("SplashCanvas", afterClick);
            Assert.Contains("[StartScreenCanvas/MainMenu] WndStartScreenMainMenu", afterClick);
            Assert.True(File.Exists(Path.Combine(run.DataDir, "seasonprefsdata.sd")));
        }
    }
}
