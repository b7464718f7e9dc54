/*
 * Runs the game without the Unity player. Run resets the engine, seeds Random if asked, registers
 * the scenes and loads scene 0, then reads one command a line until input ends or the game quits.
 * Each non-blank command is echoed after a prompt mark and handled by Execute, which drives
 * frames, keys, the mouse position and UI events, or prints the live objects through Screen.
 * Commands it cannot match get an unknown line.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The start: plays the Unity player's part. It registers the five scenes, loads the main menu and
// turns typed commands (one a line) into frames, keys, the pointer and clicks, and the frame into text.
public static class Program
{
    static TextWriter output;

    public static void Main(string[] args)
    {
        // An optional first argument is the seed, and a non-numeric one makes int.Parse throw.
        Run(Console.In, Console.Out, args.Length > 0 ? int.Parse(args[0]) : (int?)null);
    }

    public static void Run(TextReader input, TextWriter writer, int? seed = null)
    {
        output = writer;
        // The engine is reset before the writer and seed are set, and the seed is set before any
        // scene loads, so scene building already draws from the seeded generator.
        Engine.Reset();
        Engine.output = writer;
        if (seed.HasValue)
        {
            UnityEngine.Random.InitState(seed.Value);
        }
        Scenes.Register();
        Engine.LoadNow(0);
        string line;
        while (!Engine.quit && (line = input.ReadLine()) != null)
        {
            if (line.Trim().Length > 0)
            {
                writer.WriteLine("> " + line.Trim());
                Execute(line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
        }
    }

    static void Execute(string[] words)
    {
        string rest = string.Join(" ", words.Skip(1));
        if (words[0] is "click" or "hover" or "leave" or "slide")
        {
            // As Unity's EventSystem, a pointer event reaches only objects whose Start has run.
            Engine.RunStarts();
        }
        // A case whose when-guard fails, such as a click on a name with no matching live Button,
        // falls out of the switch to the unknown line.
        switch (words[0])
        {
            case "frames" when words.Length == 2 && int.TryParse(words[1], out int count):
                for (int i = 0; i < count && !Engine.quit; i++)
                {
                    Engine.Frame();
                }
                return;
            case "hold" when Key(rest, out KeyCode held):
                Input.SetKey(held, true);
                return;
            case "release" when Key(rest, out KeyCode released):
                Input.SetKey(released, false);
                return;
            // press holds the key for exactly one frame.
            case "press" when Key(rest, out KeyCode pressed):
                Input.SetKey(pressed, true);
                Engine.Frame();
                Input.SetKey(pressed, false);
                return;
            case "mouse" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Input.mousePosition = new Vector3(x, y);
                return;
            case "click" when Active<Button>(rest) is Button button:
                button.onClick.Invoke();
                return;
            case "hover" when Active<EventTrigger>(rest) is EventTrigger entered:
                entered.pointerEnter.Invoke();
                return;
            case "leave" when Active<EventTrigger>(rest) is EventTrigger left:
                left.pointerExit.Invoke();
                return;
            // The last word is the value and all the words in between form the name, so names may
            // contain spaces: slide volume Slider 0.5 sets the object named volume Slider to 0.5.
            case "slide" when words.Length >= 3 && Active<Slider>(string.Join(" ", words.Skip(1).SkipLast(1))) is Slider slider
                && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out float value):
                slider.value = value;
                return;
            case "screen":
                Screen();
                return;
        }
        output.WriteLine("unknown: " + string.Join(" ", words));
    }

    /// <summary>
    /// Enum.TryParse also accepts numbers such as 32, so the name must also match a KeyCode name,
    /// ignoring case. None is refused.
    /// </summary>
    static bool Key(string name, out KeyCode key) => Enum.TryParse(name, true, out key) && key != KeyCode.None
        && Enum.GetNames<KeyCode>().Contains(name, StringComparer.OrdinalIgnoreCase);

    static T Active<T>(string name) where T : Component
    {
        // The first live object with exactly that name that also has a T wins; any others of the
        // same name are never reached.
        return Engine.LiveObjects().Where(g => g.name == name).Select(g => g.GetComponent<T>()).FirstOrDefault(c => c != null);
    }

    /// <summary>
    /// At most two decimals and no trailing zeros: 0.3f prints 0.3, 5 prints 5 and 2.456 prints
    /// 2.46.
    /// </summary>
    static string Number(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);

    static void Screen()
    {
        output.WriteLine("scene " + SceneManager.GetActiveScene().buildIndex + " timeScale " + Number(Time.timeScale));
        Camera main = Camera.main;
        foreach (GameObject g in Engine.LiveObjects())
        {
            Vector3 p = g.transform.position;
            string place = " at (" + Number(p.x) + ", " + Number(p.y) + ")";
            // UI objects are classed by the first match of text, slider, button or image, and
            // sliders and buttons print no position.
            if (g.transform is RectTransform)
            {
                output.WriteLine(g.GetComponent<TextMeshProUGUI>() is TextMeshProUGUI text ? "text " + g.name + place + ": " + text.text.Replace("\n", " | ")
                    : g.GetComponent<Slider>() is Slider slider ? "slider " + g.name + ": " + Number(slider.value)
                    : g.GetComponent<Button>() != null ? "button " + g.name
                    : g.GetComponent<Image>() is Image image ? "image " + g.name + place + (image.sprite == null ? "" : ": " + image.sprite.name)
                    : "panel " + g.name + place);
                continue;
            }
            if (g.GetComponent<Camera>() is Camera camera)
            {
                output.WriteLine("camera " + g.name + place + " size " + Number(camera.orthographicSize));
                continue;
            }
            SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
            Collider2D collider = g.GetComponent<Collider2D>();
            LineRenderer line = g.GetComponent<LineRenderer>();
            // Other objects without a sprite, collider or line renderer are skipped, and screen
            // coordinates are added only while a Camera.main exists.
            if (sprite == null && collider == null && line == null)
            {
                continue;
            }
            if (main != null)
            {
                Vector3 s = main.WorldToScreenPoint(p);
                place += " screen (" + Number(Mathf.Round(s.x)) + ", " + Number(Mathf.Round(s.y)) + ")";
            }
            output.WriteLine("object " + g.name + " [" + g.tag + "]" + place
                + (sprite != null && sprite.sprite != null ? " sprite " + sprite.sprite.name : "")
                + (collider != null && collider.isTrigger ? " trigger" : "")
                + (line != null ? " line " + line.positions[0] + " to " + line.positions[1] : ""));
        }
    }
}
