// Does the engine's part: builds an arena from the scripts, steps it at 1/60 s and prints what they do.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using static UnityEngine.Inspector;

// Every step advances 1/60 s, so Run(1f) takes 60 steps.
const float Frame = 1f / 60f;
int frames = 0;
// Projectiles in the order Step finds them; a projectile's 1-based place here is its printed
// number, and Strike always hits index 0.
var launched = new List<Projectile>();
// Loaded first, since each GameObject joins the scene that is active when it is built.
SceneManager.LoadScene("Arena");

var shakerData = Set(ScriptableObject.CreateInstance<ShakerData>(), "shakeCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(.1f, .5f), new Keyframe(.3f, 0f)));
var walls = new[] { "North", "East", "South", "West" }.Select(name => new GameObject(name + " wall").transform).ToArray();
var shaken = new float[4];
for (int i = 0; i < 4; i++)
{
    // Turning (0, 0, 10) by 90° a step about Y puts the walls at (0, 0, 10), (10, 0, 0), (0, 0,
    // -10) and (-10, 0, 0), closing a square around the origin.
    walls[i].position = Quaternion.Euler(0f, 90f * i, 0f) * new Vector3(0f, 0f, 10f);
    walls[i].gameObject.AddComponent<BoxCollider>().size = i % 2 == 0 ? new Vector3(21f, 2f, 1f) : new Vector3(1f, 2f, 21f);
    Set(walls[i].gameObject.AddComponent<Shaker>(), "data", shakerData);
}

// Outside the scene, so it never gets Start or Update; only its copies play, and they carry the
// components added below.
var prefab = Prefab("Projectile");
var launcher = new GameObject("Launcher").AddComponent<ProjectileLauncher>();
Set(launcher, "projectilePrefab", prefab.AddComponent<CharacterController>());
// The speed curve climbs from 0 to 1 over 0.2 s, then holds at 1.
Set(prefab.AddComponent<Projectile>(), "data", Set(ScriptableObject.CreateInstance<ProjectileData>(), "attackSpeedCurve", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(.2f, 1f))));
prefab.AddComponent<MeshRenderer>();
prefab.AddComponent<ParticleSystem>();
launcher.transform.eulerAngles = new Vector3(0f, 30f, 0f);
Set(Set(Set(launcher, "launches", 2), "firstLaunchDelay", .5f), "launchCooldown", 3f);

var rotator = new GameObject("Rotator").AddComponent<Rotator>();
Owner red = Set(new GameObject("Red").AddComponent<Owner>(), "ownerColor", new Color(1f, 0f, 0f));
Owner blue = Set(new GameObject("Blue").AddComponent<Owner>(), "ownerColor", new Color(0f, 0f, 1f));
var menu = new GameObject("Menu button").AddComponent<ReturnToMenu>();

Run(.8f);
Strike(red, "first");
Strike(red, "again before a bounce");
Run(1f);
Strike(red, "again after a bounce");
Strike(blue, "after Red");
Run(3f);
Print($"rotator Y {rotator.transform.eulerAngles.y:F1}; ToMenu in scene {SceneManager.GetActiveScene().name}");
menu.ToMenu();
// No frame limit: this ends only once the load started by ToMenu replaces the active scene.
while (SceneManager.GetActiveScene().name == "Arena")
{
    Step();
}
Print("active scene " + SceneManager.GetActiveScene().name);

void Print(string text) => Console.WriteLine($"{Time.time,5:F2}s  {text}");

void Run(float seconds)
{
    for (int i = 0; i < seconds / Frame; i++)
    {
        Step();
    }
}

void Step()
{
    Engine.Tick(Frame);
    frames++;
    // Objects without a Projectile give null, which the appended null drops along with the
    // projectiles already seen; ToList lets launched grow inside the loop.
    foreach (var projectile in SceneManager.GetActiveScene().GetRootGameObjects().Select(o => o.GetComponent<Projectile>()).Except(launched.Append(null)).ToList())
    {
        launched.Add(projectile);
        int number = launched.Count;
        Print($"launch {number} at {projectile.transform.position}, heading {projectile.transform.forward}");
        var onCollision = new UnityEvent();
        // number is fresh for each launch, so each bounce line names its own projectile.
        onCollision.AddListener(() => Print($"projectile {number} bounces at {projectile.transform.position}, heading {projectile.transform.forward}"));
        Set(projectile, "onCollision", onCollision);
    }
    for (int i = 0; i < 4; i++)
    {
        float offset = walls[i].position.magnitude - 10f;
        // Every 6th frame, ten times a second, a wall's distance beyond 10 is printed if it has
        // changed.
        if (frames % 6 == 0 && offset != shaken[i])
        {
            Print($"{walls[i].gameObject.name} pushed out {offset:F2}");
            shaken[i] = offset;
        }
    }
}

// The striker stands on projectile 1's outer side and so sends it toward the middle.
void Strike(Owner striker, string what)
{
    var projectile = launched[0].transform;
    // At (3, 0, 4) the projectile's horizontal direction from the origin is (0.6, 0, 0.8), so the
    // striker stands at (3.6, 0, 4.8).
    striker.transform.position = projectile.position + new Vector3(projectile.position.x, 0f, projectile.position.z).normalized;
    ((IAttackable)launched[0]).OnAttacked(striker.transform, striker);
    // After these 24 steps, the speed is one step's travel divided by Frame.
    Run(.4f);
    Vector3 before = projectile.position;
    Step();
    Print($"{striker.gameObject.name} strikes projectile 1 {what}: speed {(projectile.position - before).magnitude / Frame:F1}, "
        + $"material {launched[0].GetComponent<MeshRenderer>().material.GetColor("_BaseColor")}, particles {launched[0].GetComponent<ParticleSystem>().main.startColor.colorMax}");
}
