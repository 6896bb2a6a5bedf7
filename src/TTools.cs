using UnityEngine;

/// <summary>
/// Small helpers shared by the game's scripts.
/// </summary>
public class TTools
{
    public static Vector3 V3Clone(Vector3 _orig)
    {
        return new Vector3(_orig.x, _orig.y, _orig.z);
    }
}
