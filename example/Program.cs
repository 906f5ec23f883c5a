using System;

/// <summary>
/// Starts the game on the console: builds the scene, then reads one command a line and prints what
/// the screens show. Saved progress goes to the file SKATE_SAVE names (default skate-save.txt), so
/// a second start continues it. --dev starts a development build.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string save = Environment.GetEnvironmentVariable("SKATE_SAVE") ?? "skate-save.txt";
        Player player = new Player(save, Array.IndexOf(args, "--dev") >= 0);
        Console.WriteLine(player.Show());
        string line;
        while (!player.quit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine(player.Execute(line));
        }
        if (!player.quit)
        {
            player.Quit();
        }
    }
}
