// The console player: does the engine's part. It builds the main scene, then runs frames and button
// presses from the commands typed on standard input (see README.md).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// One frame is 0.02 seconds of game time; wait runs as many of these as fit its seconds.
    /// </summary>
    const double FrameTime = 0.02;

    public static void Main()
    {
        MainScene.Build();
        // One frame runs before any input, so start-up code has run by the first command.
        Host.RunFrame(FrameTime);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            try
            {
                // Blank lines are skipped; a false from Run returns at once, past the quit steps
                // below.
                if (words.Length > 0 && !Run(words))
                {
                    return;
                }
            }
            catch (Exception e)
            {
                // A failing command, such as one with too few words or an unknown name, only
                // prints its message; reading goes on.
                Console.WriteLine("error: " + e.Message);
            }
        }
        // At the end of input the game is told to quit and one more frame lets that take effect.
        Application.Quit();
        Host.RunFrame(FrameTime);
    }

    /// <summary>Runs one command; false once the game has quit.</summary>
    static bool Run(string[] words)
    {
        switch (words[0])
        {
            case "click":
                Click(Host.Find(words[1]) ?? throw new ArgumentException("no object " + words[1]), words[2], words.Skip(3).ToArray());
                return true;
            case "key":
                Host.PressKey(Enum.Parse<KeyCode>(words[1]));
                return true;
            case "wait":
                // The half-frame margin rounds to whole frames: wait 0.1 gives a limit of 0.09, so
                // frames run at 0 and 0.02 through 0.08, five in all.
                for (double waited = 0; waited < double.Parse(words[1]) - FrameTime / 2; waited += FrameTime)
                {
                    if (!Host.RunFrame(FrameTime))
                    {
                        return false;
                    }
                }
                return true;
            case "text":
                // With a name, that object's open state comes first and only Text objects under it
                // are listed; a closed root lists none.
                GameObject root = words.Length > 1 ? Host.Find(words[1]) ?? throw new ArgumentException("no object " + words[1]) : null;
                if (root != null)
                {
                    Console.WriteLine(root.name + ": " + (root.activeInHierarchy ? "open" : "closed"));
                }
                foreach (GameObject gameObject in GameObject.all.Where(g => g.activeInHierarchy && g.GetComponent<Text>() != null && (root == null || Under(g, root))))
                {
                    Console.WriteLine(gameObject.name + ": " + gameObject.GetComponent<Text>().text.Replace("\n", "\n  "));
                }
                return true;
            case "push":
                // Extra words become data keys with empty values; with no extra words the data is
                // null.
                OneSignal.Receive(words[1], words.Length > 2 ? words.Skip(2).ToDictionary(k => k, k => (object)string.Empty) : null);
                return true;
            case "quit":
                Application.Quit();
                return Host.RunFrame(FrameTime);
            default:
                throw new ArgumentException("unknown command " + words[0]);
        }
    }

    static bool Under(GameObject gameObject, GameObject root)
    {
        return gameObject == root || (gameObject.transform.parent != null && Under(gameObject.transform.parent.gameObject, root));
    }

    /// <summary>What a button does: calls the public method of that name on the object or one of
    /// its components, with the argument converted to the parameter's type.</summary>
    static void Click(GameObject target, string methodName, string[] args)
    {
        // The object comes first, then its components; the first public method with that name and
        // argument count wins.
        foreach (object owner in new object[] { target }.Concat(target.components))
        {
            MethodInfo method = owner.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            if (method != null)
            {
                object[] values = method.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray();
                // Exceptions from the method come through unwrapped, so Main prints their own
                // message.
                method.Invoke(method.IsStatic ? null : owner, BindingFlags.DoNotWrapExceptions, null, values, null);
                return;
            }
        }
        throw new ArgumentException("no method " + methodName + " on " + target.name);
    }
}
