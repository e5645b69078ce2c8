// The start: the host's part of the Unity player, headless. It registers the scene builders, loads
// the first scene, runs the frame loop and reads typed commands from standard input.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public static class Player
{
    public static void Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "sdk") Scenes.RegisterSdk();
        else Scenes.RegisterGame();
        Host.LoadScene(0);
        BlockingCollection<string> lines = new BlockingCollection<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        });
        reader.IsBackground = true;
        reader.Start();
        while (!Host.QuitRequested && !lines.IsCompleted)
        {
            if (lines.TryTake(out string line))
            {
                if (!Execute(line, Console.Out)) break;
            }
            else Host.RunUntil(() => lines.Count > 0 || lines.IsAddingCompleted, 0.1f);
        }
    }

    /// <summary>
    /// Runs one command; false for quit.
    /// </summary>
    public static bool Execute(string line, TextWriter output)
    {
        string[] parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return true;
        switch (parts[0])
        {
            case "click":
                Host.Click(Find(parts[1]));
                break;
            case "type":
                Find(parts[1]).GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
                break;
            case "wait":
                Host.Run(float.Parse(parts[1], System.Globalization.CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command: " + parts[0]);
                break;
        }
        return true;
    }

    /// <summary>
    /// A path as for GameObject.Find: the root by name, then its children (created on blank objects).
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/', 2);
        GameObject root = GameObject.Find(parts[0]);
        if (root == null || parts.Length == 1) return root;
        Transform child = root.transform.Find(parts[1]);
        return child == null ? null : child.gameObject;
    }

    /// <summary>
    /// Prints each active object's path, with the text of its Text or InputField and its Slider or
    /// Scrollbar value.
    /// </summary>
    public static void Show(TextWriter output)
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.parent == null) Show(t, t.name, output);
        }
    }

    static void Show(Transform t, string path, TextWriter output)
    {
        string line = path;
        // GetComponents, as GetComponent would add the component to a blank object.
        foreach (Text text in t.gameObject.GetComponents<Text>()) line += " \"" + text.text + "\"";
        foreach (InputField input in t.gameObject.GetComponents<InputField>()) line += " [" + input.text + "]";
        foreach (Slider slider in t.gameObject.GetComponents<Slider>()) line += " = " + slider.value;
        foreach (Scrollbar bar in t.gameObject.GetComponents<Scrollbar>()) line += " = " + bar.value;
        output.WriteLine(line);
        for (int i = 0; i < t.childCount; i++)
        {
            Transform c = t.GetChild(i);
            if (c.gameObject.activeSelf) Show(c, path + "/" + c.name, output);
        }
    }
}
