using UnityEngine;

/// <summary>
/// Skin shop flag: StickmanPart lowers isSetSkin once it has taken up a new skin sprite.
/// </summary>
public class SetSkins : MonoBehaviour
{
    public static bool isSetSkin;
}
