// The host example: it does Unity's part for the game's scripts. It registers each scene's
// builder, loads Home, runs frames and reads typed commands, one a line:
//   tap OBJECT[#N] METHOD [ARG]   what a button's OnClick does
//   wait SECONDS                  runs frames for that long
//   back                          the phone's back key for one frame
//   look                          the active objects' texts and images
//   quit
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player
{
    public static void Main()
    {
        Start();
        string line;
        while (!Host.quit && (line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Command(line);
        }
    }

    public static void Start()
    {
        Scenes.Register();
        SceneManager.LoadScene("Home");
        Host.Run(1f);
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        switch (words[0])
        {
            case "tap" when words.Length > 2:
                Tap(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null);
                break;
            case "wait" when words.Length > 1:
                Host.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "back":
                Host.Back();
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("commands: tap OBJECT[#N] METHOD [ARG], wait SECONDS, back, look, quit");
                break;
        }
    }

    /// <summary>
    /// Calls METHOD on the first behaviour that has it, on the object or up its parents, as a
    /// button wired to it would. OBJECT#N names the Nth active object of that name.
    /// </summary>
    static void Tap(string objectName, string methodName, string arg)
    {
        string[] parts = objectName.Split('#');
        int order = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        GameObject target = Host.Objects().Where(g => g.name == parts[0]).ElementAtOrDefault(order - 1);
        if (target == null)
        {
            Console.WriteLine("no active object " + objectName);
            return;
        }
        Button button = target.GetComponent<Button>();
        if (button != null && !button.interactable)
        {
            Console.WriteLine(objectName + " is not interactable");
            return;
        }
        for (Transform at = target.transform; at != null; at = at.parent)
        {
            // A button may call a behaviour, or the object itself (SetActive).
            foreach (object behaviour in at.gameObject.GetComponents<MonoBehaviour>().Append<object>(at.gameObject))
            {
                MethodInfo method = behaviour.GetType().GetMethods()
                    .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == (arg == null ? 0 : 1));
                if (method != null)
                {
                    object[] args = arg == null ? new object[0] : new[] { Convert(arg, method.GetParameters()[0].ParameterType) };
                    Host.Call(behaviour, method, args);
                    return;
                }
            }
        }
        Console.WriteLine("no " + methodName + " on " + objectName);
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(GameObject))
        {
            return Host.Objects(true).FirstOrDefault(g => g.name == arg);
        }
        return type == typeof(string) ? arg : System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void Look()
    {
        foreach (GameObject g in Host.Objects())
        {
            Text text = g.GetComponent<Text>();
            Image image = g.GetComponent<Image>();
            if (text == null && image == null)
            {
                continue;
            }
            string line = g.name + ":";
            if (text != null)
            {
                line += " \"" + text.text + "\"";
            }
            if (image != null)
            {
                line += " [" + (image.sprite ? image.sprite.name + ", " : "") + image.color + "]";
            }
            Console.WriteLine(line);
        }
    }
}
