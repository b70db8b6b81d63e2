// The console host: it plays the engine's part for the game's scripts. It registers the scenes,
// runs the frames and passes a player's presses, clicks and hits; the game's rules stay in src/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Host
{
    /// <summary>
    /// Each Frame stands for this much time before Time.timeScale is applied, and Wait counts
    /// frames by it, so slow motion shortens the game time that passes but not the number of
    /// frames.
    /// </summary>
    public const float FrameTime = 0.02f;
    public bool Quit;
    /// <summary>
    /// Written by Click and read by Press; it is null after a click that hit no collider.
    /// </summary>
    GameObject lastClicked;

    /// <summary>dotnet run --project example [scene]: commands come one a line on standard input.</summary>
    public static void Main(string[] args)
    {
        var host = new Host();
        host.Load(args.Length > 0 ? args[0] : "MainMenu");
        string line;
        while (!host.Quit && (line = Console.ReadLine()) != null) host.Run(line);
    }

    public Host()
    {
        SceneManager.Register("MainMenu", Scenes.MainMenu);
        SceneManager.Register("LVL1", Scenes.Level);
        SceneManager.Register("Redactor", Scenes.Redactor);
        Application.quitting += () => Quit = true;
    }

    public void Load(string scene)
    {
        // LoadScene only records the name: the end of the first frame builds the scene, and the
        // second frame sends Awake and Start to the new behaviours and runs their first Update.
        SceneManager.LoadScene(scene);
        Frame();
        Frame();
    }

    public void Frame() => Engine.Frame(FrameTime);

    public void Wait(float seconds)
    {
        // Wait(1) runs about 50 frames; a wait of zero or less runs none.
        for (float t = 0; t < seconds; t += FrameTime) Frame();
    }

    /// <summary>The active object of that name, else any of that name.</summary>
    public static GameObject Find(string name) =>
        Engine.Objects.Where(g => g.name == name).OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();

    public static T Get<T>(string name) => Find(name).GetComponent<T>();

    /// <summary>Runs one command line; false once the game has quit.</summary>
    public bool Run(string line)
    {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return !Quit;
        // Invariant culture reads '1.5' the same under any locale; a missing word throws
        // IndexOutOfRangeException and a non-number throws FormatException, and both are caught
        // below.
        float F(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
        try
        {
            switch (w[0])
            {
                case "quit": Quit = true; break;
                case "wait": Wait(F(1)); break;
                case "click": Click(F(1), F(2)); break;
                case "drag": Drag(F(1), F(2), F(3), F(4)); break;
                case "hit": Hit(w[1], F(2), w.Length > 3 && w[3] == "ground"); break;
                case "move": Find(w[1]).transform.position = new Vector3(F(2), F(3), 0); Frame(); break;
                case "slide": Get<Slider>(w[1]).value = F(2); Frame(); break;
                // Delivers both ad types as if the network had loaded them; a rewarded listener,
                // if one is set, hears of it before the frame runs.
                case "ad": Appodeal.cache(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO); Frame(); break;
                case "show": Console.Write(Show()); break;
                default: Press(w[0], w.Length > 1 ? w[1] : null); break;
            }
        }
        catch (Exception e) when (e is NullReferenceException || e is ArgumentNullException || e is FormatException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("Can't run '" + line + "': no such object, or a missing number");
        }
        return !Quit;
    }

    /// <summary>A button press: the public method on the active behaviours that declare it; where several
    /// objects carry the same script, only the one last clicked.</summary>
    public void Press(string button, string argument = null)
    {
        // 'Script.Method' limits the search to one script type; with no dot, every type is
        // searched.
        string[] parts = button.Split('.');
        string script = parts.Length > 1 ? parts[0] : null, method = parts[^1];
        // DeclaredOnly keeps inherited methods such as print out. When several behaviours of one
        // type declare the method, only those on the object last clicked are pressed, so with two
        // Turel objects and neither clicked, nothing is pressed.
        var targets = Engine.Objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<MonoBehaviour>())
            .Where(b => script == null || b.GetType().Name == script)
            .Select(b => (b, m: b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)))
            .Where(t => t.m != null).GroupBy(t => t.b.GetType())
            .SelectMany(g => g.Count() > 1 ? g.Where(t => t.b.gameObject == lastClicked) : g).ToList();
        if (targets.Count == 0) Console.WriteLine("No active button calls " + button);
        foreach (var (b, m) in targets)
        {
            // Any int parameter makes the word an int; a missing word gives int.Parse a null, and
            // Run reports the ArgumentNullException.
            Engine.Send(b, method, m.GetParameters().Any(p => p.ParameterType == typeof(int))
                ? int.Parse(argument, CultureInfo.InvariantCulture) : argument);
        }
        Frame();
    }

    /// <summary>
    /// Inverse of Camera.ScreenToWorldPoint: world (3, 4) under a camera at (0, 1) is screen (3,
    /// 3).
    /// </summary>
    static Vector3 Screen(float x, float y)
    {
        Vector3 camera = Camera.main.transform.position;
        return new Vector3(x - camera.x, y - camera.y, 0);
    }

    void Mouse(float x, float y, bool down, bool up)
    {
        Input.mousePosition = Screen(x, y);
        Input.SetMouseButton(down, up);
        Frame();
    }

    public void Click(float x, float y)
    {
        // A zero direction makes a segment of length zero, so only a box containing the point is
        // hit.
        lastClicked = Physics2D.Raycast(new Vector2(x, y), Vector2.zero).collider?.gameObject;
        Mouse(x, y, true, false);
        Mouse(x, y, false, true);
    }

    public void Drag(float x1, float y1, float x2, float y2)
    {
        // Three frames: press at the start, hold at the end, then release; no points in between
        // are visited.
        Mouse(x1, y1, true, false);
        Mouse(x2, y2, false, false);
        Mouse(x2, y2, false, true);
    }

    /// <summary>Hit by the scene's box at that speed, or against the ground while the object moves at that speed.</summary>
    public void Hit(string name, float speed, bool ground)
    {
        GameObject target = Find(name);
        // Without ground, the scene's Box moves into the target; with ground, the target itself
        // moves.
        Rigidbody2D mover = (ground ? target : Find("Box")).GetComponent<Rigidbody2D>();
        mover.velocity = new Vector2(speed, 0);
        if (ground) Frame();
        // Only the target's behaviours receive the collision, which is placed at the target's
        // position.
        target.SendMessage("OnCollisionEnter2D", new Collision2D
        {
            gameObject = ground ? Find("Ground") : mover.gameObject,
            relativeVelocity = new Vector2(speed, 0),
            contacts = new[] { new ContactPoint2D { point = target.transform.position } },
        });
        // Nothing moves bodies, so the velocity is cleared here to keep it out of later commands.
        mover.velocity = Vector2.zero;
        Frame();
    }

    /// <summary>One line for each active object.</summary>
    public static string Show()
    {
        var screen = new StringBuilder();
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            screen.Append(g.name).Append(' ').Append((Vector2)g.transform.position).Append(" z=").Append(g.transform.eulerAngles.z);
            Sprite sprite = g.GetComponent<Image>()?.sprite ?? g.GetComponent<SpriteRenderer>()?.sprite;
            if (g.GetComponent<Text>() is Text text) screen.Append(" text=\"").Append(text.text).Append('"');
            if (g.GetComponent<Image>() != null || g.GetComponent<SpriteRenderer>() != null) screen.Append(" sprite=").Append(sprite == null ? "none" : sprite.name);
            if (g.GetComponent<Slider>() is Slider slider) screen.Append(" value=").Append(slider.value);
            if (g.GetComponent<Animator>() is Animator animator) screen.Append(' ').Append(animator);
            if (g.GetComponent<AudioSource>() is AudioSource audio) screen.Append(audio.isPlaying ? " playing" : " silent");
            if (g.GetComponent<Collider2D>() is Collider2D collider) screen.Append(collider.enabled ? " collider=on" : " collider=off");
            screen.AppendLine();
        }
        return screen.ToString();
    }
}
