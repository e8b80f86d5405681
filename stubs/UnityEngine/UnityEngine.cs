// Stand-in for the Unity engine: only the members that the scripts, the example and the tests call, and the
// frame loop of Unity's player (PlayerLoop) kept plain.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {

    public static Object Instantiate(Object original)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.components = copy.components.Select(component => {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            return clone;
        }).ToList();
        PlayerLoop.scene.Add(copy);
        return copy;
    }

    public static void Destroy(Object obj) => PlayerLoop.destroyed.Add(obj);
}

public class GameObject : Object {

    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    /// <summary>
    /// Unlike Unity, a new GameObject is not added to the scene here; only PlayerLoop.Load and
    /// Instantiate add objects.
    /// </summary>
    public GameObject()
    {
        AddComponent<Transform>();
    }

    public Transform transform => GetComponent<Transform>();

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// An undefined tag gives an empty array here, unlike Unity, which throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => PlayerLoop.scene.Where(o => o.activeSelf && o.tag == tag).ToArray();
}

public static class PlayerLoop {

    internal static List<GameObject> scene = new();
    internal static HashSet<Object> destroyed = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Load(params GameObject[] objects)
    {
        scene = objects.ToList();
        destroyed.Clear();
        touching.Clear();
    }

    public static void Frame()
    {
        GameObject[] objects = scene.Where(o => o.activeSelf).ToArray();
        MonoBehaviour[] scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(s => s.enabled).ToArray();
        foreach (MonoBehaviour script in scripts.Where(s => !s.started))
        {
            script.started = true;
            Send(script, "Start");
        }
        foreach (MonoBehaviour script in scripts.Where(s => s.enabled && s.gameObject.activeSelf))
            Send(script, "Update");

        Collider2D[] colliders = objects.Where(o => o.activeSelf).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToArray();
        HashSet<(Collider2D, Collider2D)> overlapping = new();
        for (int i = 0; i < colliders.Length; i++)
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                // Contacts fire here for any two overlapping colliders, whereas Unity also needs a
                // Rigidbody2D on one of them.
                if (!a.Overlaps(b))
                    continue;
                overlapping.Add((a, b));
                if (!touching.Contains((a, b)))
                {
                    Touch(a, b);
                    Touch(b, a);
                }
            }
        touching = overlapping;
        scene.RemoveAll(destroyed.Contains);
        destroyed.Clear();
    }

    static void Touch(Collider2D self, Collider2D other)
    {
        foreach (MonoBehaviour script in self.gameObject.components.OfType<MonoBehaviour>())
            if (self.isTrigger || other.isTrigger)
                Send(script, "OnTriggerEnter2D", other);
            else
                Send(script, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
    }

    static void Send(MonoBehaviour script, string message, params object[] args)
    {
        script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
    }
}

public class Component : Object {

    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component {

    public Vector3 position;
    public Quaternion rotation;
}

public class Behaviour : Component {

    public bool enabled = true;
}

public class MonoBehaviour : Behaviour {

    internal bool started;
}

public class Animator : Behaviour {

    public string lastTrigger;

    public void SetTrigger(string name) => lastTrigger = name;
}

public class SpriteRenderer : Component {

    public Color color = new Color(1, 1, 1);
}

public class Collider2D : Behaviour {

    public bool isTrigger;
    public Vector2 size;

    internal bool Overlaps(Collider2D other)
    {
        Vector3 a = transform.position, b = other.transform.position;
        return Mathf.Abs(a.x - b.x) * 2 < size.x + other.size.x && Mathf.Abs(a.y - b.y) * 2 < size.y + other.size.y;
    }
}

public class Collision2D {

    public GameObject gameObject;
}

public class RequireComponent : Attribute {

    /// <summary>
    /// The type is ignored here, whereas Unity adds the required component along with the script.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}

public struct Vector2 {

    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => (float)Math.Sqrt(x * x + y * y);

    /// <summary>
    /// A zero vector gives NaN components here, whereas Unity's normalized returns a zero vector.
    /// </summary>
    public Vector2 normalized => this * (1 / magnitude);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);

    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);

    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3 {

    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 back => new Vector3(0, 0, -1);

    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Quaternion {

    public float x, y, z, w;

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        float half = angle * (float)Math.PI / 360, sin = (float)Math.Sin(half);
        return new Quaternion { x = axis.x * sin, y = axis.y * sin, z = axis.z * sin, w = (float)Math.Cos(half) };
    }
}

public struct Color {

    public float r, g, b, a;

    public Color(float r, float g, float b) => (this.r, this.g, this.b, a) = (r, g, b, 1);
}

public static class Mathf {

    public static float Abs(float f) => Math.Abs(f);

    public static float Max(float a, float b) => Math.Max(a, b);
}

public static class Random {

    static System.Random random = new System.Random();

    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time {

    /// <summary>
    /// Fixed at 0.1 s here, whereas Unity gives the real time since the last frame.
    /// </summary>
    public static float deltaTime => 0.1f;
}

public static class Input {

    public static Dictionary<string, float> axes = new();

    /// <summary>
    /// An axis never set reads 0 here, whereas Unity throws for an axis its Input Manager lacks.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
}

public static class Debug {

    public static void Log(object message) => Console.WriteLine(message);
}
