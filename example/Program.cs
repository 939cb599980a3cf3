// The console host that does Unity's part: it builds the scenes, runs the frames and reads typed
// lines from standard input in place of touch and the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        if (args.Length > 0)
            Constant.instance.qudao = Enum.Parse<Constant.QuDaoType>(args[0], true);
        PlayerPrefs.Load("playerprefs.txt");
        Start(0);
        for (string line; !Host.quit && (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            try
            {
                Command(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e);
            }
        }
        PlayerPrefs.Save();
    }

    /// <summary>Builds the scene with this index, as the player does on launch.</summary>
    public static void Start(int scene)
    {
        Host.sceneNames = new[] { "Loading", "Menu", "Gameplay" };
        Host.build = Scenes.Build;
        Host.Load(scene);
    }

    public static void Command(string line)
    {
        var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "call":
                Call(words[1], words[2], words.Length > 3 ? words[3] : null);
                break;
            case "enter":
            case "leave":
                var message = words[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit";
                GameObject.Find(words[1]).SendMessage(message, GameObject.Find("rigid_bike").GetComponent<Collider>());
                break;
            case "pause":
            case "resume":
                Host.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "screen":
                Screen();
                break;
            case "quit":
                Host.quit = true;
                break;
        }
    }

    /// <summary>What a button, an animation event or a level object calls: a public method of the
    /// active component of that type.</summary>
    static void Call(string typeName, string methodName, string arg)
    {
        var type = typeof(GameManager).Assembly.GetTypes().First(t => t.Name == typeName);
        var method = type.GetMethod(methodName);
        var target = UnityEngine.Object.FindObjectOfType(type) ?? throw new InvalidOperationException("no active " + typeName);
        var args = method.GetParameters().Select(p => Convert.ChangeType(arg, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    static void Screen()
    {
        Console.WriteLine($"scene {SceneManager.GetActiveScene().name}, time scale {Time.timeScale}");
        foreach (var g in Host.objects.Where(g => g.activeSelf))
        {
            var line = "  " + g.name;
            if (g.GetComponent<Text>() is Text text)
                line += $" \"{text.text}\"";
            if (g.GetComponent<Button>() is Button button)
                line += button.interactable ? " [button]" : " [button, off]";
            if (g.GetComponent<Renderer>() is Renderer renderer && renderer.sharedMaterial.mainTexture)
                line += " skin " + renderer.sharedMaterial.mainTexture.name;
            if (g.GetComponent<Camera>() || g.GetComponent<TrafficCar>())
                line += " at " + g.transform.position;
            if (g.GetComponent<SmoothFollow>() is SmoothFollow follow)
                line += $", height {follow.topHeight:0.##}, distance {follow.topDistance:0.##}";
            if (g.GetComponent<Slider>() is Slider slider)
                line += $" {slider.value:0.#} of {slider.maxValue:0.#}";
            Console.WriteLine(line);
        }
        if (GameObject.Find("rigid_bike") is GameObject bike)
            Console.WriteLine($"bike at {bike.transform.position}");
    }
}
