// The start: plays the engine's part. It loads the first scene (TitleScreen, or --scene NAME) and
// runs the commands, one an argument, printing each load, sound, log line, address, error and quit.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    /// <summary>
    /// Returns 0 when Host recorded no errors during the run, and 1 otherwise.
    /// </summary>
    static int Main(string[] args)
    {
        Scenes.Register();
        Host.Output += Console.WriteLine;
        // The --scene option counts only when a name follows it. For example, "--scene Level2"
        // "wait 60" gives skip 2, loads Level2, then runs "wait 60". A lone "--scene" is treated
        // as a command.
        int skip = args.Length > 1 && args[0] == "--scene" ? 2 : 0;
        Host.Load(skip == 2 ? args[1] : "TitleScreen");
        foreach (string command in args.Skip(skip))
        {
            // Commands after a quit request are ignored.
            if (Host.QuitRequested) break;
            string[] words = command.Split(' ');
            string rest = command.Substring(words[0].Length).Trim();
            switch (words[0])
            {
                case "wait": Host.Step(int.Parse(rest)); break;
                case "hold":
                    // Every word between the command and the final count is the key. For example,
                    // "hold left shift 10" holds "left shift" for 10 steps.
                    string key = string.Join(" ", words.Skip(1).Take(words.Length - 2));
                    Host.Press(key);
                    Host.Step(int.Parse(words[^1]));
                    Host.Release(key);
                    break;
                case "mouse": Host.Mouse(float.Parse(words[1]), float.Parse(words[2])); break;
                case "click": Host.Click(); Host.Step(); break;
                case "touch":
                    string phase = words[^1] == "Stay" || words[^1] == "Exit" ? words[^1] : "Enter";
                    // Split(" /") consumes the second path's leading slash, which is why the next
                    // line puts it back. For example, "/Player/Character /MapObject/Spike Exit"
                    // gives "/Player/Character" and "/MapObject/Spike" with phase Exit.
                    string[] paths = (phase == "Enter" ? rest : rest.Substring(0, rest.Length - phase.Length).Trim()).Split(" /");
                    Host.Touch(Find(paths[0]), Find("/" + paths[1]), phase);
                    break;
                case "visible": Host.Visible(Find(rest), true); break;
                case "invisible": Host.Visible(Find(rest), false); break;
                case "type":
                    GameObject field = Find(words[1]);
                    // The text is everything after the path, spaces included. It goes to an
                    // InputField if the object has one, and otherwise to its Text.
                    string text = rest.Substring(words[1].Length).Trim();
                    if (field.GetComponent<InputField>() is InputField input) input.text = text;
                    else field.GetComponent<Text>().text = text;
                    break;
                case "send": Find(words[1]).SendMessage(words[2]); break;
                // Any other command is passed whole to Host.Tap.
                default: Host.Tap(command); break;
            }
        }
        return Host.Errors.Count == 0 ? 0 : 1;
    }

    /// <summary>
    /// Unlike Scenes.Find, this throws an error that names the path instead of returning null.
    /// </summary>
    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("no active object at " + path);
}
