using System;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        Commands.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!Commands.quit && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line);
        }
    }
}
