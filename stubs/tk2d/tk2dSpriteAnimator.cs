// Stand-in for tk2d's tk2dSpriteAnimator: plays and stops a sprite animation.
using UnityEngine;

public class tk2dSpriteAnimator : MonoBehaviour
{
    private bool mIsPlaying;

    public void Play()
    {
        mIsPlaying = true;
    }

    public void Stop()
    {
        mIsPlaying = false;
    }
}
