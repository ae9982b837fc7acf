// The start: plays Unity's part. It registers the two scenes, loads scene 0, steps frames at a
// fixed time step and reads the user's commands from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Reflection;
using System.Text;
using GameSparks.Core;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Runs the game without Unity's player, driven by text commands. It registers the scene builders,
/// loads scene 0, steps one frame, then reads standard input a line at a time; each line goes to
/// Run, which changes input or UI state and steps one frame. Objects are reached only by name
/// through Host.FindAny, and only while they are active in the hierarchy. A click goes to the
/// button's onClick, to a toggle flip, or by reflection to a public method on one of the object's
/// scripts. Screen reports what each showing object displays. A command's exception becomes its
/// message and the loop goes on; "quit" or the end of input ends it.
/// </summary>
public static class Program
{
    public static void Register()
    {
        // Scene index 0 is built by Scene0.Build and index 1 by Scene1.Build.
        Host.RegisterScene(0, Scene0.Build);
        Host.RegisterScene(1, Scene1.Build);
    }

    public static void Main(string[] args)
    {
        Register();
        // The data file is set to server.json beside the executable only when TAXI_SERVER is
        // unset; otherwise DataFile is left as it was.
        if (Environment.GetEnvironmentVariable("TAXI_SERVER") == null)
        {
            GSServer.DataFile = Path.Combine(AppContext.BaseDirectory, "server.json");
        }
        if (Environment.GetEnvironmentVariable("HTTP_PROXY") == null)
        {
            // Downloads (friends' photos) go to a proxy on this machine unless one is named.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:8080");
        }
        // Output is set before the load and the first Step, so anything Host writes from then on
        // reaches standard output.
        Host.Output = Console.WriteLine;
        Host.LoadScene(0);
        // Stepping once after the load lets the scene's first frame run before the first command
        // arrives.
        Host.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string answer;
            try
            {
                answer = Run(line);
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps a script's exception in TargetInvocationException, so
                // the inner exception's message is the one shown.
                answer = (e.InnerException ?? e).Message;
            }
            // Run returns null only for "quit".
            if (answer == null)
            {
                break;
            }
            // An empty answer prints nothing, so wait, type and successful clicks stay silent.
            if (answer.Length > 0)
            {
                Console.WriteLine(answer);
            }
        }
    }

    /// <summary>
    /// Runs one command and steps a frame after it. Returns what it prints, or null on quit.
    /// </summary>
    public static string Run(string line)
    {
        // "click  PlayButton" splits into ["click", "PlayButton"]: repeated spaces leave no empty
        // words.
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            // A blank line neither prints nor steps a frame.
            return string.Empty;
        }
        string answer = string.Empty;
        switch (words[0])
        {
            case "quit":
                return null;
            case "screen":
                return Screen();
            case "wait":
                // Wait returns without the extra Step the other commands take; with no number,
                // words[1] throws and its message is printed.
                Host.Wait(Number(words[1]));
                return string.Empty;
            case "tilt":
                // Only the x axis is set: "tilt 0.5" gives (0.5, 0, 0), which scripts see on the
                // frame stepped below.
                Input.acceleration = new Vector3(Number(words[1]), 0f, 0f);
                break;
            case "click":
                // The form is "click Name [Method [argument]]". Words after the third are joined
                // back with single spaces, so "click Car SetName Big Taxi" calls SetName with "Big
                // Taxi".
                answer = Click(Visible(words[1]), words.Length > 2 ? words[2] : null, words.Length > 3 ? string.Join(" ", words, 3, words.Length - 3) : null);
                break;
            case "type":
                // The whole text is replaced; "type EmailInput" alone clears it.
                Visible(words[1]).GetComponent<InputField>().text = words.Length > 2 ? string.Join(" ", words, 2, words.Length - 2) : string.Empty;
                break;
            case "press":
            case "release":
            case "drag":
                // Pointer tells the three commands apart by words[0].
                Pointer(Visible(words[1]), words);
                break;
            default:
                return "unknown command: " + words[0];
        }
        // Every command that changes state steps one frame, so its effects show in the next
        // "screen".
        Host.Step();
        return answer;
    }

    static float Number(string word)
    {
        // Invariant culture makes "0.5" parse the same in every locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>The named object, which the user can only reach while it shows.</summary>
    static GameObject Visible(string name)
    {
        GameObject go = Host.FindAny(name);
        if (go == null)
        {
            throw new ArgumentException("no object " + name);
        }
        // activeInHierarchy is false when any parent is inactive, so an object inside a hidden
        // panel counts as not showing.
        if (!go.activeInHierarchy)
        {
            throw new ArgumentException(name + " is not showing");
        }
        return go;
    }

    /// <summary>
    /// A click on a button: its onClick, or the named method of a script on the object, as the
    /// button's persistent listener would call it.
    /// </summary>
    static string Click(GameObject go, string method, string arg)
    {
        Button button = go.GetComponent<Button>();
        // A disabled button blocks both its onClick and any named method; the refusal is returned
        // as text, and the frame is still stepped.
        if (button != null && !button.interactable)
        {
            return go.name + " is not interactable";
        }
        if (method == null && button != null)
        {
            button.onClick.Invoke();
            return string.Empty;
        }
        // Without a method and without a Button, the object is treated as a toggle and its value
        // is flipped.
        if (method == null)
        {
            Toggle toggle = go.GetComponent<Toggle>();
            toggle.isOn = !toggle.isOn;
            return string.Empty;
        }
        // Scripts are searched in component order; the first public instance method with the right
        // name and one parameter (or none when no argument is given) is called.
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo info in script.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = info.GetParameters();
                if (info.Name != method || parameters.Length != (arg == null ? 0 : 1))
                {
                    continue;
                }
                object[] values = arg == null ? new object[0] : new object[] { Argument(parameters[0].ParameterType, arg) };
                info.Invoke(script, values);
                return string.Empty;
            }
        }
        return "no method " + method + " on " + go.name;
    }

    static object Argument(Type type, string arg)
    {
        // Objects are found by name without the showing check Visible makes, so a hidden object
        // can be passed.
        if (type == typeof(GameObject))
        {
            return Host.FindAny(arg);
        }
        if (type.IsEnum)
        {
            // Enum arguments are matched by member name.
            return Enum.Parse(type, arg);
        }
        // Other types are converted with invariant culture: "3" becomes the int 3 and "1.5" the
        // float 1.5.
        return Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    static void Pointer(GameObject go, string[] words)
    {
        EventTrigger trigger = go.GetComponent<EventTrigger>();
        PointerEventData data = new PointerEventData(null);
        if (words[0] == "press")
        {
            trigger.OnPointerDown(data);
        }
        else if (words[0] == "release")
        {
            trigger.OnPointerUp(data);
        }
        else
        {
            // "drag Name X Y" sets both position and delta to (X, Y), so the delta is measured
            // from the origin: "drag Wheel 10 -5" gives (10, -5) for both.
            data.position = new Vector2(Number(words[2]), Number(words[3]));
            data.delta = data.position;
            trigger.OnDrag(data);
        }
    }

    /// <summary>Every showing object's UI values and what it draws, a line each.</summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder();
        // Lines follow the order of Host.Objects, and each showing object can give one line per
        // component it has.
        foreach (GameObject go in Host.Objects)
        {
            if (!go.activeInHierarchy)
            {
                continue;
            }
            Text text = go.GetComponent<Text>();
            Toggle toggle = go.GetComponent<Toggle>();
            Slider slider = go.GetComponent<Slider>();
            Button button = go.GetComponent<Button>();
            InputField input = go.GetComponent<InputField>();
            Image image = go.GetComponent<Image>();
            Renderer renderer = go.GetComponent<Renderer>();
            if (text != null)
            {
                // A colour is added only when the text isn't white.
                screen.AppendLine(go.name + ": \"" + text.text + "\"" + (text.color.Equals(Color.white) ? string.Empty : " colour " + text.color));
            }
            if (image != null)
            {
                screen.AppendLine(go.name + ": image" + (image.sprite == null ? string.Empty : " \"" + image.sprite.name + "\""));
            }
            // A disabled renderer is left out; otherwise the name of its material's main texture
            // is shown, such as a paint named after its ColorID.
            if (renderer != null && renderer.enabled)
            {
                Texture texture = renderer.material.mainTexture;
                screen.AppendLine(go.name + ": renderer" + (texture == null ? string.Empty : " \"" + texture.name + "\""));
            }
            if (toggle != null)
            {
                screen.AppendLine(go.name + ": toggle " + (toggle.isOn ? "on" : "off"));
            }
            if (slider != null)
            {
                screen.AppendLine(go.name + ": slider " + slider.value.ToString(CultureInfo.InvariantCulture));
            }
            if (input != null)
            {
                screen.AppendLine(go.name + ": input \"" + input.text + "\"");
            }
            if (button != null)
            {
                screen.AppendLine(go.name + ": button" + (button.interactable ? string.Empty : " (disabled)"));
            }
        }
        // TrimEnd drops the final newline; with nothing showing, the result is empty.
        return screen.ToString().TrimEnd();
    }
}
