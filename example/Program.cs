// The example host: it does the engine's part for the game's scripts. It loads scene 0 (Scenes.cs
// builds each scene as Unity would load it), then runs one typed command a line until the input
// ends or the game quits; the README lists the commands.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Scenes.Start();
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
            Command(line);
    }

    public static void Command(string line)
    {
        string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        if (words.Length == 0)
            return;
        if ((words[0] == "show" || words[0] == "press" || words[0] == "release") && arg != null && GameObject.Find(arg) == null)
            Console.WriteLine("No " + arg + " here.");
        else if (words[0] == "wait")
            Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
        else if (words[0] == "show")
            Show(arg);
        else
        {
            if (words[0] == "load")
                SceneManager.LoadScene(arg);
            else if (words[0] == "press")
                GameObject.Find(arg).GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
            else if (words[0] == "release")
                GameObject.Find(arg).GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
            else
                Call(words[0], arg);
            // The frame of the tap, and the next one, where a scene that it loaded starts.
            Engine.Frame();
            Engine.Frame();
        }
    }

    // <Script>.<method> [argument]: as a UI event calls it on the active script of that type.
    static void Call(string name, string arg)
    {
        string[] parts = name.Split('.');
        System.Type type = typeof(MainMenus).Assembly.GetType(parts[0]);
        MonoBehaviour script = type == null ? null : (MonoBehaviour)UnityEngine.Object.FindObjectOfType(type);
        MethodInfo method = script == null || parts.Length < 2 ? null : type.GetMethod(parts[1]);
        if (method == null)
        {
            Console.WriteLine("No " + name + " here.");
            return;
        }
        ParameterInfo[] parameters = method.GetParameters();
        if (parameters.Length == 0)
            Engine.Call(script, parts[1]);
        else
            Engine.Call(script, parts[1], Argument(parameters[0].ParameterType, arg));
    }

    static object Argument(System.Type type, string arg)
    {
        if (type == typeof(int))
            return int.Parse(arg);
        if (type == typeof(float))
            return float.Parse(arg, CultureInfo.InvariantCulture);
        if (type == typeof(bool))
            return bool.Parse(arg);
        if (type == typeof(Slider))
        {
            Slider slider = new GameObject("Slider").AddComponent<Slider>();
            slider.value = float.Parse(arg, CultureInfo.InvariantCulture);
            UnityEngine.Object.Destroy(slider.gameObject);
            return slider;
        }
        if (type == typeof(Text))
        {
            Text text = new GameObject("InputField").AddComponent<Text>();
            text.text = arg;
            UnityEngine.Object.Destroy(text.gameObject);
            return text;
        }
        return arg;
    }

    // show: a line for each active object with UI; show <object>: its place and public fields.
    static void Show(string name)
    {
        if (name != null)
        {
            GameObject go = GameObject.Find(name);
            Console.WriteLine(go.name + " at " + go.transform.position);
            foreach (Component c in go.GetComponents<Component>())
                foreach (FieldInfo f in c.GetType().GetFields())
                    if (f.DeclaringType != typeof(Component) && !(c is Transform))
                        Console.WriteLine("  " + c.GetType().Name + "." + f.Name + " = " + Value(f.GetValue(c)));
            return;
        }
        foreach (GameObject go in Engine.Live())
        {
            string line = "";
            foreach (Component c in go.GetComponents<Component>())
            {
                if (c is Text)
                    line += " \"" + ((Text)c).text + "\"";
                if (c is Image)
                    line += " sprite " + Value(((Image)c).sprite) + " fill " + ((Image)c).fillAmount.ToString("0.##") + " " + ((Image)c).color;
                if (c is Button)
                    line += ((Button)c).interactable ? " interactable" : " not interactable";
                if (c is Scrollbar)
                    line += " value " + ((Scrollbar)c).value;
            }
            if (line != "")
                Console.WriteLine(go.name + ":" + line);
        }
    }

    static string Value(object value)
    {
        if (value is Material)
            return ((Material)value).name + " " + ((Material)value).color + " " + Value(((Material)value).mainTexture);
        if (value is UnityEngine.Object)
            return (UnityEngine.Object)value ? value.ToString() : "none";
        if (value is IList && !(value is string))
        {
            string list = "";
            foreach (object item in (IList)value)
                list += (list == "" ? "" : ", ") + Value(item);
            return "[" + list + "]";
        }
        return value == null ? "none" : value.ToString();
    }
}
