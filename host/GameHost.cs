using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using StandIn;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part. Starts the game at "privacy" and carries out the player's
/// commands (look, tap, hold, slide, pick, wait, quit).
/// </summary>
public static class GameHost
{
    /// <summary>Game time run after each command, so that fades, loads and animations settle.</summary>
    public const float SettleSeconds = 3f;

    /// <summary>
    /// Scenes and prefabs are registered before the first LoadScene, because "privacy" is looked up
    /// by the name that Scenes.Register gives it. The settle afterwards lets the first scene finish
    /// starting before any command is read.
    /// </summary>
    public static void Start(string persistentDataPath = null)
    {
        Runtime.Reset(persistentDataPath);
        Scenes.Register();
        Runtime.Boot(typeof(GameManager).Assembly);
        SceneManager.LoadScene("privacy");
        Runtime.Wait(SettleSeconds);
    }

    /// <summary>
    /// Depth first from each root: a parent comes before its children, and children come in sibling
    /// order. Inactive objects are included.
    /// </summary>
    public static IEnumerable<GameObject> All()
    {
        foreach (var root in Runtime.Roots())
            foreach (var go in Walk(root.transform))
                yield return go;
    }

    static IEnumerable<GameObject> Walk(Transform t)
    {
        yield return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
            foreach (var go in Walk(t.GetChild(i)))
                yield return go;
    }

    /// <summary>Names from the root down; the second of two siblings of one name is "name@2".</summary>
    public static string PathOf(GameObject go)
    {
        // Built from the object upward, putting each name in front. Only the second and later
        // siblings of the same name get a suffix, so "Canvas/Menu/Window/Title" stays bare until a
        // second sibling named "Title" exists.
        string path = null;
        for (var t = go.transform; t != null; t = t.parent)
        {
            string name = t.gameObject.name;
            // Root objects are counted among Runtime.Roots(), and other objects among their
            // parent's children. Inactive siblings count too, so a suffix does not change when a
            // sibling is shown or hidden.
            var siblings = t.parent == null ? Runtime.Roots().Select(r => r.transform).ToList()
                : Enumerable.Range(0, t.parent.childCount).Select(i => t.parent.GetChild(i)).ToList();
            // The index is taken among same-named siblings only. Three "Close" siblings give
            // "Close", "Close@2" and "Close@3".
            int sameNameIndex = siblings.Where(s => s.gameObject.name == name).ToList().IndexOf(t);
            if (sameNameIndex > 0) name += "@" + (sameNameIndex + 1);
            path = path == null ? name : name + "/" + path;
        }
        return path;
    }

    /// <summary>The first active object with that path.</summary>
    public static GameObject Find(string path)
    {
        // Inactive objects are never returned, even when their path matches, so a closed window's
        // buttons read as "no such object".
        return All().FirstOrDefault(go => go.activeInHierarchy && PathOf(go) == path);
    }

    public static string Look()
    {
        var w = new StringWriter();
        w.WriteLine("== " + Runtime.ActiveSceneName);
        foreach (var go in All().Where(g => g.activeInHierarchy))
        {
            string path = PathOf(go);
            var text = go.GetComponent<Text>();
            if (text != null && text.enabled && !string.IsNullOrEmpty(text.text))
                w.WriteLine("text   " + path + ": " + Regex.Replace(text.text, "<[^>]*>", "").Replace("\n", " / "));
            var button = go.GetComponent<Button>();
            if (button != null)
                w.WriteLine("button " + path + (button.IsInteractable() ? "" : " [off]"));
            var slider = go.GetComponent<Slider>();
            if (slider != null)
                w.WriteLine("slider " + path + " = " + slider.value.ToString(CultureInfo.InvariantCulture));
            var dropdown = go.GetComponent<Dropdown>();
            if (dropdown != null)
                w.WriteLine("pick   " + path + " = " + dropdown.value + (dropdown.value < dropdown.options.Count ? " (" + dropdown.options[dropdown.value].text + ")" : ""));
        }
        return w.ToString();
    }

    /// <summary>Carries out one command line; returns what it prints, or null on quit or when the game quits.</summary>
    public static string Run(string line)
    {
        // "#" starts a comment anywhere in the line, so an object whose path contains "#" cannot
        // be named.
        int hash = line.IndexOf('#');
        if (hash >= 0) line = line.Substring(0, hash);
        line = line.Trim();
        // Blank and comment-only lines print nothing and run no game time.
        if (line.Length == 0) return "";
        int space = line.IndexOf(' ');
        string verb = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        switch (verb)
        {
            case "look":
                return Look();
            case "quit":
                return null;
            case "wait":
                // Runs exactly the given seconds, in invariant culture ("0.5"), and adds no settle
                // because it returns here.
                Runtime.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                return "";
            case "tap":
            case "hold":
                {
                    var go = Find(rest);
                    if (go == null) return "no such object: " + rest + "\n";
                    if (verb == "tap") Runtime.Tap(go); else Runtime.Hold(go);
                    break;
                }
            case "slide":
            case "pick":
                {
                    // The path is split from the value at the last space, so a path may contain
                    // spaces. "slide Canvas/Config/volumeBGM 7" sets 7.
                    int cut = rest.LastIndexOf(' ');
                    var go = cut < 0 ? null : Find(rest.Substring(0, cut));
                    if (go == null) return "no such object: " + rest + "\n";
                    string value = rest.Substring(cut + 1);
                    Runtime.BeforeInput();
                    if (verb == "slide" && go.GetComponent<Slider>() != null)
                        go.GetComponent<Slider>().value = float.Parse(value, CultureInfo.InvariantCulture);
                    else if (verb == "pick" && go.GetComponent<Dropdown>() != null)
                        go.GetComponent<Dropdown>().value = int.Parse(value);
                    else
                        return "not a " + (verb == "slide" ? "slider" : "dropdown") + ": " + rest + "\n";
                    break;
                }
            default:
                return "unknown command: " + verb + " (look, tap, hold, slide, pick, wait, quit)\n";
        }
        // When the command made the game ask to quit, the session ends without running more time.
        if (Runtime.QuitRequested) return null;
        Runtime.Wait(SettleSeconds);
        return "";
    }

    public static void Main(string[] args)
    {
        Console.OutputEncoding = System.Text.Encoding.UTF8;
        // The variable may be unset; Start is then given null.
        Start(Environment.GetEnvironmentVariable("GAME_PERSISTENT_DATA_PATH"));
        string line;
        // The loop stops at end of input, or when Run returns null for quit.
        while ((line = Console.ReadLine()) != null)
        {
            string output = Run(line);
            if (output == null) break;
            Console.Write(output);
        }
    }
}
