// The example: the host's part. It builds the scenes, starts scene 0 and runs the commands read
// from standard input, one a line (see README.md), printing the game's log, exceptions and toasts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Host.Start();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Trim().Split(' ', 3);
    if (words[0] == "") continue;
    Console.WriteLine("> " + line.Trim());
    try
    {
        switch (words[0])
        {
            case "wait": Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "tap": Tap(words[1]); break;
            case "type": Find(words[1]).GetComponent<InputField>().text = words.Length > 2 ? words[2] : ""; break;
            case "drag": Drag(Find(words[1]), float.Parse(words[2], System.Globalization.CultureInfo.InvariantCulture)); break;
            case "screen": Screen(); break;
            default: Console.WriteLine("[host] commands: wait S, tap PATH|NUMBER, type PATH TEXT, drag PATH VALUE, screen"); break;
        }
    }
    catch (Exception e)
    {
        Debug.LogException(e);
    }
}

/// <summary>The first name as GameObject.Find finds it, the rest under it.</summary>
static GameObject Find(string path)
{
    string[] parts = path.Split('/', 2);
    GameObject go = GameObject.Find(parts[0]);
    return parts.Length == 1 || go == null ? go : go.transform.Find(parts[1])?.gameObject;
}

static void Tap(string target)
{
    Button button = int.TryParse(target, out _)
        ? Objects().Select(go => go.GetComponent<Answer>()).FirstOrDefault(a => a != null && a.GetComponentInChildren<Text>().text == target)?.GetComponent<Button>()
        : Find(target)?.GetComponent<Button>();
    if (!Host.Tap(button)) Console.WriteLine("[host] nothing to tap at " + target);
}

static System.Collections.Generic.IEnumerable<GameObject> Objects()
{
    return Roots().SelectMany(Tree);
}

static System.Collections.Generic.IEnumerable<GameObject> Roots()
{
    return Resources.FindObjectsOfTypeAll<Transform>().Where(t => t.parent == null).Select(t => t.gameObject);
}

static System.Collections.Generic.IEnumerable<GameObject> Tree(GameObject go)
{
    if (!go.activeSelf) yield break;
    yield return go;
    for (int i = 0; i < go.transform.childCount; i++)
    {
        foreach (GameObject child in Tree(go.transform.GetChild(i).gameObject)) yield return child;
    }
}

/// <summary>Drags a slider or a scrollbar to a value from 0 to 1.</summary>
static void Drag(GameObject go, float value)
{
    if (go.GetComponent<Slider>() != null) go.GetComponent<Slider>().value = value;
    else go.GetComponent<Scrollbar>().value = value;
}

/// <summary>Each active object with a Text, InputField, Button, Slider or Scrollbar: its path and what it shows.</summary>
static void Screen()
{
    foreach (GameObject go in Objects())
    {
        string path = go.name;
        for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
        if (go.GetComponent<Button>() != null) Console.WriteLine(path + " [Button]");
        if (go.GetComponent<InputField>() != null) Console.WriteLine(path + " [InputField] " + go.GetComponent<InputField>().text);
        if (go.GetComponent<Slider>() != null) Console.WriteLine(path + $" [Slider] {go.GetComponent<Slider>().value:F2}");
        if (go.GetComponent<Scrollbar>() != null) Console.WriteLine(path + $" [Scrollbar] {go.GetComponent<Scrollbar>().value:F2}");
        Text text = go.GetComponent<Text>();
        if (text != null) Console.WriteLine(path + (text.color.a < 1 ? $" (alpha {text.color.a:F2})" : "") + ": " + text.text);
    }
}
