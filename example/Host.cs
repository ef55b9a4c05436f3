/*
 * Drives the game from text. Start clears the engine and MVC tables, registers the built scenes,
 * loads scene 0 and runs its first frame. Execute reads the first word of a line as one action (a
 * method call, a press, a key, the axis, a contact, a timed run or a printout), then steps one
 * frame. Find resolves the slash paths that commands use, and Show prints an object tree with its
 * UI state.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: starts the game on scene 0 and runs one typed command and one frame at
/// a time.
/// </summary>
public static class Host
{
    public static void Start()
    {
        // Clearing the engine and the three MVC tables first lets a later Start begin with no
        // objects, models, views or command mappings left from before.
        Engine.Reset();
        MVC.Models.Clear();
        MVC.Views.Clear();
        MVC.CommandMap.Clear();
        Application.platform = RuntimePlatform.Android;
        // Register fills Engine.Scenes and Engine.Prefabs, so it runs before scene 0 is loaded by
        // index.
        Scenes.Register();
        SceneManager.LoadScene(0);
        // The first frame loads scene 0 and starts it.
        Engine.Step();
    }

    /// <summary>
    /// Runs one command line, then one frame. False once the game is to end.
    /// </summary>
    public static bool Execute(string line)
    {
        // Empty entries are dropped, so runs of spaces still give one word per token. A blank line
        // gives no words and returns without stepping a frame, as a '#' line does.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
            return true;
        switch (words[0])
        {
            case "call":
                // The optional fourth word is the argument: "call Panel Open 3" looks for a
                // one-parameter method Open, while "call Panel Open" looks for one with no
                // parameters.
                Call(Find(words[1]), words[2], words.Length > 3 ? words[3] : null);
                break;
            case "press":
                Press(Find(words[1]));
                break;
            case "key":
                // The key name is matched ignoring case, so "space" and "Space" give the same
                // KeyCode. An unknown name makes Enum.Parse throw ArgumentException, which Program
                // reports as an error.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true));
                break;
            case "axis":
                // Invariant culture makes "-0.5" parse the same whatever the machine's locale.
                Input.horizontal = float.Parse(words[1], CultureInfo.InvariantCulture);
                break;
            case "touch":
                Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionEnter2D");
                break;
            case "leave":
                Engine.Contact(Find(words[1]), Find(words[2]), "OnCollisionExit2D");
                break;
            case "trigger":
                Engine.Contact(Find(words[1]), Find(words[2]), "OnTriggerEnter2D");
                break;
            case "wait":
                Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Engine.FlushLog();
                Engine.Log.Write(Show(Find(words[1]), ""));
                break;
            case "quit":
                return false;
            default:
                throw new ArgumentException("unknown command: " + words[0]);
        }
        Engine.Step();
        return !Application.quitRequested;
    }

    /// <summary>
    /// Object names joined by '/'; the first is a scene root or any active object, and "#N" picks
    /// the N-th child of that name.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] parts = path.Split('/');
        // The first name is looked for among the scene roots before GameObject.Find, so a root
        // wins over any other active object of the same name.
        GameObject current = Engine.Roots.FirstOrDefault(g => g.name == parts[0]) ?? GameObject.Find(parts[0]);
        foreach (string part in parts.Skip(1))
        {
            if (current == null)
                break;
            string[] name = part.Split('#');
            // The index counts only children with that name, from zero: "Menu/Item#1" skips the
            // first child named Item and takes the second.
            int index = name.Length > 1 ? int.Parse(name[1]) : 0;
            Transform child = Enumerable.Range(0, current.transform.childCount).Select(current.transform.GetChild)
                .Where(c => c.name == name[0]).Skip(index).FirstOrDefault();
            current = child == null ? null : child.gameObject;
        }
        if (current == null)
            throw new ArgumentException("no object at " + path);
        return current;
    }

    // What a button wired to that method does: the first behaviour that has it.
    static void Call(GameObject target, string method, string argument)
    {
        // Behaviours are tried in component order, and the first one with a public method of that
        // name and parameter count wins; later behaviours are not called.
        foreach (MonoBehaviour behaviour in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo info = behaviour.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (argument == null ? 0 : 1));
            if (info == null)
                continue;
            int number;
            // A numeric argument is passed as an int and anything else as the string: "3" becomes
            // 3, while "red" stays "red".
            object value = int.TryParse(argument, out number) ? (object)number : argument;
            Engine.Guard(() => info.Invoke(behaviour, argument == null ? null : new[] { value }), null);
            return;
        }
        throw new ArgumentException("no method " + method + " on " + target.name);
    }

    static void Press(GameObject target)
    {
        Button button = target.GetComponent<Button>();
        Toggle toggle = target.GetComponent<Toggle>();
        // A toggle is flipped whatever its state, while a button is clicked only when it is
        // enabled and active in the hierarchy. An object with both is handled as a toggle.
        if (toggle != null)
            Engine.Guard(() => toggle.isOn = !toggle.isOn, false);
        else if (button != null && button.enabled && target.activeInHierarchy)
            Engine.Guard(() => { button.onClick.Invoke(); return true; }, false);
        else
            Debug.Log(target.name + " can't be pressed");
    }

    public static string Show(GameObject target, string indent)
    {
        // activeSelf marks only objects that are switched off themselves; a child of a hidden
        // object shows no marker of its own.
        StringBuilder line = new StringBuilder(indent + target.name + (target.activeSelf ? "" : " (hidden)"));
        Text text = target.GetComponent<Text>();
        Image image = target.GetComponent<Image>();
        Slider slider = target.GetComponent<Slider>();
        Toggle toggle = target.GetComponent<Toggle>();
        Button button = target.GetComponent<Button>();
        SpriteRenderer renderer = target.GetComponent<SpriteRenderer>();
        if (renderer != null && renderer.sprite != null)
            line.Append(" <" + renderer.sprite.name + ">");
        if (text != null)
            line.Append(" \"" + text.text + "\"");
        if (image != null && (image.overrideSprite ?? image.sprite) != null)
            line.Append(" <" + (image.overrideSprite ?? image.sprite).name + ">");
        // A red channel below 1 is printed as gray.
        if (image != null && image.color.r < 1)
            line.Append(" gray");
        if (slider != null)
            line.Append(" " + slider.value + "/" + slider.maxValue);
        if (toggle != null)
            line.Append(toggle.isOn ? " [x]" : " [ ]");
        if (button != null && !button.enabled)
            line.Append(" (disabled)");
        line.Append('\n');
        // Children are listed whether active or not, and each level is indented two more spaces.
        for (int i = 0; i < target.transform.childCount; i++)
            line.Append(Show(target.transform.GetChild(i).gameObject, indent + "  "));
        return line.ToString();
    }
}
