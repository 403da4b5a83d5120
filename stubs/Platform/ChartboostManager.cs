// Stand-in for the Chartboost ad network's manager: logs the interstitial it would show.
using UnityEngine;

public static class ChartboostManager
{
    public static void ShowChartboost()
    {
        Debug.Log("ChartboostManager: show interstitial ad");
    }
}
