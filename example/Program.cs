// The start, doing the host's part: builds the scene and runs a frame for each line of input.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using static System.Console;

public static class Program
{
    public static GameObject Player, SpawnPointSideScroll, SpawnPointTopDown;

    /// <summary>
    /// Scripts that have already had Awake and Start called; HashSet.Add returns false for one
    /// already present, which is how Frame picks out newcomers.
    /// </summary>
    static readonly HashSet<MonoBehaviour> started = new();

    public static void Main()
    {
        Build("Shot1", "Shot2");
        // Reads until end of input; the loop's step clears the sounds recorded in a frame after
        // they are printed, so each frame lists only its own.
        for (string line; (line = ReadLine()) != null; AudioSource.Played.Clear())
        {
            Frame(line);
            var body = Player.GetComponent<Rigidbody2D>();
            WriteLine($"time {Time.time:F2} velocity {body.velocity} gravity {body.gravityScale} {string.Join(" ", Player.GetComponent<Animator>().Parameters)}");
            AudioSource.Played.ForEach(played => WriteLine($"  played {played.clip.name} at {played.point}"));
            // Only bullets on active objects are found, so the inactive template made in Build is
            // never printed.
            foreach (var bullet in Object.FindObjectsOfType<BulletController>())
            {
                WriteLine($"  bullet at {bullet.transform.position} velocity {bullet.GetComponent<Rigidbody2D>().velocity}");
            }
        }
    }

    // Builds the scene from an empty one, filling serialized fields as Unity's serializer would.
    public static void Build(params string[] clipNames)
    {
        // Scene, sounds and time are static, so each Build resets them; otherwise a second Build
        // would add to the first scene.
        GameObject.Scene.Clear();
        AudioSource.Played.Clear();
        Time.time = 0;
        new GameObject("Camera").AddComponent<Camera>();
        SpawnPointSideScroll = new GameObject("SpawnPointSideScroll");
        SpawnPointSideScroll.transform.position = new Vector2(1, 2);
        SpawnPointTopDown = new GameObject("SpawnPointTopDown");
        SpawnPointTopDown.transform.position = new Vector2(-1, -2);
        var bullet = new GameObject("Bullet");
        bullet.AddComponent<Rigidbody2D>();
        bullet.AddComponent<BulletController>();
        // Inactive, so Frame never runs its scripts; it is handed to ProjectileController as
        // Projectile.
        bullet.SetActive(false);
        Player = new GameObject("Player");
        Player.AddComponent<Rigidbody2D>();
        Player.AddComponent<Animator>();
        var values = new Dictionary<string, object>
        {
            ["PlayerCharacter"] = Player,
            ["BulletSpawnPointSideScroll"] = SpawnPointSideScroll,
            ["BulletSpawnPointTopDown"] = SpawnPointTopDown,
            ["Projectile"] = bullet,
            ["BulletSpawnSounds"] = clipNames.Select(name => new AudioClip { name = name }).ToList(),
        };
        // Each private instance field marked SerializeField is looked up by its exact name in
        // values, so such a field without a matching key throws KeyNotFoundException.
        foreach (var script in new MonoBehaviour[] { Player.AddComponent<SIdeScrollMovement>(), Player.AddComponent<ProjectileController>() })
        {
            foreach (var field in script.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance))
            {
                if (field.IsDefined(typeof(SerializeField)))
                {
                    field.SetValue(script, values[field.Name]);
                }
            }
        }
    }

    public static void Frame(string line)
    {
        // Words are horizontal axis, vertical axis, mouse x, mouse y, then optional words; for
        // example "0 0 4 6 click" sets the cursor to (4, 6) and presses the mouse.
        var words = line.Split(' ');
        Input.Axes["Horizontal"] = float.Parse(words[0]);
        Input.Axes["Vertical"] = float.Parse(words[1]);
        Input.mousePosition = new Vector2(float.Parse(words[2]), float.Parse(words[3]));
        // Every word counts as a pressed key, so GetKeyDown(KeyCode.X) is true when any word is
        // exactly X.
        Input.KeysDown = words;
        Input.MouseDown = words.Contains("click");
        var scripts = Object.FindObjectsOfType<MonoBehaviour>();
        // Where is lazy, so ToArray is needed to record all new scripts in started now, before
        // Awake runs.
        var fresh = scripts.Where(started.Add).ToArray();
        // Awake runs for all new scripts before any Start. Update then runs on every active
        // script, so a script first seen in a frame gets all three calls in that frame.
        Call(fresh, "Awake");
        Call(fresh, "Start");
        Call(scripts, "Update");
        // Each frame adds 0.02 s, so 100 frames make two seconds.
        Time.time += 0.02f;
    }

    static void Call(MonoBehaviour[] scripts, string method)
    {
        foreach (var script in scripts)
        {
            // Only a non-public instance method is found; a script without one, or with a public
            // one, is skipped through the null check.
            script.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(script, null);
        }
    }
}
