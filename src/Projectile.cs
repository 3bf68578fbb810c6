/*
 * Drives a projectile that players knock around: each accepted attack recolours it to the
 * attacker's colour, turns it away from the attacker, picks a speed tier and briefly freezes it.
 * Update moves it forward at that tier's speed, scaled by a curve timed from the end of the attack
 * freeze. A collision reflects its heading and freezes it again. It also tells the hit object who
 * last attacked, pushes nearby attackables, and raises the inspector event.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

[RequireComponent(typeof(CharacterController))]
public class Projectile : MonoBehaviour, IAttackable, ICollideable
{
    #region Headers

    #endregion

    #region Fields

    [SerializeField]
    private ProjectileData data;
    [SerializeField]
    private UnityEvent onCollision;

    #endregion

    #region Variables

    private CharacterController projectileController;
    /// <summary>
    /// True while a freeze coroutine runs; Update skips all movement then.
    /// </summary>
    private bool frozen;
    /// <summary>
    /// Cleared by each accepted attack and set by any collision; the same owner can only hit again
    /// once this is true.
    /// </summary>
    private bool hasCollidedAfterAttack;
    private Coroutine freezeCoroutine;
    private Owner lastAttackOwner;
    private float attackTime;
    /// <summary>
    /// Index into data.Speeds; it resets to 0 when a different owner attacks.
    /// </summary>
    private int currentAttackSpeedIndex;

    #endregion

    #region Properties



    #endregion

    #region Before first frame



    void OnEnable()
    {
        projectileController = GetComponent<CharacterController>();
    }

    #endregion

    #region Update loop

    void Update()
    {
        if (data == null || frozen)
        {
            return;
        }

        // Curve time is zero when the attack freeze ends, so it is negative during the freeze;
        // e.g. attacked at 5 s with a 0.1 s freeze, at 5.6 s the curve is read at 0.5.
        float movementTimerMultiplier = data.AttackSpeedCurve.Evaluate(Time.time - (attackTime + data.AttackFreezeDuration));
        projectileController.Move(transform.forward * data.Speeds[currentAttackSpeedIndex] * movementTimerMultiplier * Time.deltaTime);
    }

    #endregion

    #region Event listeners

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        if (data == null)
        {
            return;
        }

        hasCollidedAfterAttack = true;

        RotateProjectile(Vector3.Reflect(transform.forward, hit.normal));
        TryFreezing(data.CollisionFreezeDuration);

        if (hit.collider.TryGetComponent(out ICollideable collideable))
        {
            collideable.OnCollision(lastAttackOwner);
        }

        // Only the first five overlaps are processed; any more are dropped.
        Collider[] attackHits = new Collider[5];
        int hitNumber = Physics.OverlapSphereNonAlloc(transform.position, data.AttackRadius, attackHits, data.AttackLayers, QueryTriggerInteraction.Collide);
        for (int i = 0; i < hitNumber; i++)
        {
            // Skips the projectile's own collider so it does not attack itself.
            if (attackHits[i].gameObject != gameObject && attackHits[i].TryGetComponent(out IAttackable attackable))
            {
                // Force is the current speed over the last speed; with default speeds at tier 1
                // that is 15 / 30 = 0.5.
                attackable.OnAttacked(transform, lastAttackOwner, data.Speeds[currentAttackSpeedIndex] / data.Speeds[data.Speeds.Count - 1]);
            }
        }

        onCollision?.Invoke();
    }

    void IAttackable.OnAttacked(Transform attackSource, Owner attackOwner, float force)
    {
        // Ignores a missing owner, and a repeat hit by the same owner before any collision.
        if (data == null || attackOwner == null || (attackOwner == lastAttackOwner && !hasCollidedAfterAttack))
        {
            return;
        }

        if (lastAttackOwner == attackOwner)
        {
            // The same owner again steps one tier faster and holds at the top; with five speeds,
            // index 4 stays 4.
            currentAttackSpeedIndex = Mathf.Clamp(++currentAttackSpeedIndex, 0, data.Speeds.Count - 1);
        }
        else
        {
            currentAttackSpeedIndex = 0;
        }

        GetComponentInChildren<MeshRenderer>().material.SetColor("_BaseColor", attackOwner.OwnerColor);
        var mainModule = GetComponentInChildren<ParticleSystem>().main;
        var startColor = mainModule.startColor;
        // Setting both ends makes particles start in exactly the owner's colour.
        startColor.colorMax = startColor.colorMin = attackOwner.OwnerColor;
        mainModule.startColor = startColor;

        hasCollidedAfterAttack = false;
        lastAttackOwner = attackOwner;
        attackTime = Time.time;

        // Uses the projectile's own height for the source, so the new heading stays horizontal.
        Vector3 flatAttackSource = new Vector3(attackSource.position.x, transform.position.y, attackSource.position.z);
        RotateProjectile((transform.position - flatAttackSource).normalized);

        TryFreezing(data.AttackFreezeDuration);
    }

    void ICollideable.OnCollision(Owner collisionOwner)
    {
        // Being struck by another projectile counts as a collision, re-enabling a repeat hit by
        // the same owner.
        hasCollidedAfterAttack = true;
    }

    #endregion

    #region Utilities

    void RotateProjectile(Vector3 newDirection)
    {
        transform.rotation = Quaternion.LookRotation(newDirection);
    }

    #endregion

    #region Coroutines

    void TryFreezing(float freezeDuration)
    {
        if (data == null || !data.AllowFreezing)
        {
            return;
        }

        // Stopping the running freeze first means the newest duration replaces it instead of
        // stacking.
        if (freezeCoroutine is not null)
        {
            StopCoroutine(freezeCoroutine);
        }

        freezeCoroutine = StartCoroutine(FreezeCoroutine(freezeDuration));
    }

    IEnumerator FreezeCoroutine(float freezeDuration)
    {
        frozen = true;

        yield return new WaitForSeconds(freezeDuration);

        frozen = false;
    }

    #endregion
}
