using UnityEngine;

/// <summary>
/// A timer that is only asked, never calls back; it runs on frame time.
/// </summary>
public class PassiveTimer : MonoBehaviour
{
    private float mStartTime;
    private float mDuration;

    public static PassiveTimer GetTimer(GameObject go)
    {
        PassiveTimer timer = go.GetComponent<PassiveTimer>();
        return timer != null ? timer : go.AddComponent<PassiveTimer>();
    }

    public void SetTimer(float seconds)
    {
        mDuration = seconds;
        mStartTime = Time.time;
    }

    public bool IsTimeUp()
    {
        return Time.time - mStartTime >= mDuration;
    }

    /// <summary>
    /// Starts the same duration over from now.
    /// </summary>
    public void ResetTimer()
    {
        mStartTime = Time.time;
    }
}
