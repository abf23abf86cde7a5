// The host's part that the Unity player does: starts the game at "Splash" and plays it from typed
// commands, one a line, until quit or the end of input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Scenes must be registered before Load, which calls the named builder straight from the
    /// dictionary. Each input line runs on its own, so a malformed command only prints its
    /// exception message and the next line is read.
    /// </summary>
    static void Main()
    {
        Scenes.Register();
        Player.Load("Splash");
        string line;
        // Quit is checked before each read, so a quit command or a script's Application.Quit ends
        // the loop without reading more input.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Run(line);
            }
            catch (Exception e)
            {
                Console.WriteLine("can't read " + line + ": " + e.Message);
            }
        }
    }

    public static void Run(string line)
    {
        // Splits into at most the command and everything after it, e.g. "key Escape" gives ["key",
        // "Escape"]; a blank line gives no words, so the switch sees null and does nothing.
        string[] words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            // Seconds are rounded to whole frames: "wait 1" runs 50 frames, while "wait 0.01"
            // gives 0.5, which Math.Round takes to 0, so no frame runs.
            case "wait":
                // Game time in frames of 0.02 s.
                for (int i = (int)Math.Round(double.Parse(arg, CultureInfo.InvariantCulture) / 0.02); i > 0 && !Player.quit; i--)
                {
                    Player.Frame();
                }
                break;
            case "key":
                Player.Press(Enum.Parse<KeyCode>(arg));
                break;
            case "touch":
                GameObject target = Player.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == arg);
                if (target == null)
                {
                    Console.WriteLine("no active " + arg);
                }
                else
                {
                    // The object's world position serves as the screen point that the stub
                    // camera's ray starts from.
                    Player.Touch(target.transform.position);
                }
                break;
            case "look":
                Look();
                break;
            case "quit":
                Player.quit = true;
                break;
            default:
                Click(words[0], arg);
                break;
        }
    }

    // A UI button's On Click: a public method of the active script of that type, then one frame.
    static void Click(string command, string arg)
    {
        string[] names = command.Split('.');
        // Only scripts on active objects are searched, so a script whose object is still inactive
        // cannot answer. The command has the form Type.Method, e.g.
        // "VehicleSelection.SelectVehicle 2".
        MonoBehaviour script = Player.All<MonoBehaviour>().FirstOrDefault(b => b.GetType().Name == names[0]);
        MethodInfo method = names.Length == 2 ? script?.GetType().GetMethod(names[1]) : null;
        if (method == null)
        {
            Console.WriteLine("nothing active answers " + command);
            return;
        }
        // At most one argument is passed, converted to the first parameter's type, so "2" becomes
        // the int 2.
        object[] args = arg == null ? new object[0]
            : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
        Player.Send(script, method.Name, args);
        // One frame follows so that Start, updates, coroutines and any scene load the method asked
        // for take effect before the next command.
        Player.Frame();
    }

    static void Look()
    {
        Console.WriteLine("scene " + Player.scene);
        foreach (GameObject o in Player.objects.Where(o => o.activeInHierarchy))
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Rigidbody body = o.GetComponent<Rigidbody>();
            Console.WriteLine("  " + o.name + (text == null ? "" : " \"" + text.text + "\"")
                + (image == null ? "" : " alpha " + image.color.a) + (body == null ? "" : " at " + body.transform.position));
        }
    }
}
