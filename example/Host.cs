// The engine's part for the scene: frames, pointer events, keys, button clicks and trigger contacts,
// one typed command a line, and the screen as text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Turns each typed line into one engine step or event for the Scene it builds, and prints its
/// answers to standard output; a line it cannot read is reported rather than thrown.
/// </summary>
public class Host
{
    public readonly Scene scene = new Scene();
    /// <summary>
    /// Names accepted by the click command, each bound to a scene handler when Host is built.
    /// </summary>
    readonly Dictionary<string, Action> buttons;

    public Host()
    {
        buttons = new Dictionary<string, Action>
        {
            ["glyph"] = scene.baby.GlyphPress,
            ["sleep"] = scene.baby.sleepingButton,
            ["connect"] = scene.googlePlay.OnConnectClick,
            ["leaderboard"] = scene.googlePlay.OnLeaderboardClick,
            ["buy"] = scene.purchaseManager.BuyRemovingAds,
        };
    }

    public void Run(string line)
    {
        // Runs of spaces count as one, so "frames  3" equals "frames 3". An empty line gives no
        // words, so FirstOrDefault gives null, no case matches and the default answers.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case "frames":
                    // Each frame is a fixed sixtieth of a second before the time scale, so "frames
                    // 120" plays two seconds at timeScale 1. A count of zero or less plays none.
                    for (int i = int.Parse(words[1]); i > 0; i--)
                    {
                        Engine.Frame(1f / 60);
                    }
                    break;
                case "down":
                    scene.joystick.OnPointerDown(Pointer(words));
                    break;
                case "drag":
                    scene.joystick.OnDrag(Pointer(words));
                    break;
                case "up":
                    // The release position is never read, so up takes no coordinates.
                    scene.joystick.OnPointerUp(new PointerEventData());
                    break;
                case "axis":
                    Input.SetAxis("Horizontal", Number(words[1]));
                    Input.SetAxis("Vertical", Number(words[2]));
                    break;
                // An unknown button name fails the guard and falls to the default answer. A bare
                // "click" throws IndexOutOfRangeException on words[1] and is reported as
                // unreadable.
                case "click" when buttons.ContainsKey(words[1]):
                    buttons[words[1]]();
                    break;
                case "touch":
                    Touch(words[1], words[2]);
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("No such command: " + line);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // Only a missing argument or a number that does not parse lands here. Any other
            // exception from the game's scripts still leaves Run.
            Console.WriteLine("Cannot read: " + line);
        }
    }

    void Touch(string a, string b)
    {
        GameObject first = Find(a), second = Find(b);
        if (first == null || second == null)
        {
            Console.WriteLine("No active object named " + (first == null ? a : b));
        }
        else
        {
            Engine.Touch(first, second);
        }
    }

    /// <summary>
    /// Objects are searched in creation order, skipping inactive and destroyed ones, so when two
    /// active objects share a name the earlier one wins.
    /// </summary>
    public static GameObject Find(string name)
    {
        return Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    void Show()
    {
        foreach (GameObject o in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Transform t = o.transform;
            string line = o.name + " " + Xy(t.position);
            // Rotation and scale are added only when they differ from their defaults, so most
            // lines hold just the name and position.
            if (t.rotation.eulerAngles.z != 0)
            {
                line += " rotation " + Number(t.rotation.eulerAngles.z);
            }
            if (t.localScale.x != 1 || t.localScale.y != 1)
            {
                line += " scale " + Xy(t.localScale);
            }
            Text text = o.GetComponent<Text>();
            if (text != null)
            {
                line += " text \"" + text.text + "\"";
            }
            Console.WriteLine(line);
        }
        // One closing line after all the objects gives the camera zoom and the time scale.
        Console.WriteLine("orthographicSize " + Number(scene.camera.orthographicSize) + ", timeScale " + Number(Time.timeScale));
    }

    static PointerEventData Pointer(string[] words)
    {
        return new PointerEventData { position = new Vector2(Number(words[1]), Number(words[2])) };
    }

    /// <summary>
    /// Both directions use the invariant culture, so the decimal sign is always a dot. Output keeps
    /// at most two decimals: 1/3 prints as 0.33, and 2 prints as 2.
    /// </summary>
    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);
    static string Number(float value) => value.ToString("0.##", CultureInfo.InvariantCulture);
    /// <summary>
    /// Only x and y are printed; z is dropped.
    /// </summary>
    static string Xy(Vector3 v) => "(" + Number(v.x) + ", " + Number(v.y) + ")";
}
