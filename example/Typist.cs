// The typed lines, as the user's taps and keys: click PATH, slide PATH VALUE, key NAME,
// wait SECONDS, show PATH. One line a frame; null from the source is the end of input.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public class Typist
{
    readonly Func<string> next;
    float waitUntil;

    public Typist(Func<string> next) { this.next = next; }

    /// <summary>
    /// Returns false only at the end of input, which ends the frame loop in Program. A blank line,
    /// including the empty string Program hands over when no line is waiting yet, does nothing and
    /// returns true.
    /// </summary>
    public bool Step()
    {
        // While a wait is running, frames keep advancing and no line is read.
        if (Time.time < waitUntil) return true;
        string line = next();
        if (line == null) return false;
        line = line.Trim();
        if (line == "") return true;
        Console.WriteLine("> " + line);
        // The line is split once, so the argument keeps its spaces; "slide GameMenu/Strength 0.5"
        // gives "slide" and "GameMenu/Strength 0.5".
        string[] word = line.Split(' ', 2);
        string arg = word.Length > 1 ? word[1] : "";
        switch (word[0])
        {
            case "click":
                var button = Active<Button>(arg);
                if (button) button.onClick.Invoke();
                break;
            case "slide":
                // The value is the text after the last space. With no space, space is -1, Math.Max
                // keeps the path at "", and the whole argument is parsed as the value.
                int space = arg.LastIndexOf(' ');
                var slider = Active<Slider>(arg.Substring(0, Math.Max(space, 0)));
                if (slider) slider.value = float.Parse(arg.Substring(space + 1), CultureInfo.InvariantCulture);
                break;
            case "key":
                // Enum.Parse throws on a name that KeyCode does not define.
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                break;
            case "wait":
                waitUntil = Time.time + float.Parse(arg, CultureInfo.InvariantCulture);
                break;
            case "show":
                Show(arg);
                break;
            default:
                Console.WriteLine("unknown line: " + line);
                break;
        }
        return true;
    }

    static T Active<T>(string path) where T : Component
    {
        // GameObject.Find returns only active objects, so a hidden button or slider is reported as
        // missing.
        var g = GameObject.Find(path);
        T c = g ? g.GetComponent<T>() : null;
        if (!c) Console.WriteLine("no active " + typeof(T).Name + " at " + path);
        return c;
    }

    static void Show(string path)
    {
        var g = Engine.Find(path, true);
        if (!g)
        {
            Console.WriteLine(path + ": not found");
            return;
        }
        string s = path + ": " + (g.activeInHierarchy ? "active" : "inactive");
        var text = g.GetComponent<Text>();
        var image = g.GetComponent<Image>();
        // A Text takes precedence over an Image when an object has both.
        if (text) s += " text \"" + text.text + "\"";
        else if (image) s += " sprite " + (image.sprite ? image.sprite.name : "none") + " alpha " + image.color.a.ToString(CultureInfo.InvariantCulture);
        Console.WriteLine(s);
    }
}
