using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of a Unity player: starts the game on Home, runs frames, and turns typed
/// lines into touches, drags and the back key. Each new GameHost starts as a fresh app launch.
/// </summary>
public class GameHost
{
    /// <summary>
    /// Writable statics of the game's assembly as they stood when the first GameHost was made;
    /// filled once per process and reused by every later GameHost.
    /// </summary>
    static Dictionary<FieldInfo, object> launchStatics;

    public GameHost(string persistentDataPath, bool online = false)
    {
        // Statics go back before the engine reset and the scene load, so the new launch reads
        // nothing left by an earlier GameHost.
        RestoreGameStatics();
        EngineHost.Reset(persistentDataPath);
        Directory.CreateDirectory(persistentDataPath);
        Scenes scenes = new Scenes(new Prefabs()) { online = online };
        EngineHost.SceneBuilder = scenes.Build;
        EngineHost.LoadScene(MyScene.Home.ToString());
        EngineHost.Step();
    }

    public bool Quit => EngineHost.QuitRequested;

    /// <summary>Gives the game's static fields back the values they had at the first launch.</summary>
    static void RestoreGameStatics()
    {
        if (launchStatics == null)
        {
            launchStatics = new Dictionary<FieldInfo, object>();
            // Consts and readonly fields are left out. A static holding a reference keeps that
            // same object, so an object changed in place keeps its changes.
            foreach (Type t in typeof(DataManager).Assembly.GetTypes())
                foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsLiteral && !f.IsInitOnly) launchStatics[f] = f.GetValue(null);
        }
        foreach (KeyValuePair<FieldInfo, object> saved in launchStatics) saved.Key.SetValue(null, saved.Value);
    }

    public void Command(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        // Everything after the first word, with inner spaces kept: "click Play Button" gives the
        // name "Play Button".
        string arg = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "click": Click(arg); break;
            // Takes exactly two numbers in invariant culture; "drag 1,5 2" fails to parse and gets
            // the unknown-command reply.
            case "drag" when words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y):
                Drag(x, y);
                break;
            case "key" when arg == "escape":
                EngineHost.PressKey(KeyCode.Escape);
                EngineHost.Step();
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                EngineHost.Run(seconds);
                break;
            case "show": Show(); break;
            case "where":
                // GameObject.Find sees only active objects.
                GameObject go = GameObject.Find(arg);
                EngineHost.Say(go == null ? "no active object " + arg : arg + ": " + go.transform.position);
                break;
            default:
                EngineHost.Say("unknown command: " + line.Trim() + " (click NAME, drag X Y, key escape, wait SECONDS, show, where NAME)");
                break;
        }
    }

    /// <summary>What a player can see: active, not shrunk to nothing, and a UI element on screen.</summary>
    static bool Visible(GameObject go)
    {
        Vector3 scale = go.transform.lossyScale;
        Vector3 p = go.transform.position;
        // Only objects with a RectTransform get the screen test. On a 1080-pixel-wide screen, a
        // product parked at x 3000 counts as hidden.
        return go.activeInHierarchy && scale.x != 0 && scale.y != 0
            && (!(go.transform is RectTransform) || (p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height));
    }

    static Button Clickable(GameObject go)
    {
        Button b = go.GetComponent<Button>();
        return b != null && b.enabled && Visible(go) ? b : null;
    }

    void Click(string name)
    {
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            // The first clickable object of that name wins, and later ones of the same name are
            // ignored.
            if (go.name != name || Clickable(go) == null) continue;
            Clickable(go).onClick.Invoke();
            EngineHost.Step();
            return;
        }
        EngineHost.Say("cannot click " + name);
    }

    void Drag(float x, float y)
    {
        VJHandler joystick = UnityEngine.Object.FindObjectOfType<VJHandler>();
        if (joystick == null || !Visible(joystick.gameObject))
        {
            EngineHost.Say("cannot drag: no joystick on screen");
            return;
        }
        PointerEventData data = new PointerEventData { position = (Vector2)joystick.transform.position + new Vector2(x, y) };
        foreach (IDragHandler handler in joystick.GetComponentsInChildren<IDragHandler>()) EngineHost.Guard(() => handler.OnDrag(data));
        EngineHost.Step();
    }

    void Show()
    {
        EngineHost.Say("scene: " + EngineHost.ActiveScene);
        List<string> buttons = new List<string>();
        foreach (GameObject go in EngineHost.SceneObjects)
        {
            Text text = go.GetComponent<Text>();
            if (text != null && Visible(go)) EngineHost.Say(go.name + ": " + text.text);
            if (Clickable(go) != null) buttons.Add(go.name);
        }
        EngineHost.Say("buttons: " + string.Join(", ", buttons));
    }
}
