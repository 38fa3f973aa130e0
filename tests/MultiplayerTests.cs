/*
 * Drives the host through the multiplayer lobby, a hosted race and a failed connection, and checks
 * what the typed commands printed. ToRoomList extends Start, so each lobby test first passes the
 * splash and walks race select and car select before its own commands. Each test owns a HostRun,
 * so it starts with an empty data folder. Output is split at every "> show" echo: shows[0] is what
 * came before the first show, and shows[1] is what that show and the commands after it printed, up
 * to the next show, and so on.
 */
using System.Linq;
using Xunit;

public class MultiplayerTests
{
    static readonly string[] Start = { "wait 3", "click SplashScreenImage.OnClickedNonVr", "wait 1" };

    /// <summary>
    /// The closing show is the first show of each test that starts with this list, so its shows[1]
    /// is the room-details window before anything is typed.
    /// </summary>
    static readonly string[] ToRoomList = Start.Concat(new[] { "click WndStartScreenMainMenu.OnClickMultiPlayer", "wait 3.5",
        "click WndStartScreenMainMenu.OnClickPlay", "click WndStartScreenRaceSelect.OnClickPlay", "wait 1",
        "click WndStartScreenCarSelect.OnClickPlay", "show" }).ToArray();

    [Fact]
    public void LobbyListsTheRoomsOfTheChosenLevelSavesThePlayerNameAndJoinsARoom()
    {
        using (HostRun run = new HostRun())
        {
            // The two rooms sit on different levels, and the list is for Downtown Sprint, the
            // level the race select starts on, so Rivals_Room must appear and Dunes must not. The
            // show after joining lands in shows[3].
            string output = run.Type(ToRoomList.Concat(new[] { "type InputPlayerName Speedy", "room Rivals_Room Downtown Sprint",
                "room Dunes Dune Run", "wait 2.5", "show", "prefs", "click RoomDetailListItem.OnClick", "wait 3", "show" }).ToArray());
            string[] shows = output.Split("> show");
            Assert.Contains("[StartScreenCanvas/RoomDetails] WndStartScreenRoomDetails", shows[1]);
            Assert.Contains("NoRoomsText: \"No rooms for this level yet\"", shows[1]);
            Assert.Contains("InputPlayerName: input \"Player\"", shows[1]);
            Assert.Contains("JoinRoomButton(Clone): \"Rivals_Room\"", shows[2]);
            Assert.DoesNotContain("Dunes", shows[2]);
            Assert.Contains("RCGameMPPlayerName = Speedy", shows[2]);
            Assert.Contains("[MultiplayerGameManager] MultiplayerGameManager", shows[3]);
            Assert.Contains("PlayerRow(Clone): \" 1 .  Rival\"", shows[3]);
            Assert.Contains("PlayerRow(Clone): \" 2 .  Speedy ", shows[3]);
            Assert.Contains("TextWaiting: \"Starting...\"", shows[3]);
        }
    }

    [Fact]
    public void TheHostStartsTheRoomsRaceSpawnsItsCarFinishesRestartsAndLeaves()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(ToRoomList.Concat(new[] { "click WndStartScreenRoomDetails.OnClick_CreateNewRoom", "wait 3", "show",
                "click GamePlayWndWaitingPlayer.OnClicked_StartRace", "wait 4.5", "show", "press Vertical", "wait 1.5", "press Horizontal 0.25",
                "wait 15", "click GamePlayWndReplay.OnClickSkip", "click WndRacePassed.OnClick_Continue", "wait 3",
                "click WndRaceDetails.OnClickedNext", "click WndRaceDetailsSubMenu.OnClick_Restart", "wait 2", "show",
                "click GamePlayWndWaitingPlayer.OnClicked_LeaveRoom", "wait 2", "show" }).ToArray());
            // Each part runs up to the next show, so shows[3] also holds everything printed while
            // driving and finishing, and shows[5] is the screen after leaving the room.
            string[] shows = output.Split("> show");
            Assert.Contains("TextWaiting: \"Waiting for Players...\"", shows[2]);
            Assert.Contains("PlayerRow(Clone): \" 1 .  Player ", shows[2]);
            Assert.Contains("PhotonNetwork.Instantiate : Falcon at (95.5, 0.5, 98.0)", shows[2]);
            Assert.Contains("PhotonView.RPC : SetColorRpc to AllBuffered from view 1001 (Falcon(Clone))", shows[2]);
            Assert.Contains("NetworkPlayerController, NetworkCarColorRpc", shows[3]);
            Assert.Contains("TextRank: \"1\"", shows[3]);
            Assert.Contains("PhotonView.RPC : RecievedRaceCompleted to Others", shows[3]);
            Assert.Contains("TextWaiting: \"Waiting for Players...\"", shows[4]);
            Assert.DoesNotContain("[Falcon(Clone)]", shows[4]);
            Assert.Contains("[StartScreenCanvas/RaceSelect] WndStartScreenRaceSelect", shows[5]);
            Assert.DoesNotContain("Exception", output);
        }
    }

    [Fact]
    public void ConnectionFailureShowsTheNetworkPopupAndFallsBackToSinglePlayer()
    {
        using (HostRun run = new HostRun())
        {
            string output = run.Type(Start.Concat(new[] { "network down", "click WndStartScreenMainMenu.OnClickMultiPlayer", "wait 1", "show" }).ToArray());
            // Only the last show's printout is checked, from its echo to the end.
            string shown = output.Substring(output.LastIndexOf("> show"));
            Assert.Contains("TextMessage: \"Please check your network\"", shown);
            Assert.Contains("NowSinglePlayerText: \"Single player\"", shown);
            Assert.DoesNotContain("NowMultiplayerText", shown);
        }
    }
}
