/*
 * Carries the default camera name and anchor factory that UIManager.Init uses.
 */
using UnityEngine;

public class UISettings
{
    public string DefaultCameraName { get; set; }
    public UIBaseAnchor DefaultBaseAnchor;
}
