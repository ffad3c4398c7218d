// The host's part of the engine: loads the first scene, runs the frames and hands on the player's commands.
using System;
using System.Linq;
using System.Reflection;
using Prime31;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Length of every simulated frame, 1/30 s. Wait and Swipe turn seconds into a count of these
    /// frames, and click runs exactly one.
    /// </summary>
    const float frame = 1f / 30;
    /// <summary>
    /// Printed by Do whenever a command fails to parse or names an object, scene or method that
    /// cannot be found.
    /// </summary>
    const string usage = "usage: load SCENE | wait SECONDS | key W|A|D|UpArrow|LeftArrow|RightArrow down|up"
        + " | press ZONE | release ZONE | swipe ZONE DX DY SECONDS | click X Y | call OBJECT METHOD [ARG]"
        + " | hit OBJECT [PART] | ads adcolony|admob on|off | ads unity finished|skipped|failed|off | screen";

    /// <summary>
    /// Pointer data shared by a press, the drags of a swipe and the release, so the release
    /// handlers see the last dragged position.
    /// </summary>
    static PointerEventData pointer;

    /// <summary>
    /// Reads commands from standard input until the input ends or the game calls Application.Quit.
    /// Each command is echoed before it runs, so the output reads as a transcript.
    /// </summary>
    public static void Main()
    {
        Start();
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            Console.WriteLine("> " + line);
            Do(line);
        }
        // Writes the player preferences to disk once the loop ends, so a later run starts from
        // them.
        PlayerPrefs.Save();
    }

    public static void Start()
    {
        // This must be set before the first load, because Engine.Load builds each scene by calling
        // this delegate.
        Engine.sceneBuilder = Scenes.Build;
        Application.LoadLevel("Loader");
    }

    public static void Do(string line)
    {
        try
        {
            // Words are split on spaces with empty entries dropped. A blank line gives no words,
            // so w[0] throws IndexOutOfRangeException and the usage text is printed.
            Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException || e is InvalidCastException)
        {
            // Bad input shows up as one of the caught types: FormatException from float.Parse,
            // Find or Run's own checks, IndexOutOfRangeException for missing words,
            // ArgumentException from Enum.Parse and InvalidCastException from Convert.ChangeType.
            Console.WriteLine(usage);
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "load":
                // Only the names Scenes can build are accepted.
                if (!Scenes.names.Contains(w[1]))
                    throw new FormatException();
                Application.LoadLevel(w[1]);
                break;
            case "wait":
                Wait(float.Parse(w[1]));
                break;
            case "key":
                // Enum.Parse throws ArgumentException for a name outside KeyCode. A key stays in
                // Input.keys until a matching up, and a repeated down changes nothing because keys
                // is a set.
                KeyCode key = Enum.Parse<KeyCode>(w[1]);
                if (w[2] == "down")
                    Input.keys.Add(key);
                else if (w[2] == "up")
                    Input.keys.Remove(key);
                else
                    throw new FormatException();
                break;
            case "press":
                Press(Find(w[1]));
                break;
            case "release":
                Release(Find(w[1]));
                break;
            case "swipe":
                Swipe(Find(w[1]), float.Parse(w[2]), float.Parse(w[3]), float.Parse(w[4]));
                break;
            case "click":
                // GetMouseButtonDown(0) sees the click for exactly one frame, because clicked is
                // cleared right after that frame.
                Input.mousePosition = new Vector3(float.Parse(w[1]), float.Parse(w[2]), 0);
                Input.clicked = true;
                Engine.Frame(frame);
                Input.clicked = false;
                break;
            case "call":
                Call(Find(w[1]), w[2], w.Skip(3).ToArray());
                break;
            case "hit":
                // Builds a collision against the named object. Its one contact's own collider is
                // the Collider of the optional PART, F1 by default. The collision is left in the
                // hit field of F1's Rigidbody, and no frame runs here.
                Collision touch = new Collision { gameObject = Find(w[1]) };
                touch.contacts = new[] { new ContactPoint { thisCollider = Find(w.Length > 2 ? w[2] : "F1").GetComponent<Collider>() } };
                Find("F1").GetComponent<Rigidbody>().hit = touch;
                break;
            case "ads":
                Ads(w[1], w[2]);
                break;
            case "screen":
                Screen();
                break;
            default:
                throw new FormatException();
        }
    }

    /// <summary>
    /// Like GameObject.Find, this only sees active objects. A miss becomes FormatException, so Do
    /// prints the usage.
    /// </summary>
    static GameObject Find(string name)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
            throw new FormatException();
        return found;
    }

    static void Wait(float seconds)
    {
        // Rounds to whole frames: 1 second runs 30 frames, 0.5 runs 15, and 0.01 runs none.
        for (int i = 0; i < Math.Round(seconds / frame); i++)
            Engine.Frame(frame);
    }

    static void Press(GameObject zone)
    {
        // A fresh pointer starts with position and pressPosition at zero, so the drag positions
        // Swipe sets are offsets from the press.
        pointer = new PointerEventData();
        foreach (IPointerDownHandler handler in zone.components.OfType<IPointerDownHandler>())
            handler.OnPointerDown(pointer);
    }

    static void Release(GameObject zone)
    {
        // If nothing has been pressed yet, a fresh pointer is passed, so handlers never get null.
        foreach (IPointerUpHandler handler in zone.components.OfType<IPointerUpHandler>())
            handler.OnPointerUp(pointer ?? new PointerEventData());
    }

    static void Swipe(GameObject zone, float dx, float dy, float seconds)
    {
        // There is at least one drag frame. For example, 0.2 s with DX 60 gives 6 frames, and the
        // X positions 10, 20, … 60 step evenly up to the full offset.
        int frames = Math.Max(1, (int)Math.Round(seconds / frame));
        Press(zone);
        for (int i = 1; i <= frames; i++)
        {
            Engine.Frame(frame);
            pointer.position = new Vector2(dx * i / frames, dy * i / frames);
            foreach (IDragHandler handler in zone.components.OfType<IDragHandler>())
                handler.OnDrag(pointer);
        }
        // One more frame passes after the last drag and before the release, so the game sees the
        // finished drag while the finger is still down.
        Engine.Frame(frame);
        Release(zone);
    }

    /// <summary>
    /// Invokes the named public method on the first MonoBehaviour of the object that has it. Each
    /// word is converted to its parameter type, so "50" becomes 50 for an int parameter.
    /// </summary>
    static void Call(GameObject target, string name, string[] args)
    {
        foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(name);
            if (method == null)
                continue;
            ParameterInfo[] parameters = method.GetParameters();
            // The argument count must match exactly; optional parameters are not filled in.
            if (parameters.Length != args.Length)
                throw new FormatException();
            method.Invoke(behaviour, parameters.Select((p, i) => Convert.ChangeType(args[i], p.ParameterType)).ToArray());
            return;
        }
        // Reached when no behaviour on the object has a method of that name.
        throw new FormatException();
    }

    /// <summary>
    /// For unity, any state but off is parsed case-insensitively as a ShowResult and makes videos
    /// available. Off only marks them unavailable and keeps the last result. The other networks
    /// accept just on or off.
    /// </summary>
    static void Ads(string network, string state)
    {
        bool on = state == "on";
        if (network == "unity")
        {
            if (state != "off")
                Advertisement.result = Enum.Parse<ShowResult>(state, true);
            Advertisement.available = state != "off";
        }
        else if (!on && state != "off")
            throw new FormatException();
        else if (network == "adcolony")
            AdColony.available = on;
        else if (network == "admob")
            AdMobAndroid.available = on;
        else
            throw new FormatException();
    }

    /// <summary>
    /// Lists every active object in creation order, with its text and whether its image is enabled.
    /// </summary>
    static void Screen()
    {
        foreach (GameObject g in Engine.objects.Where(g => g.activeSelf))
        {
            Text text = g.GetComponent<Text>();
            GUITexture image = g.GetComponent<GUITexture>();
            Console.WriteLine(g.name + (text != null ? ": " + text.text : "")
                + (image != null ? (image.enabled ? " [image shown]" : " [image hidden]") : ""));
        }
    }
}
