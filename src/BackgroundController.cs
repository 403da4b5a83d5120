/*
 * Creates on first use a singleton that survives scene loads and shows a tk2dSprite. Awake reuses
 * or adds that sprite, and ChangeBackground switches it to the named sprite.
 */
using UnityEngine;

/// <summary>
/// Singleton kept across scene loads; shows the background sprite named by ChangeBackground.
/// </summary>
public class BackgroundController : MonoBehaviour
{
    private static BackgroundController sInstance = null;
    private tk2dSprite mSprite;

    public static BackgroundController Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject backgroundObj = new GameObject("BackgroundController");
                sInstance = backgroundObj.AddComponent<BackgroundController>();
            }
            return sInstance;
        }
    }

    public void ChangeBackground(string spriteName)
    {
        // mSprite is set only in Awake, which AddComponent in Instance runs at once.
        mSprite.SetSprite(spriteName);
    }

    private void Awake()
    {
        if (sInstance != null && sInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        sInstance = this;
        DontDestroyOnLoad(gameObject);
        mSprite = GetComponent<tk2dSprite>();
        // An existing tk2dSprite on the object is reused instead of adding a second one.
        if (mSprite == null)
        {
            mSprite = gameObject.AddComponent<tk2dSprite>();
        }
    }
}
