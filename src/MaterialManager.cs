using UnityEngine;
using Utility;

/// <summary>
/// The palette's materials, set by the scene, and the index of the chosen one.
/// </summary>
public class MaterialManager : AbstractMonoSingleton<MaterialManager>
{
    public Material[] PaletteMaterials = new Material[0];

    [SerializeField]
    private int activeMaterial;

    public static Material[] Materials
    {
        get { return Instance.PaletteMaterials; }
    }

    public static int Active
    {
        get { return Instance.activeMaterial; }
        set { Instance.activeMaterial = value; }
    }
}
