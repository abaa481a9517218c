// Stand-in for the Unity engine: what src/ calls and the host needs; no rendering, no physics simulation.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
    public override string ToString() => $"({x:0.##}, {y:0.##})";
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
    public override string ToString() => ((Vector2)this).ToString();
}

public struct Quaternion
{
    public Vector3 eulerAngles;
    public static Quaternion identity => default;
    public static Quaternion Euler(float x, float y, float z) => new() { eulerAngles = new(x, y, z) };
}

public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static int RoundToInt(float f) => (int)MathF.Round(f);
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Gives an empty GameObject carrying only the clone name, position and rotation; Unity's
        // Instantiate also copies the original's components and children.
        var copy = new GameObject(original.name + "(Clone)");
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    public static void Destroy(GameObject obj, float t) => SceneManager.Step(Remove(obj, t));

    static IEnumerator Remove(GameObject obj, float t)
    {
        yield return new WaitForSeconds(t);
        SceneManager.objects.Remove(obj);
    }
}

public class GameObject : Object
{
    public string name;
    public bool activeSelf = true;
    public readonly List<Component> components = [];
    public readonly Transform transform;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        SceneManager.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Sets only this object's flag; in Unity, deactivating an object also deactivates its
    /// children.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    /// <summary>
    /// Calls the method on each component that has it and stays silent when none does; Unity's
    /// SendMessage by default logs an error when no receiver is found.
    /// </summary>
    public void SendMessage(string methodName, object value) => components.ToList().ForEach(c => c.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public bool TryGetComponent<T>(out T component) where T : Component => (component = GetComponent<T>()) != null;

    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

// position and localPosition are held apart: the host sets each.
public class Transform : Component
{
    public Transform parent;
    public Vector3 position, localPosition, localScale;
    public Quaternion rotation;
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation.eulerAngles = value; }
    public Vector3 up => new(-MathF.Sin(eulerAngles.z / Mathf.Rad2Deg), MathF.Cos(eulerAngles.z / Mathf.Rad2Deg));
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void StartCoroutine(IEnumerator routine) => SceneManager.Step(routine);
}

public class WaitForSeconds(float seconds) { public readonly float seconds = seconds; }

public class Camera : Component
{
    /// <summary>
    /// Takes the first active camera; Unity's Camera.main returns the first enabled camera tagged
    /// MainCamera.
    /// </summary>
    public static Camera main => SceneManager.Active<Camera>().FirstOrDefault();

    // 100 pixels a unit; screen (800, 450) is the world's origin.
    public Vector3 ScreenToWorldPoint(Vector3 p) => new(p.x / 100 - 8, p.y / 100 - 4.5f);
}

public enum ForceMode2D { Impulse }

public class Rigidbody2D : Component
{
    public Vector2 centerOfMass, velocity;
    public float mass = 1;
    public void AddForce(Vector2 force, ForceMode2D mode) => velocity += force * (1 / mass);
    public void Sleep() => velocity = default;
}

// An axis-aligned box around its transform's position.
public class Collider2D : Component { public Vector2 size = new(1, 1); }

public struct ContactPoint2D { public Vector2 point; }

public class Collision2D { public Collider2D collider; public ContactPoint2D[] contacts; }

public struct RaycastHit2D { public Collider2D collider; public Vector2 point; }

public static class Physics2D
{
    public static bool queriesStartInColliders = true;

    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance = float.PositiveInfinity)
    {
        var d = direction * (1 / MathF.Sqrt(direction.x * direction.x + direction.y * direction.y));
        var hit = new RaycastHit2D();
        foreach (var box in SceneManager.Active<Collider2D>())
        {
            Vector2 low = (Vector2)box.transform.position + box.size * -0.5f, high = low + box.size;
            float x1 = (low.x - origin.x) / d.x, x2 = (high.x - origin.x) / d.x;
            float y1 = (low.y - origin.y) / d.y, y2 = (high.y - origin.y) / d.y;
            float enter = MathF.Max(MathF.Min(x1, x2), MathF.Min(y1, y2));
            float exit = MathF.Min(MathF.Max(x1, x2), MathF.Max(y1, y2));
            if (enter < 0 && !queriesStartInColliders) continue;
            enter = MathF.Max(enter, 0);
            if (!(enter <= exit && enter <= distance)) continue;
            distance = enter;
            hit = new() { collider = box, point = origin + d * enter };
        }
        return hit;
    }
}

public class Animator : Component { public string trigger; public void SetTrigger(string name) => trigger = name; }

public class Animation : Component { public string played; public void Play(string name) => played = name; }

public class RequireComponent(Type type) : Attribute { public readonly Type type = type; }

public static class Time { public static float deltaTime, timeScale = 1, time; }

public enum KeyCode { A, D, Space, Escape }

public static class Input
{
    static readonly HashSet<KeyCode> held = [], changedThisFrame = [];
    static bool clicked;
    public static Vector3 mousePosition;

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => changedThisFrame.Contains(key) && held.Contains(key);
    public static bool GetKeyUp(KeyCode key) => changedThisFrame.Contains(key) && !held.Contains(key);
    public static bool GetMouseButtonDown(int button) => button == 0 && clicked;

    public static void Press(KeyCode key) { held.Add(key); changedThisFrame.Add(key); }
    public static void Release(KeyCode key) { held.Remove(key); changedThisFrame.Add(key); }
    public static void Click() => clicked = true;

    internal static void EndFrame()
    {
        changedThisFrame.Clear();
        clicked = false;
    }
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = [];
    public static int GetInt(string key) => ints.GetValueOrDefault(key);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static event Action quitting;
    /// <summary>
    /// Raises quitting and returns; Unity's Quit is ignored in the Editor and in a built player
    /// shuts the application down.
    /// </summary>
    public static void Quit() => quitting?.Invoke();
}
