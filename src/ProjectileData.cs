/*
 * Holds the tunable settings a Projectile reads: its speed tiers, whether and how long it freezes
 * on attacks and collisions, the curve that scales speed after an attack, and the layers and
 * radius of its collision push. As a ScriptableObject asset, one instance can be shared by many
 * projectiles.
 */
using System.Collections.Generic;
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

[CreateAssetMenu(fileName = "New Projectile Data", menuName = "Projectile/Projectile Data")]
public class ProjectileData : ScriptableObject
{
    #region Fields

    /// <summary>
    /// Projectile indexes these as tiers and divides by the last entry, so the list needs at least
    /// one entry.
    /// </summary>
    [SerializeField]
    private List<float> speeds = new List<float>() { 10f, 15f, 20f, 25f, 30f };
    [SerializeField]
    private bool allowFreezing = true;
    [SerializeField]
    private float collisionFreezeDuration = .1f;
    [SerializeField]
    private float attackFreezeDuration = .1f;
    [SerializeField]
    private AnimationCurve attackSpeedCurve;
    /// <summary>
    /// Defaults to layer 0 only.
    /// </summary>
    [SerializeField]
    private LayerMask attackLayers = 1 << 0;
    [SerializeField]
    private float attackRadius = 1f;

    #endregion

    #region Properties

    public List<float> Speeds => speeds;
    public bool AllowFreezing => allowFreezing;
    public float CollisionFreezeDuration => collisionFreezeDuration;
    public float AttackFreezeDuration => attackFreezeDuration;
    public AnimationCurve AttackSpeedCurve => attackSpeedCurve;
    public LayerMask AttackLayers => attackLayers;
    public float AttackRadius => attackRadius;

    #endregion
}
