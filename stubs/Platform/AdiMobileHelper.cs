// Stand-in for the AdiMobile ad network's helper: logs hiding its ad.
using UnityEngine;

public static class AdiMobileHelper
{
    public static void Hide()
    {
        Debug.Log("AdiMobileHelper: hide ad");
    }
}
