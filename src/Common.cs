using UnityEngine;

public class Common
{
    /// <summary>
    /// True on a 3:2 screen (960 x 640), in either orientation.
    /// </summary>
    public static bool IsiPhone4()
    {
        int w = Screen.width;
        int h = Screen.height;
        return w * 2 == h * 3 || h * 2 == w * 3;
    }
}
