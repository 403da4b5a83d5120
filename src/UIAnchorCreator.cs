using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes each named anchor once per camera (through the base anchor) and reuses it until its scene is gone.
/// </summary>
public class UIAnchorCreator
{
    private string mDefaultCameraName;
    private UIBaseAnchor mBaseAnchor;
    private Dictionary<string, Transform> mAnchors = new Dictionary<string, Transform>();

    public UIAnchorCreator(string defaultCameraName, UIBaseAnchor baseAnchor)
    {
        mDefaultCameraName = defaultCameraName;
        mBaseAnchor = baseAnchor;
    }

    public Transform GetAnchor(string anchorName)
    {
        return GetAnchor(anchorName, mDefaultCameraName);
    }

    public Transform GetAnchor(string anchorName, string cameraName)
    {
        string key = cameraName + "/" + anchorName;
        Transform anchor;
        if (mAnchors.TryGetValue(key, out anchor) && anchor != null)
        {
            return anchor;
        }
        GameObject cameraObject = GameObject.Find(cameraName);
        Camera camera = cameraObject != null ? cameraObject.GetComponent<Camera>() : null;
        if (camera == null)
        {
            return null;
        }
        anchor = mBaseAnchor.CreateAnchor(anchorName, camera);
        // Parenting keeps world values, so the anchor's local pose is restored afterwards.
        Vector3 pos = anchor.localPosition;
        Vector3 rot = anchor.localEulerAngles;
        Vector3 scale = anchor.localScale;
        anchor.parent = camera.transform;
        anchor.localPosition = pos;
        anchor.localEulerAngles = rot;
        anchor.localScale = scale;
        mAnchors[key] = anchor;
        return anchor;
    }
}
