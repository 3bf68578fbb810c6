/*
 * Defines the contract for objects that react to a projectile collision.
 */
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

public interface ICollideable
{
    public void OnCollision(Owner collisionOwner);
}
