using System;
using UnityEngine;

// Starts at the menu, then runs one command a line until the input ends or the game quits.
public static class Program
{
    public static void Main()
    {
        Levels.Register();
        Commands.Run("load 1");
        string line;
        while (!Host.QuitCalled && (line = Console.ReadLine()) != null) Commands.Run(line);
        if (Host.QuitCalled) Console.WriteLine("quit");
    }
}
