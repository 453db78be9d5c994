/*
 * Starts the relay and copies of the game as separate `dotnet` processes and drives them only
 * through their standard input and output. `Running` launches a dll from the test output folder
 * and gathers every output line under a lock. Its `Expect` polls those lines and can keep
 * re-sending a `show` command so the copy prints that part of its screen again. `Online` finds a
 * free loopback port, starts the relay there and waits for it to report `listening`. Each `Copy`
 * then gets its own temp data folder and that address. `Match` calls `Room` first, and disposing
 * `Online` stops every copy and then the relay.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>A program of the build (the relay or a copy of the game) run as its own process.</summary>
class Running : IDisposable
{
    readonly Process process;
    /// <summary>
    /// Filled by the output reader thread while tests read it, so every access locks on the list
    /// itself.
    /// </summary>
    readonly List<string> lines = new List<string>();

    public Running(string dll, string arguments)
    {
        // The dll is resolved against the test output folder, so the built programs must sit next
        // to the tests; arguments are appended unquoted after one space.
        var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, dll) + " " + arguments)
        {
            RedirectStandardInput = true, RedirectStandardOutput = true, UseShellExecute = false
        };
        process = Process.Start(start);
        // Runs on a reader thread; a null `Data` marks the end of the stream and is dropped.
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        // Without this call `OutputDataReceived` never fires and `Lines` stays empty.
        process.BeginOutputReadLine();
    }

    /// <summary>
    /// Returns a snapshot copy, so callers can enumerate it while new lines keep arriving.
    /// </summary>
    public string[] Lines { get { lock (lines) return lines.ToArray(); } }

    /// <summary>A copy's data folder.</summary>
    public string Data;

    public void Send(params string[] commands)
    {
        foreach (string command in commands) process.StandardInput.WriteLine(command);
        // Flushing sends the commands at once instead of leaving them in the writer's buffer.
        process.StandardInput.Flush();
    }

    /// <summary>Waits until a line holds the text, asking `show` again every half second.</summary>
    public string Expect(string text, int seconds = 20, string show = null)
    {
        // Each pass checks every line gathered so far, then sends `show`, then sleeps 500 ms; with
        // 20 seconds that is about 40 checks. A line printed before the call also matches unless
        // `Clear` ran first.
        for (DateTime end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(500))
        {
            string found = Lines.FirstOrDefault(l => l.Contains(text));
            if (found != null) return found;
            if (show != null) Send("show " + show);
        }
        Assert.Fail("no line with '" + text + "' in:\n" + string.Join("\n", Lines.TakeLast(40)));
        return null;
    }

    /// <summary>
    /// Lets a following `Expect` or absence check see only output printed after this point.
    /// </summary>
    public void Clear() { lock (lines) lines.Clear(); }

    public void Dispose()
    {
        // `Kill(true)` ends the whole process tree, and the wait makes sure it has exited before
        // the caller goes on.
        if (!process.HasExited) process.Kill(true);
        process.WaitForExit();
    }
}

/// <summary>The relay and two copies of the game, each with its nickname in its data folder.</summary>
class Online : IDisposable
{
    public readonly string Address;
    public readonly Running Relay;
    public readonly List<Running> Copies = new List<Running>();

    public Online()
    {
        // Port 0 lets the OS choose a free port; the probe is stopped so the relay can bind that
        // port.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        Address = "127.0.0.1:" + port;
        // The relay takes host and port as two arguments, while the copies take the joined
        // `Address`.
        Relay = new Running("PhotonServer.dll", "127.0.0.1 " + port);
        // Blocks until the relay prints `listening`, so no copy starts before the relay is up.
        Relay.Expect("listening");
    }

    public Running Copy(string nick, int seed)
    {
        // A fresh folder per copy keeps its prefs and saved stats apart from other copies and
        // runs.
        string data = Directory.CreateTempSubdirectory("dw").FullName;
        File.WriteAllText(Path.Combine(data, "PlayerPrefs.txt"), "NickName=" + nick + "\n");
        var copy = new Running("Host.dll", "--realtime --server " + Address + " --seed " + seed + " --data " + data);
        copy.Data = data;
        Copies.Add(copy);
        return copy;
    }

    /// <summary>Alice creates a room and Bob joins it; both see both listings.</summary>
    public (Running alice, Running bob) Room()
    {
        // Different seeds, 1 and 2, give the two copies different random streams.
        Running alice = Copy("Alice", 1), bob = Copy("Bob", 2);
        alice.Send("click Online");
        bob.Send("click Online");
        // Both must reach the lobby before Alice creates the room and Bob looks for it.
        alice.Expect("Joined Lobby", show: "Notification");
        bob.Expect("Joined Lobby", show: "Notification");
        alice.Send("type RoomName duel", "click CreateRoom");
        bob.Expect("Rooms/RoomListing/Name: duel", show: "Rooms");
        // Bob joins row `#0`, which is the `duel` room he has just seen listed.
        bob.Send("click Rooms/#0/Join");
        alice.Expect("PlayerListing/Name: Bob", show: "Players");
        bob.Expect("PlayerListing/Name: Alice", show: "Players");
        return (alice, bob);
    }

    /// <summary>Both ready, Bob with the Merlinus deck, and Alice, the master, starts the match.</summary>
    public (Running alice, Running bob) Match()
    {
        var (alice, bob) = Room();
        // Bob clicks Right three times on his own row `#1` to change his deck, then marks himself
        // ready.
        bob.Send("click Players/#1/Right", "click Players/#1/Right", "click Players/#1/Right", "click Players/#1/Ready");
        alice.Expect("Players/PlayerListing/ReadyText: Ready", show: "Players");
        alice.Send("click Players/#0/Ready", "wait 1", "click Start");
        // Up to 30 s on each copy for the opponent deck count to appear, which the test takes as
        // the sign that the match is dealt.
        alice.Expect("Player2Deck/Count: ", 30, "Player2Deck");
        bob.Expect("Player2Deck/Count: ", 30, "Player2Deck");
        return (alice, bob);
    }

    public void Dispose()
    {
        // Copies go first and the relay last.
        foreach (Running copy in Copies) copy.Dispose();
        Relay.Dispose();
    }
}
