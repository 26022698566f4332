// Plays the engine's part at run time: reads one command a line, feeds touches, keys, contacts
// and app pauses to the scene, steps frames of 1/60 s, and tells what the screen shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>
/// Keeps no state of its own. Every command works on the engine's shared scene and input, and each
/// frame it steps is Frame long.
/// </summary>
public class CommandDriver
{
    /// <summary>
    /// One step is 1/60 s, about 0.0167 s. Every Engine.Step call here advances by exactly this
    /// much, and wait turns seconds into a count of these steps.
    /// </summary>
    public const float Frame = 1f / 60f;

    public void Launch()
    {
        // Builds the scene, then steps one frame so the scene has run once before any command is
        // read. Relaunch calls this again after unloading.
        SceneBuilder.Build();
        Engine.Step(Frame);
    }

    public void Run(TextReader input)
    {
        string line;
        // Reads until the reader returns null at end of input. Each line is handled fully, frames
        // included, before the next line is read.
        while ((line = input.ReadLine()) != null)
        {
            Execute(line);
        }
    }

    public void Execute(string line)
    {
        // A null separator splits on any whitespace, and empty entries are dropped, so extra
        // spaces do no harm and a blank line does nothing.
        string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return;
        }
        // Only the first two or three words are used; any further words are ignored.
        string argument = words.Length > 1 ? words[1] : null;
        float seconds = 0;
        // With no argument, the six commands that need one print the usage. With an argument, only
        // wait is checked, and only that its number parses in invariant culture: "wait 0.5" passes
        // but "wait 0,5" does not. Commands such as release ignore an argument.
        if (argument == null ? "tap hold key wait hit leave".Split(' ').Contains(words[0])
            : words[0] == "wait" && !float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
        {
            Console.WriteLine("Usage: tap NAME, hold NAME, key KEY, wait SECONDS, hit A B, leave A B");
            return;
        }
        switch (words[0])
        {
            case "tap":
                // A tap takes two frames: Press steps one with the mouse down, then one more is
                // stepped after release. If Press refuses, no frame is stepped.
                if (Press(argument))
                {
                    Input.ReleaseMouse();
                    Engine.Step(Frame);
                }
                break;
            case "hold":
                // The mouse stays down until a later release command, so frames stepped by wait in
                // between see a held press.
                Press(argument);
                break;
            case "release":
                Input.ReleaseMouse();
                Engine.Step(Frame);
                break;
            case "key":
                // Two frames: one with the key down, one after it is let go.
                Input.PressKey(argument);
                Engine.Step(Frame);
                Input.ReleaseKey(argument);
                Engine.Step(Frame);
                break;
            case "wait":
                // Rounds to whole frames. 0.5 s gives 30 steps; 0.01 s gives 0.6, which rounds to
                // 1; zero or a negative time steps none.
                for (int i = (int)Math.Round(seconds / Frame); i > 0; i--)
                {
                    Engine.Step(Frame);
                }
                break;
            case "hit":
            case "leave":
                // A missing second name reaches Touch as null.
                Touch(words[0] == "hit", argument, words.Length > 2 ? words[2] : null);
                break;
            case "pause":
            case "resume":
                // Sent without stepping a frame, with true for pause and false for resume.
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                break;
            case "relaunch":
                // Tears down the running scene and builds a fresh one, so no object state from
                // before is kept.
                Engine.Unload();
                Launch();
                break;
            case "show":
                if (argument == null)
                {
                    Show();
                }
                else
                {
                    Show(argument);
                }
                break;
            default:
                Console.WriteLine("Unknown command: " + line.Trim() + " (tap, hold, release, key, wait, hit, leave, pause, resume, relaunch, show)");
                break;
        }
    }

    public static GameObject Named(string name)
    {
        // Inactive objects are skipped. Of several active objects with the name, the first one
        // AllObjects yields wins.
        return Engine.AllObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
    }

    public static bool InView(Vector3 pixel)
    {
        Camera camera = Camera.main;
        // The bounds are inclusive and in pixels. Only x and y are compared, so depth plays no
        // part.
        return pixel.x >= 0 && pixel.x <= camera.pixelWidth && pixel.y >= 0 && pixel.y <= camera.pixelHeight;
    }

    // Presses on the object through the main camera, in one frame.
    bool Press(string name)
    {
        GameObject go = Named(name);
        if (go == null)
        {
            Console.WriteLine("No active object named " + name);
            return false;
        }
        // The press lands on the screen point of the object's position, not on its collider or
        // sprite edges.
        Vector3 pixel = Camera.main.WorldToScreenPoint(go.transform.position);
        if (!InView(pixel))
        {
            Console.WriteLine("Refused: " + name + " is outside the view");
            return false;
        }
        // Only the press is stepped here; the caller decides whether and when to release.
        Input.PressMouse(pixel);
        Engine.Step(Frame);
        return true;
    }

    // Two colliders touch (or part): with a trigger on either side both are told of a trigger,
    // else both of a collision.
    static void Touch(bool enter, string first, string second)
    {
        Collider2D a = EnabledCollider(first);
        Collider2D b = EnabledCollider(second);
        if (a == null || b == null)
        {
            Console.WriteLine("No active object with an enabled collider named " + (a == null ? first : second));
            return;
        }
        // Parting always sends OnTriggerExit2D, whatever the isTrigger flags say, and never a
        // collision exit.
        if (!enter)
        {
            // DontRequireReceiver lets objects without a handler pass without error.
            a.SendMessage("OnTriggerExit2D", b, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTriggerExit2D", a, SendMessageOptions.DontRequireReceiver);
        }
        else if (a.isTrigger || b.isTrigger)
        {
            a.SendMessage("OnTriggerEnter2D", b, SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnTriggerEnter2D", a, SendMessageOptions.DontRequireReceiver);
        }
        else
        {
            // Each side gets its own Collision2D, built with that side's collider first and the
            // other collider second.
            a.SendMessage("OnCollisionEnter2D", new Collision2D(a, b), SendMessageOptions.DontRequireReceiver);
            b.SendMessage("OnCollisionEnter2D", new Collision2D(b, a), SendMessageOptions.DontRequireReceiver);
        }
    }

    public static Collider2D EnabledCollider(string name)
    {
        // Among active objects with the name, any without a Collider2D, or with it disabled, is
        // passed over, so a later object of the same name can be chosen.
        return Engine.AllObjects()
            .Where(go => go.name == name && go.activeInHierarchy)
            .Select(go => go.GetComponent<Collider2D>())
            .FirstOrDefault(collider => collider && collider.enabled);
    }

    // Each visible text, then the visible sprites by name with a count.
    static void Show()
    {
        // An object counts as visible when its position projects inside the camera's pixel
        // rectangle, whatever its size.
        var visible = Engine.AllObjects()
            .Where(go => go.activeInHierarchy && InView(Camera.main.WorldToScreenPoint(go.transform.position)))
            .ToList();
        foreach (GameObject go in visible)
        {
            TextMesh text = go.GetComponent<TextMesh>();
            // Empty texts are skipped, and line breaks are removed so each text prints on one
            // line.
            if (text && text.text != "")
            {
                Console.WriteLine(go.name + ": " + text.text.Replace("\n", ""));
            }
        }
        // Hidden renderers and fully transparent colours are left out. The rest are counted by
        // object name in order of first appearance, so five active life icons print as "LifeIcon
        // x5".
        var sprites = visible
            .Select(go => go.GetComponent<SpriteRenderer>())
            .Where(sprite => sprite && sprite.enabled && sprite.color.a > 0)
            .GroupBy(sprite => sprite.gameObject.name)
            .Select(group => group.Key + " x" + group.Count());
        Console.WriteLine("Sprites: " + string.Join(", ", sprites));
    }

    static void Show(string name)
    {
        // Prefers an active object but falls back to an inactive one, so hidden screens and
        // prompts can still be inspected.
        GameObject go = Named(name) ?? Engine.AllObjects().FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine("No object named " + name);
            return;
        }
        // Each component present adds its own part, so one object can report several colours.
        string state = name + ": active " + go.activeInHierarchy + ", position " + go.transform.position + ", scale " + go.transform.localScale;
        Rigidbody2D body = go.GetComponent<Rigidbody2D>();
        if (body)
        {
            state += ", velocity " + body.velocity + ", kinematic " + body.isKinematic;
        }
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite)
        {
            state += ", colour " + sprite.color + (sprite.enabled ? "" : ", hidden");
        }
        Camera camera = go.GetComponent<Camera>();
        if (camera)
        {
            state += ", colour " + camera.backgroundColor;
        }
        TextMesh text = go.GetComponent<TextMesh>();
        if (text)
        {
            state += ", colour " + text.color + ", text \"" + text.text.Replace("\n", "") + "\"";
        }
        Console.WriteLine(state);
    }
}
