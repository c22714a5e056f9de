using System;
using System.IO;

/// <summary>
/// The start: builds Home, then reads typed lines (click NAME, drag X Y, key escape, wait SECONDS,
/// show, where NAME) until the input ends or the game quits.
/// Options: --data DIR keeps the save there; --fresh starts with a new, empty save folder;
/// --online builds Game as an online scene with a second, remote player.
/// </summary>
static class Program
{
    static void Main(string[] args)
    {
        string data = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "plane-game");
        bool online = false;
        for (int i = 0; i < args.Length; i++)
        {
            if (args[i] == "--data" && i + 1 < args.Length) data = args[++i];
            else if (args[i] == "--fresh") data = Path.Combine(Path.GetTempPath(), "plane-game-" + Guid.NewGuid().ToString("N"));
            else if (args[i] == "--online") online = true;
        }
        GameHost host = new GameHost(data, online);
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Command(line);
    }
}
