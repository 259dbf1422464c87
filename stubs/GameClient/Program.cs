// Stand-in for the game client (Game.exe): it records the arguments it was started with in
// game_args.txt beside itself and on the console, then exits.
using System;
using System.IO;

static class GameClient
{
    static void Main(string[] args)
    {
        string line = string.Join(" ", args);
        Console.WriteLine("game client started: " + line);
        File.WriteAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "game_args.txt"), line);
    }
}
