// Stand-in for Unity's scene management: the active scene holds the objects that play.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement;

public class Scene
{
    internal readonly List<GameObject> objects = new List<GameObject>();
    internal readonly List<Coroutine> coroutines = new List<Coroutine>();
    public string name { get; internal init; }

    public GameObject[] GetRootGameObjects() => objects.ToArray();

    internal List<T> Components<T>() => objects.SelectMany(gameObject => gameObject.components.OfType<T>()).ToList();
}

public static class SceneManager
{
    private static Scene activeScene = new Scene();

    public static Scene GetActiveScene() => activeScene;

    // A single-mode load drops the old scene's objects.
    public static void LoadScene(string sceneName) => activeScene = new Scene { name = sceneName };
}
