/*
 * Spawns copies of a projectile prefab at this object's position and rotation on a timer. Start
 * begins a coroutine that waits the first delay, then spawns one copy per cooldown until the
 * launch count is reached. Only the prefab's GameObject is instantiated; the CharacterController
 * type merely constrains what can be assigned.
 */
using System.Collections;
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

public class ProjectileLauncher : MonoBehaviour
{
    #region Headers

    #endregion

    #region Fields

    [SerializeField]
    private CharacterController projectilePrefab;

    #endregion

    #region Parameters

    [SerializeField]
    private int launches = 3;
    [SerializeField]
    private float firstLaunchDelay = 3f;
    [SerializeField]
    private float launchCooldown = 10f;

    #endregion

    #region Variables



    #endregion

    #region Properties



    #endregion

    #region Start



    void Start()
    {
        StartCoroutine(LaunchLoop());
    }

    #endregion

    #region Utilities

    IEnumerator LaunchLoop()
    {
        yield return new WaitForSeconds(firstLaunchDelay);

        // With defaults, spawns happen at 3, 13 and 23 seconds; a launch count of zero or less
        // spawns nothing.
        for (int i = 0; i < launches; i++)
        {
            LaunchProjectile();
            yield return new WaitForSeconds(launchCooldown);
        }
    }

    void LaunchProjectile()
    {
        Instantiate(projectilePrefab.gameObject, transform.position, transform.rotation);
    }

    #endregion
}
