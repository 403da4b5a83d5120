// Stand-in for the phone's native plug-ins (notifications, Flurry analytics, ad banner, social pages): logs each call.
using UnityEngine;

public static class PlatformPlugins
{
    public static void StartNotification(int seconds)
    {
        Debug.Log("PlatformPlugins: notification in " + seconds + " s");
    }

    public static void CancelAllNotification()
    {
        Debug.Log("PlatformPlugins: all notifications cancelled");
    }

    public static void SendFlurryEvent(string name, string value)
    {
        Debug.Log("PlatformPlugins: Flurry event " + name + " = " + value);
    }

    public static void SetAdVisible(bool visible)
    {
        Debug.Log("PlatformPlugins: ad banner " + (visible ? "shown" : "hidden"));
    }

    public static void OpenFacebookPage()
    {
        Debug.Log("PlatformPlugins: open the Facebook page");
    }

    public static void OpenTwitterPage()
    {
        Debug.Log("PlatformPlugins: open the Twitter page");
    }
}
