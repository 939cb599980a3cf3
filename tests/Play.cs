using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene as the example does, with fresh prefs, and plays typed lines as a player would.
/// </summary>
public abstract class Play
{
    protected static void Start(int scene)
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Program.Start(scene);
    }

    /// <summary>Runs the lines and returns what the game and its services printed.</summary>
    protected static string Do(params string[] lines)
    {
        var printed = new StringWriter();
        var console = Console.Out;
        Console.SetOut(printed);
        try
        {
            foreach (var line in lines)
                Program.Command(line);
        }
        finally
        {
            Console.SetOut(console);
        }
        return printed.ToString();
    }

    protected static bool Shown(string name) => GameObject.Find(name) != null;
}
