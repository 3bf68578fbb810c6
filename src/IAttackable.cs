/*
 * Defines the contract for objects that react to being attacked.
 */
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

public interface IAttackable
{
    public void OnAttacked(Transform attackSource, Owner attackOwner, float force = 1f);
}
