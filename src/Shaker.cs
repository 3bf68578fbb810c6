/*
 * Shakes a static object away from whatever attacks it. OnEnable records the rest pose. Each
 * attack stops any running shake. It then starts a new one along the line from the attacker to the
 * nearest point on the collider. Each frame the object is offset from its rest position by the
 * shake curve value times the attack force. It snaps back to rest once the curve's last key time
 * passes.
 */
using System.Collections;
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

[RequireComponent(typeof(Collider))]
public class Shaker : MonoBehaviour, IAttackable
{
    #region Headers

    #endregion

    #region Fields

    [SerializeField]
    private ShakerData data;

    #endregion

    #region Variables

    private Collider collider;
    private Vector3 startPosition;
    private Vector3 startRotation;
    private Coroutine shakeCoroutine;


    #endregion

    #region Properties


    #endregion

    #region Before first frame


    void OnEnable()
    {
        collider = GetComponent<Collider>();
        // The pose captured here is the rest pose every shake starts from and returns to.
        startPosition = transform.position;
        startRotation = transform.eulerAngles;
    }

    #endregion

    #region Utilities

    void IAttackable.OnAttacked(Transform attackSource, Owner attackOwner, float force)
    {
        if (shakeCoroutine is not null)
        {
            StopCoroutine(shakeCoroutine);
        }

        // If the attacker sits inside the collider, ClosestPoint returns its own position, so the
        // direction is zero and no visible shake occurs.
        Vector3 shakeDirection = (collider.ClosestPoint(attackSource.position) - attackSource.position).normalized;
        shakeCoroutine = StartCoroutine(ShakeCoroutine(shakeDirection, force));
    }

    IEnumerator ShakeCoroutine(Vector3 shakeDirection, float shakeMultiplier)
    {
        // Resets to rest first, so an interrupted shake's offset does not carry into the new one.
        transform.position = startPosition;
        transform.eulerAngles = startRotation;

        float timer = 0.0f;

        // Runs until the curve's last key time; the curve needs at least one key.
        while (timer < data.ShakeCurve.keys[data.ShakeCurve.length - 1].time)
        {
            transform.position = startPosition + (shakeDirection * data.ShakeCurve.Evaluate(timer) * shakeMultiplier);
            timer += Time.deltaTime;

            yield return null;
        }

        transform.position = startPosition;
        transform.eulerAngles = startRotation;
    }

    #endregion
}
