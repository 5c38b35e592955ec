// The host's part (the engine is not here): registers the scene builders, loads MainMenu or the
// scene named as the argument, then runs the commands typed on standard input, one a line.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

public static class Program
{
    public static void Main(string[] args)
    {
        // The loop ends when the game raises Application.quitting, which sets this flag, or when
        // standard input ends and ReadLine returns null.
        var quit = false;
        Application.quitting += () => quit = true;
        Scenes.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            // Text from the first '#' on is dropped and repeated spaces give no empty words, so a
            // blank or comment-only line has no words and is skipped.
            var words = line.Split('#')[0].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0) Run(words);
        }
    }

    /// <summary>hold KEY[+KEY...] SECONDS, press KEY, wait SECONDS, send PATH FUNCTION, show PATH,
    /// load SCENE.</summary>
    public static void Run(params string[] words)
    {
        switch (words[0])
        {
            case "hold":
                // Every key is pressed before the wait and released after it, then one more frame
                // runs: "hold d+leftShift 1" gives 60 frames with both held and one without.
                var keys = words[1].Split('+');
                foreach (var k in keys) Keyboard.current.Press(k);
                Wait(words[2]);
                foreach (var k in keys) Keyboard.current.Release(k);
                Engine.RunFrame();
                break;
            case "press":
                Keyboard.current.Press(words[1]);
                Engine.RunFrame();
                Keyboard.current.Release(words[1]);
                Engine.RunFrame();
                break;
            case "wait":
                Wait(words[1]);
                break;
            case "send":
                // The words between the command and the last one form the path, so "send Main
                // Camera X" finds "Main Camera"; if Find returns null, no message is sent.
                Find(string.Join(" ", words.Skip(1).Take(words.Length - 2)))?.SendMessage(words[words.Length - 1]);
                break;
            case "show":
                Show(Find(string.Join(" ", words.Skip(1))));
                break;
            case "load":
                Engine.LoadScene(words[1]);
                break;
            default:
                Console.WriteLine("Unknown command: " + words[0]);
                break;
        }
    }

    static void Wait(string seconds)
    {
        // Parsed with the invariant culture, so "0.1" reads the same everywhere; the count is
        // round(seconds × 60): "wait 0.1" runs 6 frames, "wait 1.3" runs 78.
        for (int i = 0; i < Math.Round(double.Parse(seconds, CultureInfo.InvariantCulture) * 60); i++) Engine.RunFrame();
    }

    /// <summary>A root object that is active, then its children by path, inactive ones too.</summary>
    public static GameObject Find(string path)
    {
        // Splits only at the first '/': "Canvas/InGame/Interaction" gives the root "Canvas" and
        // the rest "InGame/Interaction", which transform.Find walks.
        var names = path.Split(new[] { '/' }, 2);
        var root = GameObject.Find(names[0]);
        var found = root && names.Length > 1 ? root.transform.Find(names[1])?.gameObject : root;
        if (!found) Console.WriteLine("Not found: " + path);
        return found;
    }

    static void Show(GameObject g)
    {
        if (!g) return;
        Console.WriteLine(g.name + ": active=" + g.activeSelf + " position=" + g.transform.position + " rotation=" + g.transform.localEulerAngles);
        foreach (var c in g.GetComponents<Component>().Where(c => c is not Transform))
        {
            // Members declared on Component or UnityEngine.Object are left out; of the rest only
            // fields and parameterless properties are printed, since methods and indexers reach
            // continue.
            var members = c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object));
            foreach (var m in members)
            {
                object value;
                if (m is FieldInfo f) value = f.GetValue(c);
                else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0) value = p.GetValue(c);
                else continue;
                if (value is UnityEngine.Events.UnityEvent) continue;
                // Any collection other than a string prints its items, e.g. two strings as [a, b].
                if (value is IEnumerable list && value is not string) value = "[" + string.Join(", ", list.Cast<object>()) + "]";
                Console.WriteLine("  " + c.GetType().Name + "." + m.Name + " = " + value);
            }
        }
    }
}
