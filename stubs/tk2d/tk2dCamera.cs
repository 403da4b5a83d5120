// Stand-in for tk2d's tk2dCamera: the 2D camera, reachable through Instance once it has woken.
using UnityEngine;

public class tk2dCamera : MonoBehaviour
{
    private static tk2dCamera sInstance;

    public static tk2dCamera Instance { get { return sInstance; } }

    public Camera ScreenCamera { get { return GetComponent<Camera>(); } }

    void Awake()
    {
        sInstance = this;
    }
}
