// Unity's part for a run of the game: loads the first scene, takes a typed line as the player's input,
// plays frames until nothing waits, and draws the screen as text.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every member drives the one static EngineHost, so all Sessions share the same game, and a new
/// one restarts it from the menu.
/// </summary>
public class Session
{
    /// <summary>
    /// This is the upper bound, in game seconds, for a Play that stops on idle; at the default
    /// FrameTime of 0.05 it allows up to 6000 frames.
    /// </summary>
    public const float Ceiling = 300f;
    /// <summary>
    /// These hold the AudioSource and the count of its one-shots that Picture has already listed,
    /// so each picture names only new sounds; a different source restarts the count at zero.
    /// </summary>
    AudioSource audioShown;
    int soundsShown;

    public Session(RuntimePlatform platform = RuntimePlatform.LinuxPlayer)
    {
        EngineHost.Start(Scenes.All, "Menu");
        // The platform is set after Start, because Start resets it to LinuxPlayer.
        Application.platform = platform;
        Play(Ceiling);
    }

    // Plays frames until nothing waits, an IMGUI dialog waits for an answer, or the time is up; at least two,
    // so that the picture shows what the input did.
    public void Play(float seconds, bool untilIdle = true)
    {
        // t counts game time in FrameTime steps; with untilIdle false the whole span plays, so
        // wait 1 is about 20 frames.
        for (float t = 0; t < seconds && !EngineHost.Quit; t += EngineHost.FrameTime)
        {
            EngineHost.Frame();
            // The t > 0 test skips the check on the first frame, so any input is followed by at
            // least two frames; a disabled IMGUI element in the last frame counts as the waiting
            // dialog.
            if (untilIdle && t > 0 && (!EngineHost.Waiting || GUI.lastFrame.Any(d => !d.enabled))) break;
        }
    }

    /// <summary>
    /// Returns the first match by name, or null; only EngineHost.Objects, the loaded scene's
    /// objects, are searched.
    /// </summary>
    public static GameObject Find(string name) => EngineHost.Objects.FirstOrDefault(o => o.name == name);

    // A line is "wait SECONDS", "Escape", an IMGUI button's label, or Object.Method [argument] as a uGUI button calls it.
    public string Type(string line)
    {
        // The invariant culture makes "wait 1.5" read the same under any culture; "wait 1.5s"
        // fails the parse and falls through to the other cases.
        if (line.StartsWith("wait ") && float.TryParse(line.Substring(5), NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
        {
            Play(seconds, false);
            return Picture();
        }
        // The key and the click are only recorded here; the first frame of the Play below sees
        // them and clears them. Escape is checked before labels, so a button labelled Escape can't
        // be clicked by its label.
        if (line == "Escape")
            EngineHost.Press(KeyCode.Escape);
        else if (GUI.lastFrame.Any(d => d.kind == "button" && d.text == line))
            EngineHost.Click(line);
        else if (!Call(line))
            return "Nothing answers to: " + line;
        Play(Ceiling);
        return Picture();
    }

    bool Call(string line)
    {
        // The split stops at the first space, so an argument may hold spaces; the method must take
        // as many parameters as there are arguments, zero or one.
        var words = line.Split(' ', 2);
        var dot = words[0].IndexOf('.');
        // The object name ends at the first dot; a line with no dot, or naming no object, gives
        // false.
        var target = dot < 0 ? null : Find(words[0].Substring(0, dot));
        if (target == null) return false;
        var name = words[0].Substring(dot + 1);
        foreach (var c in target.GetComponents<MonoBehaviour>())
        {
            // Only public methods are searched: the first one with this name and parameter count,
            // on the components in order.
            var m = c.GetType().GetMethods().FirstOrDefault(m => m.Name == name && m.GetParameters().Length == words.Length - 1);
            if (m == null) continue;
            try
            {
                // For a parameterless method the Select runs over nothing, so words[1] is never
                // read.
                var args = m.GetParameters().Select(p => Argument(p.ParameterType, words[1])).ToArray();
                m.Invoke(c, args);
            }
            catch (TargetInvocationException e)
            {
                // An exception thrown by the called method itself is logged, and the line still
                // counts as answered.
                Console.Error.WriteLine(e.InnerException);
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is OverflowException || e is TargetException)
            {
                // A bad argument, such as x where a number is needed, means nothing was called,
                // and Type reports that.
                return false;
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// Enums are parsed by member name, Components by the name of the object holding them, and
    /// anything else goes through Convert.ChangeType, so "true" becomes a bool and "3" an int. An
    /// unknown object name makes the reflected GetComponent run on null, which throws the
    /// TargetException that Call catches.
    /// </summary>
    static object Argument(Type type, string text)
    {
        if (type == typeof(string)) return text;
        if (type.IsEnum) return Enum.Parse(type, text);
        if (typeof(Component).IsAssignableFrom(type))
            return typeof(GameObject).GetMethod("GetComponent").MakeGenericMethod(type).Invoke(Find(text), null);
        return Convert.ChangeType(text, type);
    }

    public string Picture()
    {
        var s = new StringBuilder("== " + Application.loadedLevelName + " ==\n");
        // Only the canvas's direct children count as screens, and inactive ones are left out.
        for (int i = 0; i < Scenes.Canvas.transform.childCount; i++)
        {
            var screen = Scenes.Canvas.transform.GetChild(i).gameObject;
            if (screen.activeInHierarchy)
                s.Append(screen.name + ": " + string.Join(" | ", Tokens(screen))).Append('\n');
        }
        if (GUI.lastFrame.Count > 0)
            s.Append("IMGUI: " + string.Join(" ", GUI.lastFrame.Select(d => d.kind == "button" ? "[" + d.text + "]" + (d.enabled ? "" : "(off)")
                : d.kind == "texture" ? "<" + d.text + ">" : "(" + d.text + ")"))).Append('\n');
        var map = UnityEngine.Object.FindObjectsOfType<MapManager>().FirstOrDefault();
        var robots = UnityEngine.Object.FindObjectsOfType<Player>();
        // Rows run from the top y down to 0, so y grows upward on the page; with no MapManager the
        // start is -1, and no row or map.width is read.
        for (int y = (map?.height ?? 0) - 1; y >= 0; y--)
        {
            s.Append("  ");
            for (int x = 0; x < map.width; x++)
            {
                var robot = robots.FirstOrDefault(r => r.posX == x && r.posY == y);
                var content = map.GetTile(x, y).content;
                // A robot hides the tile under it: R marks map.player, and 2 marks any other
                // robot.
                s.Append(robot != null ? (robot == map.player ? 'R' : '2') : content == MapManagerTile.TileContent.obstacle ? '#'
                    : content == MapManagerTile.TileContent.interactableObject ? 'G' : '.');
            }
            s.Append('\n');
        }
        foreach (var r in robots)
            s.Append(r.gameObject.name + " on (" + r.posX + "," + r.posY + ") facing " + r.lookDirection + ", " + r.GetComponentInChildren<Animator>().state + "\n");
        var audio = SoundManager.Instance.GetComponent<AudioSource>();
        if (audio != audioShown)
            (audioShown, soundsShown) = (audio, 0);
        // For example, with 3 sounds listed before and 5 played now, Skip(3) lists the last two
        // and the count becomes 5.
        var sounds = audio.playedOneShots.Skip(soundsShown).Select(c => c.name).ToList();
        soundsShown = audio.playedOneShots.Count;
        s.Append("music " + (audio.isPlaying ? "on" : "off") + (sounds.Count > 0 ? ", sounds: " + string.Join(" ", sounds) : ""));
        if (EngineHost.Quit) s.Append("\nThe game has quit.");
        return s.ToString();
    }

    // An image shows as [sprite count], dimmed as (sprite count); a text as itself.
    static string[] Tokens(GameObject o)
    {
        // An inactive object gives nothing, and neither does anything under it.
        if (!o.activeInHierarchy) return new string[0];
        var image = o.GetComponent<Image>();
        if (image != null)
        {
            // A fully transparent image hides itself and everything under it.
            if (image.color.a == 0) return new string[0];
            // The sprite name, with the override first, comes before the texts under the image;
            // empty or null pieces are dropped, so a bare slot gives [].
            var inner = string.Join(" ", new[] { (image.overrideSprite ?? image.sprite)?.name }
                .Concat(o.GetComponentsInChildren<Text>().Select(t => t.text)).Where(t => !string.IsNullOrEmpty(t)));
            // An alpha below 1 marks a dimmed image, so a slot with sprite walk and text 2 prints
            // as (walk 2).
            return new[] { image.color.a < 1 ? "(" + inner + ")" : "[" + inner + "]" };
        }
        var text = o.GetComponent<Text>()?.text;
        // Without an image, the object's own text comes first, then the tokens of each child in
        // order, recursively.
        return (string.IsNullOrEmpty(text) ? new string[0] : new[] { text })
            .Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Tokens(o.transform.GetChild(i).gameObject))).ToArray();
    }
}
