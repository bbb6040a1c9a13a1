// The host that plays Unity's part: registers the scenes, loads scene 0, runs frames and takes
// typed commands from standard input, one a line (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        // Setting the index only queues scene 0, Splash. The Frame call builds that scene at its
        // end, so it exists before the first command is read, and its scripts' Start runs on the
        // next frame.
        Application.LoadLevelAsync(0);
        Player.Frame();
        string line;
        // The loop stops at end of input or once Application.Quit has set Player.quit. The flag is
        // tested before ReadLine, so no line is consumed after quitting.
        while (!Player.quit && (line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines starting with # are skipped. Every other line is echoed with
            // "> " so each command's output follows its own line.
            if (line.Length > 0 && !line.StartsWith("#"))
            {
                Console.WriteLine("> " + line);
                Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
            }
        }
        if (Player.quit)
        {
            Console.WriteLine("quit");
        }
    }

    /// <summary>
    /// A missing argument (IndexOutOfRangeException), a word that is not a number (FormatException)
    /// or an unknown key name (ArgumentException from Enum.Parse) is reported as a bad command. Any
    /// other exception still propagates.
    /// </summary>
    private static void Run(string[] words)
    {
        try
        {
            switch (words[0])
            {
                case "wait":
                    // This runs 1/30-second frames until the time is covered. "wait 0.05" runs
                    // frames at t = 0 and t ≈ 0.033, then stops at t ≈ 0.067, so it runs two
                    // frames; "wait 0" runs none.
                    Player.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "click":
                    Console.WriteLine(Host.Click(words[1]));
                    break;
                case "key":
                    // The name must match a KeyCode member exactly. Press only queues the key,
                    // which becomes Player.keysDown on the next frame, so a wait must follow
                    // before scripts can see it.
                    Player.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1]));
                    break;
                case "show":
                    Console.Write(Host.Show(words[1]));
                    break;
                case "board":
                    Console.Write(Host.Board());
                    break;
                case "pref":
                    if (words.Length > 2)
                    {
                        PlayerPrefs.SetInt(words[1], int.Parse(words[2]));
                    }
                    else
                    {
                        Console.WriteLine(PlayerPrefs.GetInt(words[1]));
                    }
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(words[1]));
                    break;
                default:
                    Console.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            Console.WriteLine("bad command: " + string.Join(" ", words));
        }
    }
}

/// <summary>
/// What the commands do, for the example and the tests alike.
/// </summary>
public static class Host
{
    /// <summary>
    /// Clicks at the position of the object at path: the nearest collider on a ray through that
    /// point is hit, and its tk2dUIItem gets the click.
    /// </summary>
    public static string Click(string path)
    {
        GameObject target = GameObject.Find(path);
        RaycastHit hit;
        if (target == null)
        {
            return "nothing at " + path;
        }
        Vector3 p = target.transform.position;
        // The ray starts at z -1000 and points along +z through the target's x and y. Whatever
        // collider is nearest the viewer there is hit, which may be another object in front of the
        // target. A hit collider without a tk2dUIItem blocks the click rather than passing it on.
        if (!Physics.Raycast(new Ray(new Vector3(p.x, p.y, -1000f), new Vector3(0, 0, 1)), out hit) || hit.collider.GetComponent<tk2dUIItem>() == null)
        {
            return "nothing to click at " + path;
        }
        hit.collider.GetComponent<tk2dUIItem>().Click();
        return "clicked " + hit.collider.gameObject.GetPath();
    }

    public static string Show(string path)
    {
        GameObject target = GameObject.Find(path);
        if (target == null)
        {
            return "nothing at " + path + "\n";
        }
        var text = new StringBuilder("scene " + Scenes.loaded + ", timeScale " + Format(Time.timeScale) + "\n");
        Describe(target.transform, "", text);
        return text.ToString();
    }

    /// <summary>
    /// Writes one line per object, depth-first, with each level indented two more spaces. Children
    /// are walked directly, so inactive ones are listed too, flagged as inactive.
    /// </summary>
    private static void Describe(Transform t, string indent, StringBuilder text)
    {
        text.Append(indent + t.name + " " + t.position);
        if (!t.gameObject.activeSelf)
        {
            text.Append(" inactive");
        }
        var mesh = t.GetComponent<tk2dTextMesh>();
        if (mesh != null)
        {
            text.Append(" text \"" + mesh.text.Replace("\n", "\\n") + "\" alpha " + Format(mesh.color.a));
        }
        var sprite = t.GetComponent<tk2dBaseSprite>();
        if (sprite != null)
        {
            text.Append(sprite is tk2dSprite ? " sprite " + ((tk2dSprite)sprite).spriteName : "");
            text.Append(sprite is tk2dClippedSprite ? " clip " + Format(((tk2dClippedSprite)sprite).clipTopRight.x) : "");
            text.Append(" alpha " + Format(sprite.color.a));
        }
        var toggle = t.GetComponent<tk2dUIToggleButton>();
        if (toggle != null)
        {
            text.Append(toggle.IsOn ? " on" : " off");
        }
        text.Append("\n");
        for (int i = 0; i < t.childCount; i++)
        {
            Describe(t.GetChild(i), indent + "  ", text);
        }
    }

    /// <summary>
    /// The fruit grid, a line a row: the first letter of each fruit's type, '.' for an empty cell.
    /// </summary>
    public static string Board()
    {
        FruitSpawner spawner = Resources.FindObjectsOfTypeAll<FruitSpawner>().FirstOrDefault();
        if (spawner == null)
        {
            return "no board\n";
        }
        var text = new StringBuilder();
        foreach (Transform[] row in spawner.fruits)
        {
            // Each cell prints the first character of its fruit's type, so apple gives a, and an
            // empty cell gives a dot.
            text.Append(string.Concat(row.Select(f => f == null ? '.' : f.GetComponent<Fruit>().type[0])) + "\n");
        }
        return text.ToString();
    }

    /// <summary>
    /// Writes at most two decimals, drops trailing zeros and uses a dot in any culture: 0.5 gives
    /// 0.5, 1 gives 1 and 0.333 gives 0.33.
    /// </summary>
    private static string Format(float f)
    {
        return f.ToString("0.##", CultureInfo.InvariantCulture);
    }
}
