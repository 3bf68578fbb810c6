/*
 * Spins its object about the world Y axis at a steady rate each frame.
 */
using UnityEngine;

#region Parameters

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

public class Rotator : MonoBehaviour
{
    #region Parameters

    [SerializeField]
    private float rotationSpeed = 100;

    #endregion

    #region Update loop




    void Update()
    {
        // Scaling by deltaTime makes the speed degrees per second, independent of frame rate.
        transform.eulerAngles += new Vector3(0f, rotationSpeed * Time.deltaTime, 0f);
    }

    #endregion
}
