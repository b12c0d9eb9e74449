// Runs the game: it does the engine's part for the scripts in src/. It builds the scenes, runs the
// engine stand-in's frame loop on the device's input lines from standard input and prints what a
// player would see change after each line.
//   dotnet run --project example -- [scene]        ("Splash" when none is named; lines: README.md)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

// The device: fingers on the 800 x 480 screen and the passing of time.
public class Device
{
    readonly Dictionary<int, Touch> fingers = new Dictionary<int, Touch>();

    public Device(string scene)
    {
        Scenes.Register();
        Application.LoadLevel(scene);
        Engine.Frame();
    }

    // wait S | down F X Y | move F X Y | up F | tap X Y | focus
    public void Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float Number(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        switch (w.FirstOrDefault())
        {
            case "wait":
                for (int n = (int)Math.Round(Number(1) * 50); n > 0; n--) Frame();
                break;
            case "down":
            case "move":
                Touch((int)Number(1), w[0] == "down" ? TouchPhase.Began : TouchPhase.Moved, new Vector2(Number(2), Number(3)));
                break;
            case "up":
                Touch((int)Number(1), TouchPhase.Ended, fingers[(int)Number(1)].position);
                break;
            case "tap":
                Run($"down -1 {w[1]} {w[2]}");
                Run("up -1");
                break;
            case "focus":
                Engine.Focus();
                break;
            case null:
                break;
            default:
                Console.WriteLine("unknown line: " + line);
                break;
        }
    }

    void Touch(int finger, TouchPhase phase, Vector2 position)
    {
        fingers[finger] = new Touch { fingerId = finger, phase = phase, position = position };
        Frame();
    }

    // One frame; a finger that lifted is gone after it, the others hold still until they move.
    void Frame()
    {
        Input.Feed(fingers.Values.ToArray());
        Engine.Frame();
        foreach (Touch t in fingers.Values.ToArray())
        {
            if (t.phase == TouchPhase.Ended) fingers.Remove(t.fingerId);
            else fingers[t.fingerId] = new Touch { fingerId = t.fingerId, phase = TouchPhase.Stationary, position = t.position };
        }
    }
}

static class Program
{
    static readonly string[] prefs = { "ACU", "Sound", "Earning", "Time", "camera", "camHeight", "GlobalRetry", "LocalRetry", "GameOver" };

    static void Main(string[] args)
    {
        Device device = new Device(args.Length > 0 ? args[0] : "Splash");
        Dictionary<string, string> seen = Show(new Dictionary<string, string>());
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine("> " + line);
            device.Run(line);
            seen = Show(seen);
        }
    }

    // Prints what changed since the last view; on a new level only what it shows.
    static Dictionary<string, string> Show(Dictionary<string, string> seen)
    {
        Dictionary<string, string> now = View();
        foreach (KeyValuePair<string, string> item in now.Where(item => seen.GetValueOrDefault(item.Key) != item.Value))
            Console.WriteLine($"  {item.Key}: {item.Value}");
        if (now["level"] == seen.GetValueOrDefault("level"))
            foreach (string name in seen.Keys.Except(now.Keys))
                Console.WriteLine($"  {name}: hidden");
        return now;
    }

    static Dictionary<string, string> View()
    {
        Dictionary<string, string> view = new Dictionary<string, string>
        {
            ["level"] = Application.loadedLevelName,
            ["time"] = Time.timeScale == 0 ? "frozen" : "running",
            ["sound"] = $"volume {AudioListener.volume}" + (AudioListener.pause ? ", paused" : ""),
        };
        foreach (string name in Scenes.names)
        {
            GameObject g = GameObject.Find(name);
            if (g != null) view[name] = Describe(g);
        }
        foreach (string key in prefs)
        {
            string value = PlayerPrefs.GetString(key, null);
            float number = PlayerPrefs.GetFloat(key, float.NaN);
            int whole = PlayerPrefs.GetInt(key, int.MinValue);
            value ??= !float.IsNaN(number) ? number.ToString("0.0") : whole != int.MinValue ? whole.ToString() : null;
            if (value != null) view["PlayerPrefs " + key] = value;
        }
        return view;
    }

    static string Describe(GameObject g)
    {
        string shown = "shown";
        TextMesh text = g.GetComponent<TextMesh>();
        if (text != null) shown += $" \"{text.text}\" {Colour(text.color)}";
        SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
        if (sprite != null) shown += $" alpha {sprite.color.a:0.00}" + (sprite.sprite != null ? " " + sprite.sprite.name : "");
        Animation animation = g.GetComponent<Animation>();
        if (animation != null) shown += ", animation " + (animation.playing ?? "stopped");
        AudioSource audio = g.GetComponent<AudioSource>();
        if (audio != null) shown += audio.isPlaying ? ", playing" : ", stopped" + (audio.lastPlayed != null ? ", played " + audio.lastPlayed.name : "");
        if (g.name is "ParentHingeJoint" or "heck" or "Rescuer") shown += " at " + g.transform.position;
        if (g.name == "Pointer") shown += " facing " + g.transform.TransformDirection(new Vector3(0, 0, 1));
        return shown;
    }

    static string Colour(Color c) => (c.r, c.g, c.b) switch { (1, 0, 0) => "red", (0, 1, 0) => "green", (0, 0, 1) => "blue", _ => "white" };
}
