using UnityEngine;

/// <summary>
/// Calls back once after the given seconds of frame time; a new StartTimer replaces the pending one.
/// </summary>
public class AlarmTimer : MonoBehaviour
{
    public delegate void TimeUpCallback();

    private float mTimeLeft;
    private TimeUpCallback mCallback;

    public static AlarmTimer GetTimer(GameObject go)
    {
        AlarmTimer timer = go.GetComponent<AlarmTimer>();
        return timer != null ? timer : go.AddComponent<AlarmTimer>();
    }

    public void StartTimer(float seconds, TimeUpCallback callback)
    {
        mTimeLeft = seconds;
        mCallback = callback;
    }

    void Update()
    {
        if (mCallback == null)
        {
            return;
        }

        mTimeLeft -= Time.deltaTime;
        if (mTimeLeft <= 0)
        {
            // Cleared before the call so the callback may start a new timer.
            TimeUpCallback callback = mCallback;
            mCallback = null;
            callback();
        }
    }
}
