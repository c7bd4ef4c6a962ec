using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part that the stand-in does not do by itself: registers the scene and prefab
/// builders, turns the player's commands into input, UI presses and physics contacts, and runs
/// the frames.
/// </summary>
public static class GameHost
{
    static bool s_Registered;
    static readonly List<KeyValuePair<GameObject, Action>> s_PointerDownControls = new List<KeyValuePair<GameObject, Action>>();

    /// <summary>Starts a fresh game on the named scene and runs its first frame.</summary>
    public static void Start(string scene)
    {
        if (!s_Registered)
        {
            s_Registered = true;
            Scenes.Register();
            Prefabs.Register();
        }
        Engine.Reset();
        s_PointerDownControls.Clear();
        SceneManager.LoadScene(scene);
        Engine.Step();
    }

    /// <summary>The end of input: the app quits.</summary>
    public static void Quit()
    {
        Engine.SendApplicationQuit();
    }

    /// <summary>
    /// A full-screen control whose pointer-down calls the action (what an event trigger does in the
    /// scene): every touch reaches it while its object is shown.
    /// </summary>
    public static void OnPointerDown(GameObject control, Action action)
    {
        s_PointerDownControls.Add(new KeyValuePair<GameObject, Action>(control, action));
    }

    /// <summary>Runs one command line (see the README's command table).</summary>
    public static void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#"))
            return;
        Console.WriteLine("> " + line);
        string[] words = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
        string rest = line.Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "wait":
                Engine.Run(ParseFloat(words[1]));
                return;
            case "tap":
                string[] tapWords = line.Split((char[])null, 4, StringSplitOptions.RemoveEmptyEntries);
                Tap(tapWords[1], tapWords[2], tapWords.Length > 3 ? tapWords[3].Trim() : null);
                break;
            case "touch":
                if (!Point(words)) return;
                Input.SetMouseButton(true);
                PressPointerDownControls();
                break;
            case "move":
                if (!Point(words)) return;
                break;
            case "release":
                Input.SetMouseButton(false);
                break;
            case "type":
                TouchScreenKeyboard.Finish(rest);
                break;
            case "shake":
                Input.acceleration = new Vector3(3f, 3f, -1f);
                Engine.Step();
                Input.acceleration = new Vector3(0f, 0f, -1f);
                break;
            case "collide":
                GameObject a = Find(words[1]), b = Find(words[2]);
                if (a == null || b == null) return;
                Engine.Collide(a, b, words.Length > 3 ? ParseFloat(words[3]) : 1f);
                break;
            case "put":
                GameObject body = FreeBody(words[1]);
                if (body == null) return;
                body.transform.position = new Vector3(ParseFloat(words[2]), ParseFloat(words[3]), ParseFloat(words[4]));
                break;
            case "pause":
                Engine.SendApplicationPause(true);
                return;
            case "resume":
                Engine.SendApplicationPause(false);
                break;
            case "show":
                Show();
                return;
            default:
                Console.WriteLine("unknown command: " + words[0]);
                return;
        }
        Engine.Step();
    }

    /// <summary>The live scene object with that name (A/B: child B of A), shown ones first.</summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        GameObject found = null;
        foreach (GameObject go in Engine.AllLiveObjects)
        {
            if (go.name == names[0] && (found == null || (!found.activeInHierarchy && go.activeInHierarchy)))
                found = go;
        }
        for (int i = 1; i < names.Length && found != null; i++)
        {
            Transform child = found.transform.Find(names[i]);
            found = child != null ? child.gameObject : null;
        }
        if (found == null)
            Console.WriteLine("no object named " + path);
        return found;
    }

    /// <summary>
    /// The shown object with that name whose Rigidbody is free (not kinematic): the one the physics
    /// moves. The host has no solver, so `put` says where a fall, throw or shake took it.
    /// </summary>
    static GameObject FreeBody(string name)
    {
        foreach (GameObject go in Engine.AllLiveObjects)
        {
            Rigidbody rigidbody = go.GetComponent<Rigidbody>();
            if (go.name == name && go.activeInHierarchy && rigidbody != null && !rigidbody.isKinematic)
                return go;
        }
        Console.WriteLine("no free body named " + name);
        return null;
    }

    static void Tap(string path, string method, string arg)
    {
        GameObject go = Find(path);
        if (go == null)
            return;
        if (!go.activeInHierarchy)
        {
            Console.WriteLine(path + " is not on screen");
            return;
        }
        foreach (MonoBehaviour behaviour in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo info in behaviour.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = info.GetParameters();
                if (info.Name != method || parameters.Length != (arg == null ? 0 : 1))
                    continue;
                object[] values = arg == null ? new object[0] : new object[] { ParseArg(arg, parameters[0].ParameterType) };
                try
                {
                    info.Invoke(behaviour, values);
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogException(e.InnerException);
                }
                return;
            }
        }
        Console.WriteLine(path + " has no button " + method);
    }

    static object ParseArg(string arg, Type type)
    {
        if (type == typeof(int)) return int.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(float)) return ParseFloat(arg);
        if (type == typeof(bool)) return bool.Parse(arg);
        return arg;
    }

    static float ParseFloat(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    /// <summary>Puts the finger at "x y" or over the named object; false when there is no such object.</summary>
    static bool Point(string[] words)
    {
        if (words.Length > 2)
        {
            Input.mousePosition = new Vector3(ParseFloat(words[1]), ParseFloat(words[2]), 0f);
            return true;
        }
        GameObject go = Find(words[1]);
        if (go == null)
            return false;
        Vector3 screen = Camera.main.WorldToScreenPoint(go.transform.position);
        Input.mousePosition = new Vector3(screen.x, screen.y, 0f);
        return true;
    }

    static void PressPointerDownControls()
    {
        s_PointerDownControls.RemoveAll(control => control.Key == null);
        foreach (KeyValuePair<GameObject, Action> control in s_PointerDownControls.ToArray())
        {
            if (control.Key.activeInHierarchy)
                control.Value();
        }
    }

    /// <summary>
    /// Prints the screen: every shown Text and TextMesh with its object's name, and the fill of
    /// every shown bar (an Image whose object's name ends in "Bar", filled by its x scale).
    /// </summary>
    static void Show()
    {
        foreach (GameObject go in Engine.AllLiveObjects)
        {
            if (!go.activeInHierarchy)
                continue;
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled)
                Console.WriteLine(go.name + ": " + text.text);
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && go.name.EndsWith("Bar"))
                Console.WriteLine(go.name + ": " + go.transform.localScale.x.ToString("0.00", CultureInfo.InvariantCulture));
            TextMesh textMesh = go.GetComponent<TextMesh>();
            if (textMesh != null)
                Console.WriteLine(go.name + ": " + textMesh.text);
        }
    }
}
