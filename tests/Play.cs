using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a cleared engine and fresh prefs, builds scenes as the example does and plays
/// typed lines as a player would.
/// </summary>
public abstract class Play
{
    protected Play()
    {
        Host.Reset();
        PlayerPrefs.DeleteAll();
        Constant.instance.qudao = Constant.QuDaoType.HUAWEI;
        // This run has shown the remove-ads pauses already; the test of them clears these.
        GameManager.checkInapp = GameManager.checkInapp1 = 1;
    }

    protected static void Start(int scene) => Program.Start(scene);

    /// <summary>From the menu, the level button (or the endless one for 0) and the first frame.</summary>
    protected static string Ride(int level)
    {
        Start(1);
        return Do(level == 0 ? "call UI_Manager PlayEndless" : "call UI_Manager PlayLevel " + level, "wait 0.02");
    }

    protected static GameObject Bike => GameObject.Find("rigid_bike");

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

    /// <summary>The scene's object of that name, shown or hidden.</summary>
    protected static GameObject Any(string name) => Host.objects.First(g => g.name == name);

    protected static string TextOf(string name) => Any(name).GetComponent<Text>().text;

    protected static bool Pressable(string name) => GameObject.Find(name).GetComponent<Button>().interactable;
}
