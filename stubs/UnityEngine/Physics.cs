// Stand-in for Unity's physics: box and sphere colliders, a character controller, overlaps.
using System;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine;

public abstract class Collider : Component
{
    public abstract Vector3 ClosestPoint(Vector3 position);

    internal float Gap(Vector3 point) => (ClosestPoint(point) - point).magnitude;
}

// Axis-aligned: its transform's rotation is ignored.
public class BoxCollider : Collider
{
    public Vector3 size = new Vector3(1f, 1f, 1f);

    public override Vector3 ClosestPoint(Vector3 position)
    {
        Vector3 min = transform.position - size * .5f, max = transform.position + size * .5f;
        return new Vector3(Math.Clamp(position.x, min.x, max.x), Math.Clamp(position.y, min.y, max.y), Math.Clamp(position.z, min.z, max.z));
    }
}

public class CharacterController : Collider
{
    public float radius = .5f;

    /// <summary>
    /// A sphere here; Unity's controller is a capsule, 2 units tall by default.
    /// </summary>
    public override Vector3 ClosestPoint(Vector3 position)
    {
        Vector3 offset = position - transform.position;
        return offset.magnitude <= radius ? position : transform.position + offset.normalized * radius;
    }

    // A move deeper into another collider stays put and tells the object's scripts.
    public void Move(Vector3 motion)
    {
        Vector3 target = transform.position + motion;
        // Unity's controller slides along what it meets; here a blocked move goes nowhere.
        Collider other = gameObject.scene.Components<Collider>().FirstOrDefault(collider => collider.gameObject != gameObject && collider.Gap(target) < Math.Min(radius, collider.Gap(transform.position)));
        if (other == null)
        {
            transform.position = target;
            return;
        }
        var hit = new ControllerColliderHit { collider = other, normal = (transform.position - other.ClosestPoint(transform.position)).normalized };
        gameObject.components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Message("OnControllerColliderHit", hit));
    }
}

public class ControllerColliderHit
{
    public Collider collider;
    public Vector3 normal;
}

public enum QueryTriggerInteraction
{
    Collide
}

public static class Physics
{
    public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
    {
        Collider[] hits = SceneManager.GetActiveScene().Components<Collider>().Where(collider => (layerMask & 1 << collider.gameObject.layer) != 0 && collider.Gap(position) <= radius).Take(results.Length).ToArray();
        hits.CopyTo(results, 0);
        return hits.Length;
    }
}
