using UnityEngine;

#region Auto-referenced objects

#endregion

#region Potential errors

#endregion

#region Notes

#endregion

/// <summary>
/// Whoever strikes; what it strikes takes its colour.
/// </summary>
public class Owner : MonoBehaviour
{
    #region Fields

    [SerializeField]
    private Color ownerColor;

    #endregion

    #region Properties

    public Color OwnerColor => ownerColor;

    #endregion
}
