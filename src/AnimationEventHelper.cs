/*
 * Forwards an animation-end event to the callback stored in AnimationEndListener, if one is
 * assigned.
 */
using UnityEngine;

public class AnimationEventHelper : MonoBehaviour
{
    public delegate void AnimationEventCB();

    public AnimationEventCB AnimationEndListener;

    private void OnAnimationEnd()
    {
        // With no listener assigned, the event is ignored.
        if (AnimationEndListener != null)
        {
            AnimationEndListener();
        }
    }
}
