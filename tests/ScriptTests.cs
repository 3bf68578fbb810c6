/*
 * Plays the real scripts in a fresh Arena scene, one Engine.Tick per frame, and checks their
 * speeds, headings, colours, positions and scene names against numbers traced from curves and
 * frame counts. The constructor loads the scene, ticks once and adds a red and a blue Owner. Each
 * test builds its objects with the Inspector's Set, acts through Strike or the script interfaces,
 * advances with Run, and compares with Near or Assert.Equal. Speed reads travel along X over one
 * extra tick.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;
using static UnityEngine.Inspector;

// Each test plays a new scene of the real scripts, a frame at a time.
public class ScriptTests
{
    private const float Frame = 1f / 60f;
    private static readonly Vector3 Left = new Vector3(-1f, 0f, 0f);
    private readonly Owner red, blue;

    public ScriptTests()
    {
        // xUnit builds a new instance for each test, so each test gets a fresh scene, but the
        // static Time.time keeps running across tests.
        SceneManager.LoadScene("Arena");
        // A frame first, so that Time.deltaTime is set.
        Engine.Tick(Frame);
        red = Set(new GameObject("Red").AddComponent<Owner>(), "ownerColor", new Color(1f, 0f, 0f));
        blue = Set(new GameObject("Blue").AddComponent<Owner>(), "ownerColor", new Color(0f, 0f, 1f));
    }

    [Fact]
    public void ProjectileFliesAtSpeedTimesCurveFromFreezeEndButNotWithoutData()
    {
        var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f));
        var projectile = Spawn(true, curve);
        // Spawned with data, then data is set to null; the strike below from +Z would turn it
        // toward -Z if it acted.
        var idle = Set(Spawn(true), "data", null);
        idle.transform.position = new Vector3(0f, 0f, 5f);
        Strike(projectile, red, Left);
        Strike(idle, red, new Vector3(0f, 0f, 1f));
        // Run(.5f) is 30 frames and Speed adds the 31st: 31/60 - 0.1 ≈ 0.417 on the eased curve
        // gives about 0.376, so about 3.76 units/s.
        Run(.5f);
        // The 31st frame since the strike, less the 0.1 s freeze.
        Assert.Equal(10f * curve.Evaluate(31 * Frame - .1f), Speed(projectile), .01f);
        Near(new Vector3(0f, 0f, 5f), idle.transform.position);
        Near(new Vector3(0f, 0f, 1f), idle.transform.forward);
    }

    [Fact]
    public void ProjectileBounceReflectsAndTellsWhatItHitsAndWhatIsNear()
    {
        var projectile = Spawn(true);
        var spy = new GameObject("Wall").AddComponent<Spy>();
        spy.transform.position = new Vector3(2f, 0f, 0f);
        // The box spans x 1.5 to 2.5, so the projectile, radius 0.5, is blocked near x = 1 with
        // normal (-1, 0, 0).
        spy.gameObject.AddComponent<BoxCollider>().size = new Vector3(1f, 1f, 9f);
        int bounces = 0;
        var onCollision = new UnityEvent();
        onCollision.AddListener(() => bounces++);
        Set(projectile, "onCollision", onCollision);
        // A striker at (-1, 0, -1) sends it along (1, 0, 1)/√2; reflecting off the -X normal gives
        // (-1, 0, 1)/√2.
        Strike(projectile, red, new Vector3(-1f, 0f, -1f));
        // Unowned: ignored.
        Spawn(true).transform.position = new Vector3(0f, 0f, -2f);
        Run(.5f);
        Assert.Equal(1, bounces);
        Near(new Vector3(-1f, 0f, 1f).normalized, projectile.transform.forward);
        Assert.Same(red, spy.collisionOwner);
        Assert.Equal(10f / 30f, spy.force, 4);
    }

    [Fact]
    public void StruckProjectileTurnsAwayTakesTheColourAndFreezesAnew()
    {
        var projectile = Spawn(true);
        // The striker's height is dropped: from (1, 5, 1) it heads along (-1, 0, -1)/√2.
        Strike(projectile, red, new Vector3(1f, 5f, 1f));
        Near(new Vector3(-1f, 0f, -1f).normalized, projectile.transform.forward);
        var startColor = projectile.GetComponent<ParticleSystem>().main.startColor;
        Assert.Equal((red.OwnerColor, red.OwnerColor, red.OwnerColor), (projectile.GetComponent<MeshRenderer>().material.GetColor("_BaseColor"), startColor.colorMin, startColor.colorMax));
        Run(.05f);
        Strike(projectile, blue, Left);
        // Red's freeze had 0.05 s left; being still at the origin 6 frames after Blue's strike
        // shows the freeze started over.
        Run(.1f);
        Near(new Vector3(), projectile.transform.position);
        Run(.05f);
        Assert.Equal(10f, Speed(projectile), .01f);
    }

    [Fact]
    public void SameStrikerStepsUpOnlyAfterACollisionAnotherDropsItBack()
    {
        var projectile = Spawn(false);
        Strike(projectile, red, Left);
        // Had this repeat strike from -Z counted, the projectile would head +Z and read 0 along X;
        // reading 10 means it neither turned nor sped up.
        Strike(projectile, red, new Vector3(0f, 0f, -1f));
        Assert.Equal(10f, Speed(projectile), .01f);
        // Each collision, here with Blue, lets Red's next strike add 5, up to 30.
        foreach (float speed in new[] { 15f, 20f, 25f, 30f, 30f })
        {
            ((ICollideable)projectile).OnCollision(blue);
            Strike(projectile, red, Left);
            Assert.Equal(speed, Speed(projectile), .01f);
        }
        Strike(projectile, blue, Left);
        Assert.Equal(10f, Speed(projectile), .01f);
    }

    [Fact]
    public void LauncherWaitsThenLaunchesCopiesAtItsPoseACooldownApart()
    {
        var launcher = new GameObject("Launcher").AddComponent<ProjectileLauncher>();
        launcher.transform.position = new Vector3(1f, 2f, 3f);
        launcher.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Set(launcher, "projectilePrefab", Prefab("Ball").AddComponent<CharacterController>());
        // Times add up: copies at 3.05 s and 13.05 s but not at 2.95 s or 12.95 s, and only three
        // by 43.05 s, so the test expects a 3 s first wait, a 10 s cooldown and three launches by
        // default.
        foreach (var (seconds, count) in new[] { (2.95f, 0), (.1f, 1), (9.9f, 1), (.1f, 2), (30f, 3) })
        {
            Run(seconds);
            var copies = SceneManager.GetActiveScene().GetRootGameObjects().Where(copy => copy.name == "Ball(Clone)").ToList();
            Assert.Equal(count, copies.Count);
            // One unit ahead of each copy must match one unit ahead of the launcher, (2, 2, 3),
            // since yaw 90° faces +X.
            copies.ForEach(copy => Near(launcher.transform.position + launcher.transform.forward, copy.transform.position + copy.transform.forward));
        }
    }

    [Fact]
    public void ShakerIsPushedByCurveTimesForceRestartsOnAStrikeThenRests()
    {
        var wall = new GameObject("Wall").transform;
        wall.gameObject.AddComponent<BoxCollider>();
        var curve = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(.2f, 1f), new Keyframe(.4f, 0f));
        IAttackable shaker = Set(wall.gameObject.AddComponent<Shaker>(), "data", Set(ScriptableObject.CreateInstance<ShakerData>(), "shakeCurve", curve));
        red.transform.position = new Vector3(-3f, 0f, 0f);
        // Red stands at -X, so the wall is pushed along +X by the curve value times the force 0.5.
        shaker.OnAttacked(red.transform, red, .5f);
        Run(.3f);
        // At 0.3 s the curve is halfway down from 1, giving 0.5, and times 0.5 that is 0.25.
        Near(new Vector3(.25f, 0f, 0f), wall.position);
        shaker.OnAttacked(red.transform, red, .5f);
        // A new strike restarts the curve at 0, so the wall is back at the origin at once.
        Near(new Vector3(), wall.position);
        Run(.2f);
        Near(new Vector3(.5f, 0f, 0f), wall.position);
        Run(.25f);
        // 0.45 s is past the last key at 0.4 s, where the curve holds at 0.
        Near(new Vector3(), wall.position);
    }

    [Fact]
    public void RotatorTurnsItsSpeedASecondAboutWorldY()
    {
        var rotator = Set(new GameObject("Rotator").AddComponent<Rotator>(), "rotationSpeed", 90f);
        rotator.transform.eulerAngles = new Vector3(0f, 30f, 0f);
        Run(1f);
        Near(new Vector3(0f, 120f, 0f), rotator.transform.eulerAngles);
    }

    [Fact]
    public void ReturnToMenuLoadsMenuOneSecondAfterToMenu()
    {
        new GameObject("Menu button").AddComponent<ReturnToMenu>().ToMenu();
        Run(.95f);
        Assert.Equal("Arena", SceneManager.GetActiveScene().name);
        Run(.1f);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
    }

    private static void Run(float seconds)
    {
        // Ends half a frame early so float drift cannot add a tick: 0.5 s gives 30 ticks. It
        // starts from the current Time.time because Time.time is never reset.
        for (float end = Time.time + seconds - Frame / 2; Time.time < end;)
        {
            Engine.Tick(Frame);
        }
    }

    private static void Near(Vector3 expected, Vector3 actual)
    {
        Assert.True((expected - actual).magnitude < 1e-3f, $"{expected} != {actual}");
    }

    // Default speeds; the curve defaults to 1 at all times.
    private static Projectile Spawn(bool allowFreezing, AnimationCurve curve = null)
    {
        var projectile = new GameObject("Projectile");
        projectile.AddComponent<CharacterController>();
        projectile.AddComponent<MeshRenderer>();
        projectile.AddComponent<ParticleSystem>();
        // With one key, Evaluate returns its value, 1, at every time.
        var data = Set(ScriptableObject.CreateInstance<ProjectileData>(), "attackSpeedCurve", curve ?? new AnimationCurve(new Keyframe(0f, 1f)));
        return Set(projectile.AddComponent<Projectile>(), "data", Set(data, "allowFreezing", allowFreezing));
    }

    // The striker stands at the offset from the projectile.
    private static void Strike(IAttackable projectile, Owner striker, Vector3 offset)
    {
        striker.transform.position = ((Projectile)projectile).transform.position + offset;
        projectile.OnAttacked(striker.transform, striker);
    }

    // Along +X, where the tests send it.
    private static float Speed(Projectile projectile)
    {
        float before = projectile.transform.position.x;
        // This tick advances the whole scene, so a check after Speed sees one frame more.
        Engine.Tick(Frame);
        return (projectile.transform.position.x - before) / Frame;
    }

    /// <summary>
    /// Keeps the last force and owner it is given, so a test can read what a projectile passes on.
    /// </summary>
    private class Spy : MonoBehaviour, IAttackable, ICollideable
    {
        public Owner collisionOwner;
        public float force;

        public void OnAttacked(Transform attackSource, Owner attackOwner, float force) => this.force = force;

        public void OnCollision(Owner collisionOwner) => this.collisionOwner = collisionOwner;
    }
}
