// Stand-in for Unity's player loop: time, frames and coroutines.
using System.Collections;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public static class Time
{
    public static float time { get; internal set; }
    public static float deltaTime { get; internal set; }
}

// Not part of Unity: steps one frame of the engine's loop.
public static class Engine
{
    internal static int frame;

    public static void Tick(float deltaTime)
    {
        frame++;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        Scene scene = SceneManager.GetActiveScene();
        var behaviours = scene.Components<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours.Where(behaviour => !behaviour.started))
        {
            behaviour.started = true;
            behaviour.Message("Start");
        }
        behaviours.ForEach(behaviour => behaviour.Message("Update"));
        foreach (Coroutine coroutine in scene.coroutines.ToArray().Where(coroutine => coroutine.Ready))
        {
            coroutine.Step();
        }
        scene.coroutines.RemoveAll(coroutine => coroutine.done);
    }
}

public class Coroutine
{
    internal IEnumerator routine;
    internal bool done;
    private int frame;
    private float until;

    internal bool Ready => !done && Engine.frame > frame && Time.time >= until;

    internal void Step()
    {
        done = !routine.MoveNext();
        frame = Engine.frame;
        // Any other yielded value, even another coroutine, waits one frame in this stub; Unity
        // waits for a yielded coroutine to finish.
        until = Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0f);
    }
}

public class WaitForSeconds
{
    internal readonly float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
