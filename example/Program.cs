/*
 * Runs the game as a console program: builds the scenes, loads TitleScene, then reads commands
 * from standard input, one per line. Each command acts through Host, a game object or a manager,
 * then usually runs at least one frame so its effect is processed before the next command. The
 * loop ends at end of input or when Host reports a quit. A failing command, such as a bad number
 * or a missing argument, prints its message and the loop goes on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using UnityEngine;

// The example host: plays the engine's part, running frames in real time between commands read
// from standard input, one a line.
public static class Program
{
    const float FRAME = 1f / 30;
    const string USAGE = "commands: wait S | touch X Y | hold X Y S | click OBJECT METHOD | gui LABEL | type TEXT"
        + " | send EVENT [N] | show PANEL ANCHOR | hide PANEL | screen";

    public static void Main()
    {
        // With the invariant culture, "0.5" parses the same on every machine, and printed numbers
        // use a dot.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Host.PrefsFile = "PlayerPrefs.txt";
        Scenes.Register();
        Application.LoadLevel("TitleScene");

        string line;
        while (!Host.QuitRequested && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0)
            {
                continue;
            }
            // Echoing the command ties the output that follows to the command that caused it.
            Console.WriteLine("> " + line);
            try
            {
                // A missing argument throws IndexOutOfRangeException when the command reads it,
                // and the catch below reports it.
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), line);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
    }

    static void Run(string[] a, string line)
    {
        // Everything after the command word, with inner spaces kept, so "gui Start game" passes
        // the label "Start game".
        string rest = line.Substring(a[0].Length).Trim();
        switch (a[0])
        {
            case "wait": Frames(float.Parse(a[1])); break;
            // touch runs one frame with the touch down and then releases it. hold keeps the touch
            // down for S seconds, then runs one more frame so the release is processed.
            case "touch": Host.Touch(float.Parse(a[1]), float.Parse(a[2])); Frames(0); Host.Release(); break;
            case "hold": Host.Touch(float.Parse(a[1]), float.Parse(a[2])); Frames(float.Parse(a[3])); Host.Release(); Frames(0); break;
            case "click": Find(a[1]).SendMessage(a[2]); Frames(0); break;
            case "gui": Host.Press(rest); Frames(0); break;
            case "type": Host.Type(rest); break;
            case "send":
                // Enum.Parse is case-sensitive and throws on a name that GameEvent does not
                // define.
                GameEvent e = Enum.Parse<GameEvent>(a[1]);
                // The optional number goes to the event's callbacks as a boxed int. Without it,
                // the callbacks receive null.
                if (a.Length > 2) GameManager.Instance.SendMessage(e, int.Parse(a[2]));
                else GameManager.Instance.SendMessage(e);
                Frames(0);
                break;
            case "show": UIManager.Instance.ShowPanel(a[1], a[2]); Frames(0); break;
            case "hide": UIManager.Instance.HidePanel(a[1]); Frames(0); break;
            case "screen": PrintScreen(); break;
            default: Console.WriteLine(USAGE); break;
        }
    }

    // Frames of 1/30 s for that long (at least one), sleeping to keep to real time: the game's
    // clock is the real one.
    static void Frames(float seconds)
    {
        System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
        // For example, 0.5 s gives 15 frames. Both 0 and 0.01 round to 0 frames, which is raised
        // to 1.
        int count = Math.Max(1, (int)Math.Round(seconds / FRAME));
        for (int i = 1; i <= count && !Host.QuitRequested; i++)
        {
            Host.Frame(FRAME);
            // Milliseconds until frame i is due. At i = 3 the frame is due at 100 ms, so with 60
            // ms elapsed the loop sleeps 40. When frames run late, there is no sleep and the next
            // frames run back to back.
            int ahead = (int)(i * FRAME * 1000 - clock.ElapsedMilliseconds);
            if (ahead > 0) Thread.Sleep(ahead);
        }
    }

    // Every object active in hierarchy, depth first, with its path from its root.
    static List<(string, GameObject)> Live()
    {
        List<(string, GameObject)> list = new List<(string, GameObject)>();
        foreach (GameObject root in Host.Roots()) Walk(root.transform, root.name, list);
        return list;
    }

    static void Walk(Transform t, string path, List<(string, GameObject)> list)
    {
        // Returning here skips the whole subtree, so only objects that are active in the hierarchy
        // are listed.
        if (!t.gameObject.activeSelf) return;
        list.Add((path, t.gameObject));
        foreach (Transform child in t) Walk(child, path + "/" + child.name, list);
    }

    // The active object of that name, or at that path (whole, or its end) from a root.
    static GameObject Find(string name)
    {
        foreach ((string path, GameObject go) in Live())
        {
            // The first match in depth-first order wins. "Text" matches "Title/Text" but not
            // "Title/MyText".
            if (path == name || path.EndsWith("/" + name)) return go;
        }
        throw new Exception("no active object " + name);
    }

    static void PrintScreen()
    {
        foreach ((string path, GameObject go) in Live())
        {
            string s = "";
            tk2dSprite sprite = go.GetComponent<tk2dSprite>();
            if (sprite != null && sprite.renderer.enabled) s += " sprite " + sprite.spriteName;
            tk2dSpriteFromTexture image = go.GetComponent<tk2dSpriteFromTexture>();
            if (image != null && image.texture != null && image.renderer.enabled) s += " texture " + image.texture.name;
            tk2dTextMesh text = go.GetComponent<tk2dTextMesh>();
            if (text != null) s += " text \"" + text.text + "\"";
            ParticleSystem particles = go.GetComponent<ParticleSystem>();
            if (particles != null && particles.isPlaying) s += " particles";
            foreach (AudioSource source in go.GetComponents<AudioSource>())
            {
                // The playing clip (listed first) is music; one-shots are sounds.
                bool music = source.isPlaying;
                foreach (string clip in source.Sounding)
                {
                    s += (music ? " music " : " sound ") + clip;
                    music = false;
                }
            }
            Collider collider = go.GetComponent<Collider>();
            if (collider != null && collider.enabled)
            {
                // Only objects with an enabled collider get a position. It is rounded to screen
                // pixels, ready for a "touch X Y" command.
                Vector3 p = tk2dCamera.Instance.ScreenCamera.WorldToScreenPoint(go.transform.position);
                s += " at " + Math.Round(p.x) + "," + Math.Round(p.y);
            }
            // Objects with nothing to show are left out.
            if (s != "") Console.WriteLine(path + s);
        }
        foreach (string label in Host.GuiLabels) Console.WriteLine("gui \"" + label + "\"");
    }
}
