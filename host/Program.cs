using System;
using System.IO;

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
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!session.Execute(line)) break;
        }
        return 0;
    }
}
