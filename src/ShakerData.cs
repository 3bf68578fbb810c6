/*
 * Asset that stores the offset-over-time curve a Shaker uses for its shake.
 */
using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

[CreateAssetMenu(fileName = "New Shaker Data", menuName = "Dynamics/Shaker Data")]
public class ShakerData : ScriptableObject
{
    #region Fields

    [SerializeField]
    private AnimationCurve shakeCurve;

    #endregion

    #region Properties

    public AnimationCurve ShakeCurve => shakeCurve;

    #endregion
}
