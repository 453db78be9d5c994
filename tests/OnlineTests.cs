/*
 * Plays online scenarios end to end against real relay and game processes, checking only printed
 * lines and saved files. Each test builds an `Online`, and the `using` stops its processes when
 * the test ends. `OnlineTests` covers lobby search and listing, room ordering and ready rules,
 * whether both copies agree after a match, and coin stats. `OnlineLeavingTests` covers a master
 * leaving the room and a player using the exit menu. It also covers a killed copy and a relay that
 * goes away. Fixed sleeps and `wait` commands give the copies time to exchange state before a
 * check.
 */
using System.Linq;
using Xunit;

public class OnlineTests
{
    [Fact]
    public void TheLobbyListsSearchesAndJoinsRooms()
    {
        using var online = new Online();
        Running alice = online.Copy("Alice", 1), carol = online.Copy("Carol", 3);
        alice.Send("click Online");
        carol.Send("click Online");
        // Only Alice must reach the lobby first; Carol finds the room later through the `Rooms`
        // polling.
        alice.Expect("Joined Lobby", show: "Notification");
        alice.Send("type RoomName duel", "click CreateRoom");
        alice.Expect("PlayerListing/Name: Alice", show: "Players");
        carol.Expect("RoomListing/Name: duel", show: "Rooms");

        // Clearing here means the absence check below sees only the lobby printed after the `zzz`
        // search.
        carol.Clear();
        carol.Send("type Search zzz", "show LobbyScreen");
        // Waiting for `Channel/Label` confirms the lobby print has arrived before checking that
        // `duel` is missing from it.
        carol.Expect("Channel/Label");
        Assert.DoesNotContain(carol.Lines, l => l.Contains("RoomListing/Name: duel"));
        // `DU` in capitals still finds `duel`, so the search ignores case.
        carol.Send("type Search DU");
        carol.Expect("RoomListing/Name: duel", show: "Rooms");
        // Emptying the search makes sure the later absence of `duel` comes from the room closing,
        // not from a filter.
        carol.Send("type Search ");

        // Bob joins as the second player, which fills the room.
        Running bob = online.Copy("Bob", 2);
        bob.Send("click Online");
        bob.Expect("RoomListing/Name: duel", show: "Rooms");
        bob.Send("click Rooms/#0/Join");
        bob.Expect("PlayerListing/Name: Alice", show: "Players");

        // At two players the room closes and leaves the list.
        carol.Send("wait 1");
        // Carol's old lines still list `duel`, so they are dropped before the lobby is printed
        // again.
        carol.Clear();
        carol.Send("show LobbyScreen");
        carol.Expect("Channel/Label");
        Assert.DoesNotContain(carol.Lines, l => l.Contains("RoomListing/Name: duel"));
    }

    [Fact]
    public void TheRoomListsBothPlayersAndStartsOnlyWhenBothAreReady()
    {
        using var online = new Online();
        Running alice = online.Copy("Alice", 1);
        alice.Send("click Online");
        alice.Expect("Joined Lobby", show: "Notification");
        // Alice marks herself ready alone, which only brings the wait-for-second-player notice.
        alice.Send("type RoomName duel", "click CreateRoom", "wait 1", "click Players/#0/Ready");
        alice.Expect("Please, wait for second player", show: "Notification");

        Running bob = online.Copy("Bob", 2);
        bob.Send("click Online");
        bob.Expect("RoomListing/Name: duel", show: "Rooms");
        bob.Send("click Rooms/#0/Join");
        bob.Expect("PlayerListing/Name: Alice", show: "Players");
        bob.Send("wait 1", "show RoomScreen");
        // Keeps only lines from Bob's room screen, in print order, so `IndexOf` can compare where
        // each listing appears.
        string[] bobRoom = bob.Lines.Where(l => l.StartsWith("Canvas/RoomScreen/")).ToArray();
        // Alice, the creator, must be listed before Bob.
        Assert.True(System.Array.IndexOf(bobRoom, "Canvas/RoomScreen/Players/PlayerListing/Name: Alice") < System.Array.IndexOf(bobRoom, "Canvas/RoomScreen/Players/PlayerListing/Name: Bob"));
        // Bob is not the master, so no Start label is printed for him.
        Assert.DoesNotContain("Canvas/RoomScreen/Start/Label: Start", bobRoom);
        // Exactly one line ends with a Ready button label.
        Assert.Single(bobRoom.Where(l => l.EndsWith("Ready/Label: Ready")));

        alice.Send("click Start");
        // Starting with only Alice ready is refused with a notice.
        alice.Expect("Cannot start game", show: "Notification");
        // One Right click on Bob's row changes his deck, which Alice then sees as `Gorrah` before
        // his ready text.
        bob.Send("click Players/#1/Right", "click Players/#1/Ready");
        alice.Expect("PlayerListing/Deck: Gorrah", show: "Players");
        alice.Expect("ReadyText: Ready", show: "Players");
    }

    [Fact]
    public void TheMatchRunsTheSameOnBothCopies()
    {
        using var online = new Online();
        var (alice, bob) = online.Match();
        alice.Expect("Player1Hand/CardSlot/", 10, "Player1Hand");
        bob.Expect("Player1Hand/CardSlot/", 10, "Player1Hand");

        // Six rounds in which both copies get the same drag and D6 click, without any check of
        // whose turn it is.
        for (int i = 0; i < 6; i++)
        {
            alice.Send("drag Player1Hand/#0/#0 Centre", "wait 1", "click Buttons/D6", "wait 1");
            bob.Send("drag Player1Hand/#0/#0 Centre", "wait 1", "click Buttons/D6", "wait 1");
        }
        alice.Send("wait 10");
        bob.Send("wait 10");
        // Blocks the test thread for 16 s so the queued commands and `wait 10` can finish before
        // output is cleared.
        System.Threading.Thread.Sleep(16000);
        alice.Clear();
        bob.Clear();
        alice.Send("show PlayfieldScreen/BottomPortraitBackground", "show PlayfieldScreen/TopPortraitBackground", "show Centre");
        bob.Send("show PlayfieldScreen/BottomPortraitBackground", "show PlayfieldScreen/TopPortraitBackground", "show Centre");
        // The lines are matched on the name and read by their last space-separated word, the shown
        // value.
        string aliceHealth = alice.Expect("Player1Health/Value"), aliceOpponent = alice.Expect("Player2Health/Value");
        string bobHealth = bob.Expect("Player1Health/Value"), bobOpponent = bob.Expect("Player2Health/Value");
        // Each copy shows itself as Player1, so Alice's own health must equal what Bob shows for
        // his opponent, and the other way round.
        Assert.Equal(aliceHealth.Split(' ').Last(), bobOpponent.Split(' ').Last());
        Assert.Equal(aliceOpponent.Split(' ').Last(), bobHealth.Split(' ').Last());
        Assert.Equal(alice.Expect("Player1Shield/Value").Split(' ').Last(), bob.Expect("Player2Shield/Value").Split(' ').Last());
        // Sorting makes the comparison ignore the order in which each copy printed the centre
        // cards.
        string[] played = alice.Lines.Where(l => l.StartsWith("Canvas/PlayfieldScreen/Centre/")).OrderBy(l => l).ToArray();
        Assert.NotEmpty(played);
        Assert.Equal(played, bob.Lines.Where(l => l.StartsWith("Canvas/PlayfieldScreen/Centre/")).OrderBy(l => l).ToArray());
    }

    [Fact]
    public void TheOtherCopyRecordsTheCoinsItLoses()
    {
        using var online = new Online();
        var (alice, bob) = online.Match();
        bob.Expect("Player1Hand/CardSlot/", 10, "Player1Hand");
        // Bob, on Wizards, loses his first coin flip (Demons) with these seeds.
        for (int i = 0; i < 20 && !bob.Lines.Any(l => l.Contains("Coin: Demons")); i++)
        {
            alice.Send("drag Player1Hand/#0/#0 Centre", "wait 1", "click Buttons/D6", "wait 1");
            bob.Send("drag Player1Hand/#0/#0 Centre", "wait 1", "click Buttons/D6", "wait 1");
            System.Threading.Thread.Sleep(4000);
        }
        System.Threading.Thread.Sleep(3000);
        // Alice leaving hands Bob the win, which makes his copy save its stats.
        alice.Send("click ExitMatch");
        bob.Expect("GameOverScreen/Board/Player1Victory", 30, "GameOverScreen");
        // Matched as raw JSON text in Bob's own data folder, so the count must be written as
        // exactly 1.
        Assert.Contains("\"totalCoinsLost\":1", System.IO.File.ReadAllText(System.IO.Path.Combine(bob.Data, "Stats.dat")));
    }
}

public class OnlineLeavingTests
{
    [Fact]
    public void TheMasterLeavingTheRoomSendsTheOtherOutToo()
    {
        using var online = new Online();
        var (alice, bob) = online.Room();
        // Alice created the room, so her leaving must return both copies to the lobby.
        alice.Send("click Leave");
        alice.Expect("Canvas/LobbyScreen/NewRoom/CreateRoom/Label", 10, "LobbyScreen");
        bob.Expect("Canvas/LobbyScreen/NewRoom/CreateRoom/Label", 10, "LobbyScreen");
    }

    [Fact]
    public void LeavingTheMatchByTheMenuGivesTheOtherTheWin()
    {
        using var online = new Online();
        var (alice, bob) = online.Match();
        // After 2 s Alice exits through the menu; Bob is told and wins, while Alice returns to the
        // main screen.
        alice.Send("wait 2", "click ExitMatch");
        bob.Expect("Other player left the game", 20, "Notification");
        bob.Expect("GameOverScreen/Board/Player1Victory", 20, "GameOverScreen");
        alice.Expect("Canvas/MainScreen/Play/Label", 10, "MainScreen");
    }

    [Fact]
    public void AnOpponentWhoQuitsIsAwaitedSixtySecondsThenConcedes()
    {
        using var online = new Online();
        var (alice, bob) = online.Match();
        bob.Send("wait 2");
        System.Threading.Thread.Sleep(3000);
        // Killing Alice's process drops her connection without a leave message.
        alice.Dispose();
        // A timer at 58 shows the countdown is running; the 80 s limit below covers the full
        // sixty-second wait.
        bob.Expect("WaitingScreen/Timer: 58", 20, "WaitingScreen");
        bob.Expect("GameOverScreen/Board/Player1Victory", 80, "GameOverScreen");
    }

    [Fact]
    public void ADroppedConnectionRetriesThenGoesToTheMainScreen()
    {
        using var online = new Online();
        var (alice, bob) = online.Match();
        System.Threading.Thread.Sleep(3000);
        // Stopping the relay cuts both copies off; Bob times out, waits with the timer from 60,
        // and then falls back to the main screen.
        online.Relay.Dispose();
        bob.Expect("Disconnected: ClientTimeout", 20, "Notification");
        bob.Expect("WaitingScreen/Timer: 60", 20, "WaitingScreen");
        bob.Expect("Canvas/MainScreen/Play/Label", 80, "MainScreen");
    }
}
