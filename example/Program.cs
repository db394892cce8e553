// Plays the engine's part: builds a small level in code, then reads one line at a time from
// standard input (tap X Y, key F, wait SECONDS), runs the frames and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using WelnoLio.RagdollTemplate.Scripts.Charachter;
using WelnoLio.RagdollTemplate.Scripts.Tools;

static class Program
{
    static readonly List<GameObject> prompts = new List<GameObject>();
    static Text books, keys, drawerKeys;
    static Health health;
    static Animation doorAnimation;

    static GameObject Prompt(string name)
    {
        var o = new GameObject(name);
        o.SetActive(false);
        prompts.Add(o);
        return o;
    }

    static Text Label(string name) => new GameObject(name).AddComponent<Text>();

    static GameObject Box(string name, string tag, Vector3 position, Vector3 size)
    {
        var o = new GameObject(name) { tag = tag };
        o.transform.position = position;
        o.AddComponent<BoxCollider>().size = size;
        return o;
    }

    static void Build()
    {
        var eye = new GameObject("Main Camera");
        eye.transform.position = new Vector3(0, 1.5f, 0);
        Camera camera = eye.AddComponent<Camera>();

        var controller = new GameObject("GameController");
        health = controller.AddComponent<Health>();
        books = Label("BookText"); keys = Label("KeyText"); drawerKeys = Label("DrawerKeyText");
        TakeBooks takeBooks = controller.AddComponent<TakeBooks>();
        takeBooks.Camera = camera; takeBooks.kitapSayisiText = books;
        TakeKeysUnlock takeKeys = controller.AddComponent<TakeKeysUnlock>();
        takeKeys.Camera = camera; takeKeys.KeyText = keys;
        TakeDRKeysUnlock takeDrawerKeys = controller.AddComponent<TakeDRKeysUnlock>();
        takeDrawerKeys.Camera = camera; takeDrawerKeys.KeyText = drawerKeys;

        Box("Book", "book", new Vector3(0, 1.5f, 3), new Vector3(0.4f, 0.3f, 0.3f));
        Box("DoorKey", "doorKey", new Vector3(-1, 1.5f, 3), new Vector3(0.3f, 0.3f, 0.3f));

        GameObject door = Box("Door", "doorLocked", new Vector3(1, 1.5f, 3), new Vector3(0.8f, 2f, 0.1f));
        door.AddComponent<AudioSource>();
        doorAnimation = door.AddComponent<Animation>();
        doorAnimation.AddClip(new AnimationClip { length = 1f }, "lodaUt");
        doorAnimation.AddClip(new AnimationClip { length = 1f }, "lodaIn");
        OpenCloseObjects doorScript = door.AddComponent<OpenCloseObjects>();
        doorScript.Camera = camera; doorScript.isLocked = true; doorScript.GameController = controller;
        doorScript.Keys = keys.gameObject; doorScript.Text = Prompt("LockedText"); doorScript.KeyUsedText = Prompt("KeyUsedText");
        doorScript.Open = new AudioClip { name = "open" }; doorScript.Close = new AudioClip { name = "close" };

        ShowHideE showHide = eye.AddComponent<ShowHideE>();
        showHide.Camera = camera;
        showHide.E = Prompt("E"); showHide.E2 = Prompt("E2"); showHide.BookT = Prompt("BookT");
        showHide.CrowbarT = Prompt("CrowbarT"); showHide.DrawerKeyT = Prompt("DrawerKeyT");
        showHide.DoorKeyT = Prompt("DoorKeyT"); showHide.Knob = Prompt("Knob");

        var ragdoll = new GameObject("Ragdoll");
        BzHealth bzHealth = ragdoll.AddComponent<BzHealth>();
        BzDisplayHealth display = ragdoll.AddComponent<BzDisplayHealth>();
        typeof(BzDisplayHealth).GetField("_bzHealth", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(display, bzHealth);
        ragdoll.AddComponent<BzSpeedController>();
    }

    static void Print(string line)
    {
        var shown = new List<string>();
        foreach (GameObject p in prompts) if (p.activeSelf) shown.Add(p.name);
        var labels = new List<string>();
        foreach (var l in GUI.labels) labels.Add(l.text.Replace("\r\n", " "));
        Console.WriteLine($"> {line}");
        Console.WriteLine($"  books {books.text}, door keys {keys.text}, drawer keys {drawerKeys.text}, health {health.currentHealth}, time scale {Time.timeScale}");
        string door = doorAnimation.IsPlaying("lodaUt") ? "opening" : doorAnimation.IsPlaying("lodaIn") ? "closing" : "still";
        Console.WriteLine($"  door {door}; shows: {string.Join(" ", shown)}");
        Console.WriteLine($"  labels: {string.Join(" | ", labels)}");
    }

    static void Main()
    {
        Build();
        Engine.Frame();
        Print("start");
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            if (words[0] == "tap" && words.Length == 3)
                Engine.Tap(float.Parse(words[1], CultureInfo.InvariantCulture), float.Parse(words[2], CultureInfo.InvariantCulture));
            else if (words[0] == "key" && words.Length == 2 && Enum.TryParse(words[1], out KeyCode key))
            {
                Input.PressKey(key);
                Engine.Frame();
            }
            else if (words[0] == "wait" && words.Length == 2)
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
            else
            {
                Console.WriteLine($"? {line} (tap X Y, key NAME, wait SECONDS)");
                continue;
            }
            Print(line);
        }
    }
}
