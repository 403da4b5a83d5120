// Stand-in for tk2d's tk2dBaseSprite: the anchor points and the sprite's color, drawn by its Renderer.
using UnityEngine;

[RequireComponent(typeof(Renderer))]
public class tk2dBaseSprite : MonoBehaviour
{
    public enum Anchor { LowerLeft, LowerCenter, LowerRight, MiddleLeft, MiddleCenter, MiddleRight, UpperLeft, UpperCenter, UpperRight }

    public Color color = Color.white;
}
