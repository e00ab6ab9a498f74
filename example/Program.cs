// The game's start. It plays the engine's part: it registers the scenes' builders, loads the menu,
// then takes one command a line from standard input and prints the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Game
{
    public const string Commands = "commands: press KEY..., axis Horizontal|Vertical VALUE, wait SECONDS, send OBJECT METHOD";
    /// <summary>
    /// The animator bool names Screen lists. A bool under any other name, or one that is off or
    /// never set, is not printed.
    /// </summary>
    static readonly string[] bools = { "walk", "pickup", "dead", "fadeIn", "StartCutscene" };
    /// <summary>
    /// Set through Application.quitting. Main checks it before reading each line, so commands typed
    /// after a quit are not run.
    /// </summary>
    static bool quit;

    public static string Scene;

    public static void Main()
    {
        Application.quitting += () => quit = true;
        Start();
        Console.WriteLine(Commands);
        Console.Write(Screen());
        string line;
        // Stops at the end of standard input, where ReadLine gives null, or once quit is set.
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Do(line);
            Console.Write(Screen());
        }
    }

    /// <summary>Loads the menu with the cursor shown; the menu clears what an earlier game left.</summary>
    public static void Start()
    {
        // The builders must be registered before LoadScene, which only logs an error for a name
        // with no builder.
        SceneManager.Register("menu", Scenes.Menu);
        SceneManager.Register("house", Scenes.House);
        SceneManager.Register("garden", Scenes.Garden);
        Input.SetAxis("Horizontal", 0);
        Input.SetAxis("Vertical", 0);
        Cursor.visible = true;
        // LoadScene only queues the name, so two steps are needed: the first builds the menu at
        // its end, and the second gives the new scripts Awake and Start.
        SceneManager.LoadScene("menu");
        Frames(2);
    }

    public static void Do(string line)
    {
        // A blank line gives no words, so words[0] throws IndexOutOfRangeException and the catch
        // prints the commands.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words[0])
            {
                case "press":
                    // An unknown key name makes Enum.Parse throw ArgumentException. The keys are
                    // down in the first step, and a load queued then is built at that step's end.
                    // The second step starts the new scripts.
                    Input.Press(words.Skip(1).Select(Enum.Parse<KeyCode>).ToArray());
                    Frames(2);
                    break;
                case "axis":
                    // No step runs here: the value holds until set again.
                    Input.SetAxis(words[1], float.Parse(words[2], CultureInfo.InvariantCulture));
                    break;
                case "wait":
                    // Seconds become whole frames. With deltaTime 0.02, wait 1 runs 50 steps and
                    // wait 0.5 runs 25.
                    Frames((int)Math.Round(double.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime));
                    break;
                case "send":
                    GameObject target = GameObject.Find(words[1]);
                    // Find sees only objects active in the hierarchy, and a missing object tests
                    // false.
                    if (target) target.SendMessage(words[2]); else Console.WriteLine("no active object " + words[1]);
                    break;
                default:
                    Console.WriteLine(Commands);
                    break;
            }
        }
        catch (Exception error) when (error is IndexOutOfRangeException || error is FormatException || error is ArgumentException)
        {
            // Only these three exception types from bad words are caught; any other error ends the
            // program.
            Console.WriteLine(Commands);
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    /// <summary>The scene, the player, every shown text and image, the animator bools that are on, the cursor.</summary>
    public static string Screen()
    {
        GameObject player = GameObject.Find("controller");
        StringBuilder screen = new StringBuilder($"== {Scene} | player {(player ? player.transform.position.ToString() : "-")} | cursor {(Cursor.visible ? "shown" : "hidden")}\n");
        foreach (Graphic shown in UnityEngine.Object.FindObjectsOfType<Graphic>())
        {
            // A graphic that is not a Text is taken as an Image. It shows its sprite's name, or
            // (image) when it has none.
            string content = shown is Text text ? $"\"{text.text}\"" : (shown as Image).sprite?.name ?? "(image)";
            screen.Append($"   {shown.name}: {content} {shown.color}\n");
        }
        foreach (Animator animator in UnityEngine.Object.FindObjectsOfType<Animator>())
        {
            foreach (string on in bools.Where(animator.GetBool))
            {
                screen.Append($"   {animator.name} {on}\n");
            }
        }
        return screen.ToString();
    }
}
