using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part at run time: the frame loop, a player's input as typed commands, and what the
/// screens show.
/// </summary>
public class Player
{
    public const float Frame = 1f / 30f;
    public const string Help = "commands: press <Component>.<Method> [args] | press <path/to/button> | touch down|up|move [x y] | key escape | back | wait <seconds> | show | quit";

    public readonly GameState gs;
    public bool quit;

    /// <summary>
    /// Builds the scene (saved progress in savePath), an Android device, and runs the first frames.
    /// </summary>
    public Player(string savePath, bool developmentBuild = false)
    {
        UnityEngine.Debug.isDebugBuild = developmentBuild;
        gs = Scene.Build(savePath);
        Application.platform = RuntimePlatform.Android;
        Step(2);
    }

    public void Step(int frames)
    {
        for (int i = 0; i < frames; i++)
        {
            Host.Step(Frame);
        }
        if (!quit && AndroidJavaClass.staticCalls.Contains("org.roid.sharp.ILBridge.exit"))
        {
            Quit();
        }
    }

    /// <summary>
    /// The app leaves: the engine sends the scripts its pause and quit messages, and the console ends.
    /// </summary>
    public void Quit()
    {
        quit = true;
        Host.Quit();
    }

    public void Wait(float seconds)
    {
        Step(Mathf.Max(1, (int)Math.Ceiling(seconds / Frame - 0.001f)));
    }

    /// <summary>
    /// Runs one typed command and answers with what the screens show, or with why it was not run.
    /// </summary>
    public string Execute(string line)
    {
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return Show();
        }
        float x = words.Length > 3 ? float.Parse(words[2], CultureInfo.InvariantCulture) : Screen.width / 2f;
        float y = words.Length > 3 ? float.Parse(words[3], CultureInfo.InvariantCulture) : Screen.height / 2f;
        switch (words[0] + (words.Length > 1 && words[0] == "touch" ? " " + words[1] : string.Empty))
        {
            case "press":
                string error = Press(words.Skip(1).ToArray());
                if (error != null)
                {
                    return error;
                }
                Step(1);
                break;
            case "touch down":
                Host.MouseDown(new Vector3(x, y));
                Step(1);
                break;
            case "touch move":
                Host.MouseMove(new Vector3(x, y));
                Step(1);
                break;
            case "touch up":
                Host.MouseUp(new Vector3(x, y));
                Step(1);
                break;
            case "key":
            case "back":
                Host.PressKey(KeyCode.Escape);
                Step(1);
                break;
            case "wait":
                float seconds;
                if (words.Length < 2 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                {
                    return "wait takes a number of seconds";
                }
                Wait(seconds);
                break;
            case "show":
                break;
            case "quit":
                Quit();
                return "bye";
            case "help":
                return Help;
            default:
                return "Unknown command: " + line + "\n" + Help;
        }
        return Show();
    }

    /// <summary>
    /// Presses a button: by the handler its onClick calls (Component.Method and its arguments; a
    /// Slider or Toggle argument is named field=value), or by the button object's path.
    /// </summary>
    string Press(string[] words)
    {
        if (words.Length == 0)
        {
            return "press what? " + Help;
        }
        GameObject root = gs.transform.parent.gameObject;
        string[] target = words[0].Split('.');
        if (target.Length != 2)
        {
            Transform button = root.transform.Find(words[0]) ?? gs.gameUI.transform.Find(words[0]);
            if (button == null || !button.gameObject.activeInHierarchy)
            {
                return "No button shown at " + words[0];
            }
            Host.Click(button.gameObject);
            return null;
        }
        Type type = typeof(GameState).Assembly.GetType(target[0]);
        if (type == null || !typeof(Component).IsAssignableFrom(type))
        {
            return "No screen or component named " + target[0];
        }
        Component component = Find(root, type);
        MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == target[1] && m.GetParameters().Length == words.Length - 1);
        if (component == null || method == null)
        {
            return "No " + words[0] + " taking " + (words.Length - 1) + " argument(s)";
        }
        if (!component.gameObject.activeInHierarchy && !(component is GameState))
        {
            return target[0] + " is not shown";
        }
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = new object[parameters.Length];
        for (int i = 0; i < args.Length; i++)
        {
            args[i] = Argument(component, parameters[i].ParameterType, words[i + 1]);
            if (args[i] == null)
            {
                return "Cannot read " + words[i + 1] + " as " + parameters[i].ParameterType.Name;
            }
        }
        object result = method.Invoke(component, args);
        if (result is System.Collections.IEnumerator routine)
        {
            ((MonoBehaviour)component).StartCoroutine(routine);
        }
        return null;
    }

    static object Argument(Component component, Type type, string word)
    {
        if (type == typeof(Slider) || type == typeof(Toggle))
        {
            string[] assignment = word.Split('=');
            FieldInfo field = component.GetType().GetField(assignment[0]);
            if (assignment.Length != 2 || field == null || field.FieldType != type)
            {
                return null;
            }
            object widget = field.GetValue(component);
            if (widget is Slider slider)
                slider.value = float.Parse(assignment[1], CultureInfo.InvariantCulture);
            else
                ((Toggle)widget).isOn = bool.Parse(assignment[1]);
            return widget;
        }
        try
        {
            return type.IsEnum ? Enum.Parse(type, word) : Convert.ChangeType(word, type, CultureInfo.InvariantCulture);
        }
        catch (Exception)
        {
            return null;
        }
    }

    static Component Find(GameObject root, Type type)
    {
        Component[] all = ((Array)typeof(GameObject).GetMethods().First(m => m.Name == "GetComponentsInChildren" && m.GetParameters().Length == 1)
            .MakeGenericMethod(type).Invoke(root, new object[] { true })).Cast<Component>().ToArray();
        return all.FirstOrDefault(c => c.gameObject.activeInHierarchy) ?? all.FirstOrDefault();
    }

    /// <summary>
    /// The screens shown, with the texts they show, and the wallets.
    /// </summary>
    public string Show()
    {
        List<string> lines = new List<string>();
        List<string> shown = new List<string>();
        foreach (FieldInfo field in typeof(GameUI).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            GameObject screen = (GameObject)field.GetValue(gs.gameUI);
            if (screen == null || !screen.activeInHierarchy)
            {
                continue;
            }
            shown.Add(field.Name);
            string[] texts = screen.GetComponentsInChildren<TextMeshProUGUI>()
                .Where(t => t.enabled && !string.IsNullOrEmpty(t.text)).Select(t => t.text.Replace("\n", " ")).ToArray();
            if (texts.Length > 0)
            {
                lines.Add("  [" + field.Name + "] " + string.Join(" | ", texts));
            }
        }
        lines.Insert(0, "state " + GameState.currentGameState + ", screens: " + string.Join(", ", shown) + "; coins " + gs.coinsCount + ", gems " + gs.goldCount);
        return string.Join("\n", lines);
    }
}
