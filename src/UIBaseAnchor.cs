/*
 * Abstract factory that creates a named anchor transform for a camera.
 */
using UnityEngine;

public abstract class UIBaseAnchor
{
    public abstract Transform CreateAnchor(string anchorName, Camera targetCamera);
}
