using System;
using UnityEngine;

/// <summary>
/// Starts the game and reads commands from standard input, one a line. The optional first
/// argument names a file that keeps PlayerPrefs between runs.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        string prefs = args.Length > 0 ? args[0] : null;
        if (prefs != null)
            PlayerPrefs.Load(prefs);
        Host.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                if (!Host.Execute(line))
                    break;
            }
            catch (ArgumentException e)
            {
                Engine.FlushLog();
                Console.WriteLine("error: " + e.Message);
            }
        }
        Engine.FlushLog();
        if (prefs != null)
            PlayerPrefs.Save(prefs);
    }
}
