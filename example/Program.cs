// Does Unity's part for the game's scripts: registers the scenes (Scenes.cs), runs the frames and turns
// typed commands into the player's taps and drags and the contacts that physics would report.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class Host
{
    const string Usage = "commands: tap NAME | drag X1 Y1 X2 Y2 | hit A B | touch A B | wait SECONDS | show";
    /// <summary>
    /// registered makes Boot call Register only once, so a second Boot does not add every scene
    /// again; quit is set by Application.quitting and ends both the read loop in Main and a running
    /// wait.
    /// </summary>
    static bool registered, quit;

    /// <summary>
    /// Reads one command per line until input ends or the game quits. A missing argument
    /// (IndexOutOfRangeException) or a bad number (FormatException) prints the usage line and the
    /// loop goes on; any other exception is not caught.
    /// </summary>
    static void Main()
    {
        Boot();
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            // Echoes each command when input comes from a file or pipe, so the output reads as a
            // transcript with each command above its result.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line);
            try
            {
                Do(line);
            }
            catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    /// <summary>Registers the scenes in build order once, then loads the main menu.</summary>
    public static void Boot()
    {
        if (!registered)
        {
            Register();
            Application.quitting += () => quit = true;
            registered = true;
        }
        // Cleared on every Boot, so booting again after a quit lets commands and waits run again.
        quit = false;
        SceneManager.LoadScene("mainmenu");
        // LoadScene only queues the name; this frame builds the menu at its end and then gives the
        // new scripts Awake and Start, so the menu is live before the first command.
        Engine.Frame();
    }

    public static void Do(string line)
    {
        // Empty entries are dropped, so extra spaces do no harm; a blank line gives an empty
        // array, FirstOrDefault returns null and nothing happens.
        var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (a.FirstOrDefault())
        {
            case null:
                break;
            case "tap":
                Tap(a[1]);
                break;
            case "drag":
                // A drag is two frames: the finger goes down at the first screen point, then up at
                // the second. Coordinates are parsed with the invariant culture, so "1.5" works
                // whatever the machine's locale.
                Engine.Frame(() => Input.Touch(true, new Vector3(Number(a[1]), Number(a[2]))));
                Engine.Frame(() => Input.Touch(false, new Vector3(Number(a[3]), Number(a[4]))));
                break;
            case "hit":
            case "touch":
                Contact(a[1], a[2], a[0] == "hit");
                break;
            case "wait":
                // Seconds become whole frames: wait 1 is 1 / 0.02 = 50 frames, while wait 0.01
                // rounds 0.5 to even, which is 0, so no frame runs. The loop stops early if the
                // game quits.
                for (int n = (int)Math.Round(Number(a[1]) / Engine.Step); n > 0 && !quit; n--) Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine(Usage);
                break;
        }
    }

    /// <summary>The newest active object with that name (a clone's too) or tag, other than one already chosen.</summary>
    public static GameObject Find(string name, GameObject other = null) =>
        Engine.scene.LastOrDefault(g => g != other && g.activeInHierarchy && (g.name == name || g.name == name + "(Clone)" || g.tag == name));

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    static void Tap(string name)
    {
        // Sorting by activeInHierarchy moves active buttons to the end, so LastOrDefault prefers
        // an active one, and the newest if there are several; an inactive match is chosen only
        // when no active button has that name.
        var found = Engine.scene.Where(g => g.name == name && g.GetComponent<Button>() != null).OrderBy(g => g.activeInHierarchy).LastOrDefault();
        var button = found?.GetComponent<Button>();
        // The checks run in order (missing, then hidden, then not interactable); only a button
        // that passes all three has its listeners run, inside one frame.
        if (found == null) Console.WriteLine("no button " + name + " here");
        else if (!found.activeInHierarchy) Console.WriteLine(name + " is hidden");
        else if (!button.IsInteractable()) Console.WriteLine(name + " can't be pressed");
        else Engine.Frame(button.onClick.Invoke);
    }

    /// <summary>A hit stops the moving bodies, then both get OnCollisionEnter2D, and OnCollisionExit2D a frame later;
    /// a touch gives both OnTriggerEnter2D with the other's collider.</summary>
    static void Contact(string first, string second, bool hit)
    {
        var x = Find(first);
        // Passing x excludes it, so "hit coin coin" picks two different coins instead of the same
        // one twice.
        var y = Find(second, x);
        if (x == null || y == null)
        {
            Console.WriteLine("no " + (x == null ? first : second) + " here");
            return;
        }
        // Each side gets the message only if it is still active when its turn comes; x goes first,
        // so a handler on x that hides y stops y's message.
        void Both(string message, Func<GameObject, object> with)
        {
            if (x.activeInHierarchy) Engine.Send(x, message, with(y));
            if (y.activeInHierarchy) Engine.Send(y, message, with(x));
        }
        Engine.Frame(() =>
        {
            if (!hit)
            {
                Both("OnTriggerEnter2D", g => g.GetComponent<Collider2D>());
                return;
            }
            foreach (var body in new[] { x, y }.Select(g => g.GetComponent<Rigidbody2D>()).Where(r => r != null)) body.velocity = default;
            Both("OnCollisionEnter2D", g => new Collision2D { gameObject = g });
            // Later runs at the start of the next frame, so the exit comes one frame after the
            // enter, and each side's activity is checked again then.
            Engine.Later(() => Both("OnCollisionExit2D", g => new Collision2D { gameObject = g }));
        });
    }

    /// <summary>Prints what the player sees: objects, their place, sprite and alpha, texts, buttons and sliders.</summary>
    static void Show()
    {
        // current holds the name of the last scene that was built.
        Console.WriteLine("[" + current + "]");
        var shown = Engine.scene.Where(g => g.activeInHierarchy).ToList();
        // Each object that is not a clone gets its own line; clones are counted per name in the
        // second loop.
        foreach (var g in shown.Where(g => !g.name.EndsWith("(Clone)")))
        {
            var line = g.name;
            var r = g.GetComponent<SpriteRenderer>();
            if (r != null || g.GetComponent<Camera>() != null) line += $" at ({Format(g.transform.position.x)}, {Format(g.transform.position.y)})";
            if (r != null) line += " sprite " + r.sprite?.name + (r.color.a < 1 ? " alpha " + Format(r.color.a) : "");
            var t = g.GetComponent<Text>();
            var s = g.GetComponent<Slider>();
            var b = g.GetComponent<Button>();
            // A disabled Text or Slider hides the object's whole line, name included, not just its
            // value.
            if (t != null && !t.enabled || s != null && !s.enabled) continue;
            if (t != null) line += " \"" + t.text + "\"";
            if (s != null) line += " value " + Format(s.value);
            if (b != null) line += b.IsInteractable() ? " [button]" : " [button, can't press]";
            Console.WriteLine(line);
        }
        foreach (var c in shown.Where(g => g.name.EndsWith("(Clone)")).GroupBy(g => g.name))
        {
            // Rotations of zero are left out: three "wall(Clone)" objects with z angles 0, 45 and
            // 0 print "wall(Clone) x3 angle 45".
            var angles = c.Select(g => g.transform.rotation.eulerAngles.z).Where(z => z != 0).Select(Format).ToList();
            Console.WriteLine(c.Key + " x" + c.Count() + (angles.Count > 0 ? " angle " + string.Join(", ", angles) : ""));
        }
    }

    /// <summary>
    /// At most two decimals and no trailing zeros: 3 prints "3", 0.5 prints "0.5", 1.234 prints
    /// "1.23".
    /// </summary>
    static string Format(float f) => f.ToString("0.##", CultureInfo.InvariantCulture);
}
