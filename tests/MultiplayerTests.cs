using System.Linq;
using Xunit;

public class MultiplayerTests
{
    static readonly string[] Start = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1" };

    static readonly string[] ToRoomList = Start.Concat(new[] { "click WndStartScreenMainMenu.OnClickMultiPlayer", "wait 3.5",
        "click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickPlay", "wait 1",
        "click WndStartScreenCarSelect.OnClickPlay", "show" }).ToArray();

    [Fact]
    public void Job26_LobbyListsTheRoomsOfTheChosenLevelAndSavesThePlayerName()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(ToRoomList.Concat(new[] { "type InputPlayerName Speedy", "room Rivals_Room Downtown Sprint",
                "room Dunes Dune Run", "wait 2.5", "show", "prefs" }).ToArray());
            string[] shows = output.Split("> show");
            Assert.Contains("[StartScreenCanvas/RoomDetails] WndStartScreenRoomDetails", shows[1]);
            Assert.Contains("NoRoomsText: \"No rooms for this level yet\"", shows[1]);
            Assert.Contains("InputPlayerName: input \"Player\"", shows[1]);
            Assert.Contains("JoinRoomButton(Clone): \"Rivals_Room\"", shows[2]);
            Assert.DoesNotContain("Dunes", shows[2]);
            Assert.Contains("RCGameMPPlayerName = Speedy", shows[2]);
        }
    }

    [Fact]
    public void ConnectionFailureShowsTheNetworkPopupAndFallsBackToSinglePlayer()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(Start.Concat(new[] { "network down", "click WndStartScreenMainMenu.OnClickMultiPlayer", "wait 1", "show" }).ToArray());
            string shown = output.Substring(output.LastIndexOf("> show"));
            Assert.Contains("TextMessage: \"Please check your network\"", shown);
            Assert.Contains("NowSinglePlayerText: \"Single player\"", shown);
            Assert.DoesNotContain("NowMultiplayerText", shown);
        }
    }
}
