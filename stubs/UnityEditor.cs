// Stand-in for the Unity editor's selection: the host sets the selected objects.
using UnityEngine;

namespace UnityEditor
{
    public static class Selection
    {
        public static GameObject[] gameObjects = new GameObject[0];
    }
}
