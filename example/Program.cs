// The console host: it does the engine's part with the game's scenes. It loads StartMap, then reads
// one command a line from standard input until quit or the end of input.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Start();
        while (true)
        {
            Console.Write("> ");
            Console.Out.Flush();
            string line = Console.ReadLine();
            if (line == null || line.Trim() == "quit")
            {
                break;
            }
            Run(line);
        }
    }

    public static void Start()
    {
        Application.LoadLevel("StartMap");
        Step();
    }

    // Runs one frame; after a scene load, also the frame that starts the new scene's scripts, which
    // the engine runs before the player sees the scene.
    static void Step()
    {
        if (Engine.Frame())
        {
            Engine.Frame();
        }
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1].Trim() : "";
        switch (words[0])
        {
            case "":
                break;
            case "look":
                Look();
                break;
            case "tap":
                Tap(argument);
                break;
            case "click":
                Click(argument);
                break;
            case "wait":
                if (float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
                {
                    Wait(seconds);
                }
                else
                {
                    Console.WriteLine("wait takes a number of seconds, such as wait 1.5");
                }
                break;
            default:
                Console.WriteLine("unknown command " + words[0] + ": look, tap NAME, click NAME, wait SECONDS or quit");
                break;
        }
    }

    // Every active object that shows something, and the loaded scene.
    public static void Look()
    {
        Console.WriteLine("scene " + Application.loadedLevelName);
        foreach (GameObject go in Engine.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            List<string> shows = new List<string>();
            Text text = go.GetComponent<Text>();
            Image image = go.GetComponent<Image>();
            SpriteRenderer spriteRenderer = go.GetComponent<SpriteRenderer>();
            Button button = go.GetComponent<Button>();
            AudioSource audio = go.GetComponent<AudioSource>();
            if (text) shows.Add("text \"" + text.text + "\"");
            if (image) shows.Add("image " + image.sprite?.name);
            if (spriteRenderer) shows.Add("sprite " + spriteRenderer.sprite?.name);
            if (button) shows.Add(button.interactable ? "button" : "button, not interactable");
            if (audio) shows.Add(audio.isPaused ? "sound paused" : "sound on");
            if (shows.Count > 0)
            {
                Console.WriteLine("  " + go.name + ": " + string.Join(", ", shows));
            }
        }
    }

    // Releases the mouse over the object, through the camera and the raycast, and runs one frame.
    public static void Tap(string name)
    {
        GameObject target = GameObject.Find(name);
        if (target == null)
        {
            Console.WriteLine("no object " + name);
            return;
        }
        Engine.ReleaseMouse(target.transform.position);
        Step();
    }

    // Presses the object's button, unless it is not interactable, and runs one frame.
    public static void Click(string name)
    {
        GameObject target = GameObject.Find(name);
        Button button = target ? target.GetComponent<Button>() : null;
        if (button == null)
        {
            Console.WriteLine("no button " + name);
            return;
        }
        if (button.interactable)
        {
            button.onClick.Invoke();
        }
        Step();
    }

    public static void Wait(float seconds)
    {
        float start = Time.time;
        while (Time.time - start < seconds)
        {
            Step();
        }
    }
}
