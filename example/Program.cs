// Example host: does the engine's part and no more. It builds a scene as the editor would have wired it,
// calls Awake and Start, plays frames, delivers the bike's triggers and the buttons' presses, and loads
// the scenes that the scripts ask for. Usage: dotnet run --project example -- SCENE [LEVEL]
using System;
using System.Collections.Generic;
using System.Linq;
using System.Numerics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    static readonly List<GameObject> panels = new List<GameObject>();
    static GameObject[] levels = new GameObject[0];
    static GameObject mover;

    public static void Main(string[] args)
    {
        PlayerPrefs.SetInt("level", args.Length > 1 ? int.Parse(args[1]) : 0);
        Load(args[0]);
        Console.WriteLine(Status());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (!Run(line.Trim())) return;
            Console.WriteLine(Status());
        }
    }

    /// <summary>Ends the current scene, builds the new one, then calls Awake, Start and the first frame's
    /// Update on its scripts.</summary>
    public static void Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        SceneManager.requested = null;
        panels.Clear();
        levels = new GameObject[0];
        mover = null;
        if (sceneName == "MainManu")
        {
            var menu = new GameObject("ManuManager");
            menu.AddComponent<AudioSource>();
            var manager = menu.AddComponent<ManuManager>();
            manager.Click = new AudioClip { name = "Click" };
            manager.loading = Panel("loading");
        }
        else if (sceneName == "Environment")
        {
            var manager = new GameObject("GameManager").AddComponent<GameManager>();
            manager.completepanel = Panel("completepanel");
            manager.failedpanel = Panel("failedpanel");
            manager.pausepanel = Panel("pausepanel");
            manager.GameCompletePanel = Panel("GameCompletePanel");
            manager.loading = Panel("loading");
            manager.scoretext = new GameObject("scoretext").AddComponent<Text>();
            manager.cointext = new GameObject("cointext").AddComponent<Text>();
            manager.timetext = new GameObject("timetext").AddComponent<Text>();
            manager.SpawnPoints = Points();
            manager.Levels = levels = Levels();
            manager.Bike = mover = new GameObject("Bike");
            mover.AddComponent<AudioSource>();
            mover.AddComponent<Rigidbody>();
            mover.AddComponent<CollectingRings>().coiner = new AudioClip { name = "coin" };
        }
        else
        {
            // "Loading" and "loading": the sniper code reaches its level through the loading screen,
            // which is not in this project.
            var manager = new GameObject("GameManagerScriptForSniper").AddComponent<GameManagerScriptForSniper>();
            manager.Player = mover = new GameObject("Player");
            manager.PauseDail = Panel("PauseDail");
            manager.SpwanPlayer = Points();
            manager.Levels = levels = Levels();
        }
        Broadcast("Awake");
        Broadcast("Start");
        Frame(0);
    }

    /// <summary>Moves game time on and calls Update on every script.</summary>
    static void Frame(float seconds)
    {
        Time.Advance(seconds);
        Broadcast("Update");
    }

    static void Broadcast(string message)
    {
        foreach (var obj in GameObject.scene.ToList())
            obj.SendMessage(message);
    }

    /// <summary>Runs one command; false when the run ends.</summary>
    public static bool Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return true;
        if (float.TryParse(words[0], out var seconds))
        {
            for (var frame = 0; frame < Math.Round(seconds * 10); frame++)
                Frame(0.1f);
        }
        else if (words[0] == "hit" && words.Length > 1)
        {
            var other = new GameObject(words[1]) { tag = words[1] };
            Object.FindObjectOfType<CollectingRings>().gameObject
                .SendMessage("OnTriggerEnter", other.AddComponent<Collider>());
        }
        else
        {
            GameObject.scene[0].SendMessage(words[0]);
        }
        // A trigger or a press comes within a frame, whose Update follows.
        if (seconds == 0) Frame(0);
        var next = SceneManager.requested;
        SceneManager.requested = null;
        if (next == "LevelSelection")
        {
            Console.WriteLine("LevelSelection: the level selection screen is not part of this project; the run ends");
            return false;
        }
        if (next != null) Load(next);
        return true;
    }

    /// <summary>One line: the HUD or CheckPoint, where the bike or player stands, the active level object
    /// and panels, timeScale, level and ulevels.</summary>
    public static string Status()
    {
        var bike = Object.FindObjectOfType<GameManager>();
        var sniper = Object.FindObjectOfType<GameManagerScriptForSniper>();
        var shows = bike != null ? $"rings {bike.scoretext.text}coins {bike.cointext.text}time {bike.timetext.text} | "
            : sniper != null ? $"CheckPoint {sniper.CheckPoint} | " : "menu | ";
        if (mover != null)
            shows += $"{mover.name} at {mover.transform.position} | level object {Array.FindIndex(levels, l => l.activeSelf)} | ";
        var active = panels.Where(p => p.activeSelf).Select(p => p.name).DefaultIfEmpty("none");
        return shows + $"panels: {string.Join(" ", active)} | timeScale {Time.timeScale} | " +
            $"level {PlayerPrefs.GetInt("level")} ulevels {PlayerPrefs.GetInt("ulevels")}";
    }

    static GameObject Panel(string name)
    {
        var panel = new GameObject(name);
        panel.SetActive(false);
        panels.Add(panel);
        return panel;
    }

    static GameObject[] Points() => Enumerable.Range(0, 15).Select(i =>
    {
        var point = new GameObject("SpawnPoint" + i);
        point.transform.position = new Vector3(i * 10, i, 0);
        point.transform.rotation = Quaternion.CreateFromYawPitchRoll(i * 0.1f, 0, 0);
        return point;
    }).ToArray();

    static GameObject[] Levels() => Enumerable.Range(0, 15).Select(i =>
    {
        var level = new GameObject("Level" + i);
        level.SetActive(false);
        return level;
    }).ToArray();
}
