/*
 * Builds UI anchor objects with tk2d camera anchors, choosing the screen point from the anchor's
 * name.
 */
using UnityEngine;

public class UIAnchorTk2d : UIBaseAnchor
{
    public override Transform CreateAnchor(string anchorName, Camera targetCamera)
    {
        // Each call creates a new, unparented GameObject, whose local z is set to 10.
        GameObject anchorObject = new GameObject(anchorName);
        tk2dCameraAnchor comp = anchorObject.AddComponent<tk2dCameraAnchor>();
        comp.AnchorCamera = targetCamera;
        comp.AnchorPoint = GetSide(anchorName);
        Vector3 pos = Vector3.zero;
        pos.z = 10;
        comp.transform.localPosition = pos;
        return anchorObject.transform;
    }

    public tk2dBaseSprite.Anchor GetSide(string anchorName)
    {
        // Names must match exactly and with the same case. Any other name, for example
        // "AnchorMiddle" or null, falls back to MiddleCenter.
        tk2dBaseSprite.Anchor rtn = tk2dBaseSprite.Anchor.MiddleCenter;
        if (anchorName == "AnchorBottom")
            rtn = tk2dBaseSprite.Anchor.LowerCenter;
        else if (anchorName == "AnchorBottomLeft")
            rtn = tk2dBaseSprite.Anchor.LowerLeft;
        else if (anchorName == "AnchorBottomRight")
            rtn = tk2dBaseSprite.Anchor.LowerRight;
        else if (anchorName == "AnchorCenter")
            rtn = tk2dBaseSprite.Anchor.MiddleCenter;
        else if (anchorName == "AnchorCenterLeft")
            rtn = tk2dBaseSprite.Anchor.MiddleLeft;
        else if (anchorName == "AnchorCenterRight")
            rtn = tk2dBaseSprite.Anchor.MiddleRight;
        else if (anchorName == "AnchorTop")
            rtn = tk2dBaseSprite.Anchor.UpperCenter;
        else if (anchorName == "AnchorTopLeft")
            rtn = tk2dBaseSprite.Anchor.UpperLeft;
        else if (anchorName == "AnchorTopRight")
            rtn = tk2dBaseSprite.Anchor.UpperRight;
        return rtn;
    }
}
