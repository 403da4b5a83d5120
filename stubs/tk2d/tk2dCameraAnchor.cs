// Stand-in for tk2d's tk2dCameraAnchor: an object pinned to a side or corner of a camera's view.
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
    public Camera AnchorCamera;
    public tk2dBaseSprite.Anchor AnchorPoint;
}
