// Does the engine's part, and no more: builds the scene's objects in code, wires their fields as a
// scene would, runs the frames and hands typed commands on as clicks, typing and presses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds one scene and keeps it for the program's life. Each object made is kept in creation
/// order, and every message and frame walks that order, so the play area's scripts run before the
/// buttons', the menu's and the score keeper's.
/// </summary>
public class Scene
{
    /// <summary>
    /// Seconds per frame, used both as Time.deltaTime and to turn a wait into frames: wait 1 runs
    /// 50 frames, wait 1.5 runs 75.
    /// </summary>
    const float FrameTime = 0.02f;

    readonly List<GameObject> objects = new List<GameObject>();
    readonly Dictionary<string, GameObject> buttons = new Dictionary<string, GameObject>();
    readonly GameObject scoreText, nameText;
    public readonly GameObject playArea;

    /// <summary>
    /// All fields are wired before Awake and Start are sent, as a loaded scene's would be; one
    /// frame then runs so that the first screen printed is a repainted one.
    /// </summary>
    public Scene(string scoreURL)
    {
        Time.deltaTime = FrameTime;

        playArea = Add("play area");
        SimonCore core = playArea.AddComponent<SimonCore>();
        playArea.AddComponent<AudioSource>();
        // The indexer makes the "open" state on first use; at speed 1 it stops once Advance has
        // summed about 50 frames of 0.02, or when a negative speed brings its time to 0 or below.
        playArea.AddComponent<Animation>()["open"].length = 1.0f;

        // Button puts the color on the second material, the one Show reads.
        core.redButton = Button("red", new Color(1.0f, 0.0f, 0.0f));
        core.redButton.AddComponent<RedButtonScript>().playArea = playArea;
        core.greenButton = Button("green", new Color(0.0f, 1.0f, 0.0f));
        core.greenButton.AddComponent<GreenButtonScript>().playArea = playArea;
        core.blueButton = Button("blue", new Color(0.0f, 0.0f, 1.0f));
        core.blueButton.AddComponent<BlueButtonScript>().playArea = playArea;
        core.yellowButton = Button("yellow", new Color(1.0f, 1.0f, 0.0f));
        core.yellowButton.AddComponent<YellowButtonScript>().playArea = playArea;

        // Clips are named so that a played sound prints as "sound red", "sound die" and so on, the
        // lines the tests pick out.
        core.buttonsound0 = new AudioClip { name = "red" };
        core.buttonsound1 = new AudioClip { name = "green" };
        core.buttonsound2 = new AudioClip { name = "blue" };
        core.buttonsound3 = new AudioClip { name = "yellow" };
        core.diesound = new AudioClip { name = "die" };

        scoreText = Add("score text");
        scoreText.AddComponent<GUIText>();
        core.scoreObject = scoreText;
        nameText = Add("name text");
        nameText.AddComponent<GUIText>();

        GameObject menu = Add("menu");
        MenuScreens screens = menu.AddComponent<MenuScreens>();
        screens.simonObject = playArea;
        screens.nameObject = nameText;
        // Every texture is a blank placeholder named after its field.
        foreach (FieldInfo field in typeof(MenuScreens).GetFields())
            if (field.FieldType == typeof(Texture2D))
                field.SetValue(screens, new Texture2D(64, 32) { name = field.Name.Replace("GUI_", "") });
        core.menuObject = menu;

        GameObject scoreKeeper = Add("score keeper");
        ScoreKeeper keeper = scoreKeeper.AddComponent<ScoreKeeper>();
        keeper.scoreObject = scoreText;
        keeper.nameObject = nameText;
        keeper.scoreURL = scoreURL;
        core.scoreKeeper = scoreKeeper;

        // Awake reaches every object before any Start; objects with no script, such as the two
        // text objects, take no message and print no warning.
        SendToAll("Awake");
        SendToAll("Start");
        Frame();
        Show();
    }

    GameObject Add(string name)
    {
        GameObject gameObject = new GameObject(name);
        objects.Add(gameObject);
        return gameObject;
    }

    GameObject Button(string name, Color color)
    {
        GameObject button = Add(name);
        button.AddComponent<Renderer>().materials = new[] { new Material(), new Material { color = color } };
        buttons[name] = button;
        return button;
    }

    void SendToAll(string methodName)
    {
        foreach (GameObject gameObject in objects)
            gameObject.SendMessage(methodName, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// Every object's Update, FixedUpdate and both OnGUI passes run before any animation moves, so
    /// a clip started this frame gains its first 0.02 at the frame's end.
    /// </summary>
    void Frame()
    {
        SendToAll("Update");
        SendToAll("FixedUpdate");
        // As in the engine, a pass for the input's event, then the repaint that the screen shows.
        SendToAll("OnGUI");
        // Clearing input after the event pass makes a click or a typing act once; clearing drawn
        // keeps only the repaint's controls for Show.
        GUI.clicked = GUI.typed = null;
        GUI.drawn.Clear();
        SendToAll("OnGUI");
        foreach (GameObject gameObject in objects)
            gameObject.GetComponent<Animation>()?.Advance(Time.deltaTime);
    }

    /// <summary>click NAME, type TEXT, press red|green|blue|yellow or wait SECONDS; then shows the screen.</summary>
    public void Command(string line)
    {
        // The split keeps spaces in the argument, so "type Ann Lee" types "Ann Lee"; an empty line
        // gives an empty command word and the help text.
        string[] words = line.Trim().Split(' ', 2);
        string argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                GUI.clicked = argument;
                Frame();
                break;
            case "type":
                GUI.typed = argument;
                Frame();
                break;
            case "press" when buttons.ContainsKey(argument):
                buttons[argument].SendMessage("OnMouseDown");
                Frame();
                break;
            // The invariant culture reads "1.5" with a point on any locale; the count is rounded,
            // so wait 0.02 runs one frame and a zero or negative wait runs none but still shows
            // the screen.
            case "wait" when float.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                for (int frames = (int)Math.Round(seconds / FrameTime); frames > 0; frames--)
                    Frame();
                break;
            default:
                Console.WriteLine("commands: click NAME, type TEXT, press red|green|blue|yellow, wait SECONDS");
                // Help returns before Show, so nothing else is printed.
                return;
        }
        Show();
    }

    void Show()
    {
        Console.WriteLine("screen: " + string.Join(", ", GUI.drawn));
        Console.WriteLine("score: " + scoreText.guiText.text + ", name: \"" + nameText.guiText.text + "\"");
        Console.WriteLine("buttons: " + string.Join(", ", buttons.Select(button =>
        {
            // Two decimals in an invariant format give fixed text, such as "red (1.00 0.00 0.00)"
            // for the color the button is built with.
            Color color = button.Value.GetComponent<Renderer>().materials[1].color;
            return FormattableString.Invariant($"{button.Key} ({color.r:0.00} {color.g:0.00} {color.b:0.00})");
        })));
    }
}

public static class Program
{
    /// <summary>The one argument is the scoring address, by default a score server on this machine.</summary>
    public static void Main(string[] args)
    {
        // With no argument the default matches the score server's own default prefix, so the two
        // meet when both start with no argument.
        Scene scene = new Scene(args.Length > 0 ? args[0] : "http://127.0.0.1:8085/");
        string line;
        while ((line = Console.ReadLine()) != null)
            scene.Command(line);
    }
}
