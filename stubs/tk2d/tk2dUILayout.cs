// Stand-in for tk2d's tk2dUILayout: a layout box whose local bounds are set in the prefab.
using UnityEngine;

public class tk2dUILayout : MonoBehaviour
{
    public Vector3 MinBounds;
    public Vector3 MaxBounds;

    public Vector3 GetMinBounds()
    {
        return MinBounds;
    }

    public Vector3 GetMaxBounds()
    {
        return MaxBounds;
    }
}
