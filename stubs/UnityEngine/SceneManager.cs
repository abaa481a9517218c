// Stand-in for the Unity engine: the loaded scene and its frames.
using System.Collections;

namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    // The build's scene list, filled by the host.
    public static List<Action> scenes = [];
    public static readonly List<GameObject> objects = [];
    static readonly List<(float due, IEnumerator routine)> waiting = [];

    public static void LoadScene(int sceneBuildIndex)
    {
        objects.Clear();
        waiting.Clear();
        scenes[sceneBuildIndex]();
    }

    // Plays one frame: Start where due, Update, then what waits and is due.
    public static void Frame(float seconds)
    {
        Time.deltaTime = seconds * Time.timeScale;
        Time.time += Time.deltaTime;
        var behaviours = Active<MonoBehaviour>().ToList();
        foreach (var behaviour in behaviours.Where(b => !b.started))
        {
            behaviour.started = true;
            behaviour.Call("Start");
        }
        foreach (var behaviour in behaviours) behaviour.Call("Update");
        foreach (var entry in waiting.ToArray())
            if (entry.due <= Time.time && waiting.Remove(entry)) Step(entry.routine);
        Input.EndFrame();
    }

    internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>();

    internal static void Step(IEnumerator routine)
    {
        if (routine.MoveNext()) waiting.Add((Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0), routine));
    }
}
