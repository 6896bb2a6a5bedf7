using UnityEngine;

/// <summary>
/// Keeps the world whose levels are loaded, for the scenes that follow.
/// </summary>
public class Levels
{
    public int i_world;

    public void Load(int _world)
    {
        i_world = _world;
    }
}
