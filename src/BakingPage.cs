using UnityEngine;

/// <summary>
/// Where the baking page's cake stand and refill button lie in the Desserts anchor's space, either
/// side of the bottom slot row (y -6.8).
/// </summary>
public class BakingPage
{
    public static Vector3 GetCakeStandCenterPos()
    {
        return new Vector3(11f, -6f, 0f);
    }

    public static Vector3 GetRefillButtonCenterPos()
    {
        return new Vector3(-11f, -6f, 0f);
    }
}
