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
    public const string Help = "commands: press <Component>.<Method> [args] | press <path/to/button> | type <path/to/field> <text> | touch down|up|move [x y] | key escape | back | wait <seconds> | show | quit";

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
        float x = Screen.width / 2f, y = Screen.height / 2f;
        if (words[0] == "touch" && words.Length > 3 && !(float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
            && float.TryParse(words[3], NumberStyles.Float, CultureInfo.InvariantCulture, out y)))
        {
            return "touch takes x and y as numbers";
        }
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
            case "type":
                Transform field = words.Length > 1 ? Find(words[1]) : null;
                TMP_InputField input = field == null ? null : field.GetComponent<TMP_InputField>();
                if (input == null || !input.gameObject.activeInHierarchy)
                {
                    return "No input field shown at " + (words.Length > 1 ? words[1] : "?");
                }
                input.text = string.Join(" ", words.Skip(2));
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
                if (words.Length != 2 || words[1] != "escape")
                {
                    return "key takes escape (the Back key)";
                }
                goto case "back";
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
    /// Presses a shown button: by its object's path, or by a call its scene listener makes
    /// (Component.Method and its arguments, see Scene.Listeners); a slider or toggle is moved by
    /// its argument field=value.
    /// </summary>
    string Press(string[] words)
    {
        if (words.Length == 0)
        {
            return "press what? " + Help;
        }
        if (words[0].Split('.').Length != 2)
        {
            Transform button = Find(words[0]);
            if (button == null || !Reachable(button.gameObject))
            {
                return "No button shown at " + words[0];
            }
            Host.Click(button.gameObject);
            return null;
        }
        string call = string.Join(" ", words.Select(w => w.Split('=')[0]));
        string value = words[words.Length - 1].Split('=').Skip(1).FirstOrDefault();
        var listener = Scene.Listeners(gs).FirstOrDefault(l => l.call == call && Reachable(l.widget));
        if (listener.widget == null)
        {
            return "No button shown for " + call;
        }
        Slider slider = listener.widget.GetComponent<Slider>();
        Toggle toggle = listener.widget.GetComponent<Toggle>();
        if (slider == null && toggle == null)
        {
            Host.Click(listener.widget);
            return null;
        }
        float number;
        bool on;
        if (slider != null && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
            slider.value = number;
        else if (toggle != null && bool.TryParse(value, out on))
            toggle.isOn = on;
        else
            return "Cannot read " + value + (slider != null ? " as a number" : " as true or false");
        listener.run();
        return null;
    }

    /// <summary>
    /// Whether a player sees the object: active, and not shrunk to nothing by a scale of 0 on its way up.
    /// </summary>
    static bool Shown(GameObject go)
    {
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale == Vector3.zero)
            {
                return false;
            }
        }
        return go.activeInHierarchy;
    }

    /// <summary>
    /// Whether a tap reaches the object: shown, and inside the topmost open dialog or ads screen if
    /// one is open (drawn last, as a canvas draws later objects over earlier ones; its background
    /// takes the taps on what lies under it).
    /// </summary>
    bool Reachable(GameObject go)
    {
        MonoBehaviour top = gs.gameUI.GetComponentsInChildren<MonoBehaviour>().LastOrDefault(c => c is UIDialogue || c is UIVideoAd);
        return Shown(go) && (top == null || go.transform.IsChildOf(top.transform));
    }

    /// <summary>
    /// The object at the path, under the scene's root or the canvas.
    /// </summary>
    Transform Find(string path)
    {
        return gs.transform.parent.Find(path) ?? gs.gameUI.transform.Find(path);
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
                .Where(t => t.enabled && !string.IsNullOrEmpty(t.text) && Shown(t.gameObject)).Select(t => t.text.Replace("\n", " ")).ToArray();
            if (texts.Length > 0)
            {
                lines.Add("  [" + field.Name + "] " + string.Join(" | ", texts));
            }
        }
        lines.Insert(0, "state " + GameState.currentGameState + ", screens: " + string.Join(", ", shown) + "; coins " + gs.coinsCount + ", gems " + gs.goldCount);
        return string.Join("\n", lines);
    }
}
