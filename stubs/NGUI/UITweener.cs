// Stand-in for NGUI's UITweener: runs a tween once from factor 0 to 1 over duration seconds, or back and forth (PingPong).
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, PingPong }

    public Style style = Style.Once;
    public float duration = 1f;
    public GameObject eventReceiver;
    public string callWhenFinished;

    private float mFactor;

    void OnEnable()
    {
        mFactor = 0f;
    }

    void Update()
    {
        if (style == Style.PingPong)
        {
            // 0 to 1, then back to 0, for as long as it is enabled.
            mFactor = (mFactor + Time.deltaTime / duration) % 2f;
            Sample(mFactor > 1f ? 2f - mFactor : mFactor, false);
            return;
        }
        mFactor = duration > 0f ? Mathf.Min(mFactor + Time.deltaTime / duration, 1f) : 1f;
        Sample(mFactor, mFactor >= 1f);
        if (mFactor >= 1f)
        {
            enabled = false;
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished);
            }
        }
    }

    public void Sample(float factor, bool isFinished)
    {
        OnUpdate(factor, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Adds the tweener or reuses the one on go, forgets its old receiver and starts it from 0.
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.mFactor = 0f;
        comp.enabled = true;
        return comp;
    }
}
