/*
 * Drives the game from text commands. Start resets the engine host, lets a caller configure the
 * device, registers the scenes, loads build index 0 and advances one step. Execute picks a command
 * by its first word and its word count. After a click, send or net command, and after a failed
 * command, it steps the engine once. A wait command runs the engine itself, and show and unknown
 * lines return without stepping. Exceptions from game code are printed and collected in
 * EngineHost.Errors rather than ending the run.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// The host's events, one line each: click NAME, send NAME METHOD [ARG...], wait SECONDS, show NAME,
/// net on|off. A line that it can't follow prints why.
/// </summary>
public static class Host
{
    /// <summary>Starts the player afresh; configure sets up the device before the title loads.</summary>
    public static void Start(Action configure = null)
    {
        EngineHost.Reset();
        configure?.Invoke();
        Scenes.Register();
        EngineHost.LoadScene(0);
        EngineHost.Step();
    }

    public static void Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces count as one separator, and a blank line
        // gives no words and returns before any step. For example "send Player Fire 1 2" gives
        // five words, and Send receives the arguments 1 and 2.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            switch (words[0])
            {
                case "click" when words.Length == 2: Click(Find(words[1])); break;
                case "send" when words.Length >= 3: Send(Find(words[1]), words[2], words.Skip(3).ToArray()); break;
                // Invariant culture makes "0.5" parse the same under any system locale; a word
                // such as "abc" raises FormatException, which is caught below.
                case "wait" when words.Length == 2: EngineHost.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); return;
                case "show" when words.Length == 2: Show(Find(words[1])); return;
                case "net" when words.Length == 2 && (words[1] == "on" || words[1] == "off"):
                    Application.internetReachability = words[1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
                    break;
                default: Console.WriteLine("? unknown line: " + line); return;
            }
        }
        catch (HostException e) { Console.WriteLine("? " + e.Message); }
        catch (FormatException) { Console.WriteLine("? not a number: " + line); }
        // Reached after click, send and net, and also after a caught error, so the engine advances
        // once for each such line.
        EngineHost.Step();
    }

    class HostException : Exception
    {
        public HostException(string message) : base(message) { }
    }

    static GameObject Find(string name) => EngineHost.FindByName(name) ?? throw new HostException("no object " + name);

    static void Click(GameObject go)
    {
        Button button = go.GetComponent<Button>() ?? throw new HostException(go.name + " is no button");
        // An inactive or non-interactable button is refused instead of invoked.
        if (!go.activeInHierarchy || !button.interactable) throw new HostException(go.name + " can't be pressed now");
        Guard(button.onClick.Invoke);
    }

    static void Send(GameObject go, string method, string[] args)
    {
        bool found = false;
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            MethodInfo m = EngineHost.Find(script.GetType(), method, args.Length);
            if (m == null) continue;
            ParameterInfo[] parameters = m.GetParameters();
            // Arguments are converted before Guard runs, so a bad number surfaces as
            // FormatException in Execute and not as a game error.
            object[] values = args.Select((a, i) => Convert(a, parameters[i].ParameterType)).ToArray();
            // Every script on the object that has a matching method is called, and found is set
            // even when the call threw.
            Guard(() => m.Invoke(script, values));
            found = true;
        }
        if (!found) throw new HostException("no " + method + " with " + args.Length + " arguments on " + go.name);
    }

    static object Convert(string word, Type type)
    {
        if (type == typeof(int)) return int.Parse(word, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return float.Parse(word, CultureInfo.InvariantCulture);
        if (type == typeof(bool)) return bool.Parse(word);
        if (type == typeof(string)) return word;
        // Any other parameter type reads the word as an object name: a Vector3 becomes that
        // object's position, and other types take its first component of that type.
        GameObject go = Find(word);
        if (type == typeof(GameObject)) return go;
        if (type == typeof(Vector3)) return go.transform.position;
        return go.GetComponents<Component>().FirstOrDefault(type.IsInstanceOfType) ?? throw new HostException(word + " has no " + type.Name);
    }

    static void Guard(Action action)
    {
        // Reflection wraps exceptions in TargetInvocationException, so the inner one is reported;
        // a HostException passes through to Execute.
        try { action(); }
        catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); EngineHost.Errors.Add(e.InnerException); }
        catch (Exception e) when (!(e is HostException)) { Console.WriteLine("Exception: " + e); EngineHost.Errors.Add(e); }
    }

    static void Show(GameObject go)
    {
        Console.WriteLine(go.name + (go.activeInHierarchy ? " is shown" : " is hidden"));
        foreach (Text text in go.GetComponentsInChildren<Text>()) Console.WriteLine("  " + text.name + ": " + text.text);
        foreach (TextMeshPro text in go.GetComponentsInChildren<TextMeshPro>()) Console.WriteLine("  " + text.name + ": " + text.text);
    }
}
