using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;

/// <summary>
/// The start: plays Unity's part for the game's scripts. Commands come one a line on stdin.
/// </summary>
static class Program
{
    static int Main(string[] args)
    {
        var session = new HostSession();
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--seed": session.Seed = int.Parse(args[++i]); break;
                case "--data": session.DataPath = Path.GetFullPath(args[++i]); break;
                case "--server": session.Server = args[++i]; break;
                case "--realtime": session.Realtime = true; break;
                default: Console.WriteLine("unknown option " + args[i]); return 2;
            }
        }
        session.Start();
        if (!session.Realtime)
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (!session.Execute(line)) break;
            }
            return 0;
        }
        // In real time the game runs on while it waits for the next command.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();
        while (!lines.IsCompleted)
        {
            if (lines.TryTake(out string command))
            {
                if (!session.Execute(command)) break;
            }
            else session.Frame();
        }
        return 0;
    }
}
