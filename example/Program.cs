// The start: `Host [FILE]` runs the commands in FILE (or standard input) against the game;
// `Host --server PORT` runs the stand-in game server until standard input closes.
using System;
using System.IO;
using System.Linq;

static class Program
{
    static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "--server")
        {
            StandInGameServer server = StandInGameServer.Start(args.Length > 1 ? int.Parse(args[1]) : 8080);
            Console.WriteLine("[server] listening on 127.0.0.1:" + server.Port);
            while (Console.In.ReadLine() != null) { }
            server.Stop();
            return;
        }
        TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
        Host.Run(Lines(input));
    }

    static System.Collections.Generic.IEnumerable<string> Lines(TextReader input)
    {
        string line;
        while ((line = input.ReadLine()) != null) yield return line;
    }
}
