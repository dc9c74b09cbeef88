// A plain stand-in for the Unity engine, which is not rebuilt: only what src/ and the start call.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class SerializeField : System.Attribute
{
}

public enum KeyCode
{
    X,
    Z
}

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Vector2 position, Vector2 rotation)
    {
        // The copy is active even when the original is not, unlike Unity, whose clone keeps the
        // original's active state.
        var copy = new GameObject(original.name) { transform = { position = position, rotation = rotation } };
        foreach (var component in original.components)
        {
            var clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    public static void Destroy(GameObject obj, float t)
    {
        // The object is dropped only when a later FindObjectsOfType runs at or after this time,
        // unlike Unity, which destroys it once the delay passes.
        obj.destroyTime = System.Math.Min(obj.destroyTime, Time.time + t);
    }

    public static T[] FindObjectsOfType<T>()
    {
        GameObject.Scene.RemoveAll(obj => Time.time >= obj.destroyTime);
        return GameObject.Scene.Where(obj => obj.activeSelf).SelectMany(obj => obj.components.OfType<T>()).ToArray();
    }
}

public class GameObject : Object
{
    public static List<GameObject> Scene = new();

    public Transform transform = new();

    public bool activeSelf = true;

    internal List<Component> components = new();

    internal float destroyTime = float.MaxValue;

    public GameObject(string name)
    {
        this.name = name;
        Scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class SpriteRenderer : Component
{
}

// The rotation is kept as the direction of the right axis, the only turn in 2D.
public class Transform
{
    public Vector2 position;

    public Vector2 rotation = new Vector2(1, 0);

    public Vector2 right { get => rotation; set => rotation = value.normalized; }
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public float gravityScale;
}

public class Animator : Component
{
    public Dictionary<string, bool> Parameters = new();

    public void SetBool(string name, bool value) => Parameters[name] = value;
}

public class Camera : Component
{
    public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();

    /// <summary>
    /// Returns the screen position unchanged, unlike Unity, which maps it through the camera's
    /// view.
    /// </summary>
    public Vector2 ScreenToWorldPoint(Vector2 position) => position;
}

public class AudioClip : Object
{
}

public static class AudioSource
{
    public static List<(AudioClip clip, Vector2 point)> Played = new();

    public static void PlayClipAtPoint(AudioClip clip, Vector2 position) => Played.Add((clip, position));
}

public static class Input
{
    public static Dictionary<string, float> Axes = new();

    public static string[] KeysDown;

    public static bool MouseDown;

    public static Vector2 mousePosition;

    public static float GetAxisRaw(string axisName) => Axes[axisName];

    public static bool GetKeyDown(KeyCode key) => KeysDown.Contains(key.ToString());

    public static bool GetMouseButtonDown(int button) => button == 0 && MouseDown;
}

public static class Time
{
    public static float time;
}

public static class Random
{
    static readonly System.Random generator = new();

    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public Vector2 normalized => x == 0 && y == 0 ? this : this * (1 / (float)System.Math.Sqrt(x * x + y * y));

    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public override string ToString() => $"({x:F2}, {y:F2})";
}
