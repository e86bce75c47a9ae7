using System;

/// <summary>
/// Plays the engine's part: loads the title scene, then follows the host events read from standard
/// input, running the game between them.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Host.Execute(line);
        }
    }
}
