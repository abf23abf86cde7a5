using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine's state is static, as in one running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the example's scenes from fresh prefs, with the example's own commands.
/// </summary>
public abstract class Play
{
    readonly StringWriter output = new StringWriter();

    protected Play()
    {
        Scenes.Register();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Player.quit = false;
        Console.SetOut(output);
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>What was printed since the last call.</summary>
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static GameObject Find(string name)
    {
        return Player.objects.First(o => o.name == name);
    }

    protected static bool Active(string name)
    {
        return Player.objects.Any(o => o.name == name && o.activeInHierarchy);
    }

    protected static string Text(string name)
    {
        return Find(name).GetComponent<Text>().text;
    }

    protected static T Script<T>()
    {
        return Player.All<T>().Single();
    }

    /// <summary>The numbers of the active children of ParkingPoints.</summary>
    protected static int[] ParkingShown()
    {
        return Enumerable.Range(1, 20).Where(i => Active("Parking" + i)).ToArray();
    }
}
