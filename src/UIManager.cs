/*
 * A lazily created singleton caches panels by name, loads missing ones through UIPanelCreator, and
 * places them under anchors from a UIAnchorCreator. Init must be called with settings before
 * ShowPanel works, because Init builds the anchor creator and the disable zone where hidden panels
 * are parked. The manager survives scene loads. On each load it destroys the parked panels and
 * empties the cache.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIManager : MonoBehaviour
{
    private static UIManager sInstance = null;
    private const string UI_DISABLE_ZONE = "UIDisableZone";
    private UIAnchorCreator mAnchorCreator;
    private Dictionary<string, UIBasePanel> mPanels;
    private UISettings mSetting;
    private Transform mDisableZone;

    public Transform DisableZone
    {
        get { return mDisableZone; }
    }

    public static UIManager Instance
    {
        get
        {
            // Reading Instance before any manager exists creates one. Its Awake then sets
            // sInstance and keeps the object across loads.
            if (sInstance == null)
            {
                GameObject uiManagerObj = new GameObject("UIManager");
                sInstance = uiManagerObj.AddComponent<UIManager>();
            }
            return sInstance;
        }
    }

    public void Init(UISettings settings)
    {
        // Null settings log an error and leave the anchor creator unset, so ShowPanel will log and
        // return null.
        if (settings == null)
        {
            Debug.LogError("Init UIManager setting is null! Initialization is failed");
            return;
        }

        mAnchorCreator = new UIAnchorCreator(settings.DefaultCameraName, settings.DefaultBaseAnchor);

        mDisableZone = new GameObject(UI_DISABLE_ZONE).transform;
        // As a child of the manager, the disable zone also survives scene loads.
        mDisableZone.parent = gameObject.transform;

        if (mPanels == null)
        {
            mPanels = new Dictionary<string, UIBasePanel>();
        }
    }

    void Start()
    {
    }

    void OnLevelWasLoaded(int level)
    {
        if (mPanels != null)
        {
            // Only parked panels are destroyed, but every cache entry is removed. A panel shown
            // under an anchor is no longer tracked, and a later ShowPanel loads a new instance.
            foreach (Transform child in DisableZone)
            {
                Destroy(child.gameObject);
            }
            mPanels.Clear();
        }
    }

    private void AddPanelToContaner(string panelName, UIBasePanel targetPanel)
    {
        if (mPanels == null)
        {
            mPanels = new Dictionary<string, UIBasePanel>();
        }

        // For a duplicate name the first panel is kept.
        if (!mPanels.ContainsKey(panelName))
            mPanels.Add(panelName, targetPanel);
    }

    private UIBasePanel GetPanel(string panelName)
    {
        if (mPanels == null)
        {
            mPanels = new Dictionary<string, UIBasePanel>();
        }

        UIBasePanel rtn = null;
        if (mPanels.ContainsKey(panelName))
        {
            rtn = mPanels[panelName];
        }
        else
        {
            // The result is cached even when it is null. HidePanel and IsPanelOpen check for null.
            rtn = UIPanelCreator.Create(panelName);
            AddPanelToContaner(panelName, rtn);
        }
        return rtn;
    }

    public UIBasePanel ShowPanel(string panelName, string anchorName)
    {
        return ShowPanel(panelName, anchorName, null);
    }

    public UIBasePanel ShowPanel(string panelName, string anchorName, object data)
    {
        if (mAnchorCreator == null)
        {
            Debug.LogError("mAnchorCreator is null");
            return null;
        }

        Transform anchorObject = mAnchorCreator.GetAnchor(anchorName);
        UIBasePanel targetPanel = GetPanel(panelName);

        // If the anchor lookup fails, the panel is still returned but not shown.
        if (anchorObject != null && targetPanel != null)
        {
            targetPanel.Show(anchorObject, data);
        }
        else
        {
            Debug.LogError("UIManager ShowPanel Error! anchorObject or targetPanel is null!");
            Debug.LogError("anchorObject = " + anchorObject);
            Debug.LogError("targetPanel = " + targetPanel);
        }
        return targetPanel;
    }

    public void HidePanel(string panelName)
    {
        if (mPanels == null) return;
        if (!mPanels.ContainsKey(panelName)) return;
        UIBasePanel targetPanel = mPanels[panelName];
        if (targetPanel != null)
        {
            targetPanel.Hide();
        }
    }

    public bool IsPanelOpen(string panelName)
    {
        if (mPanels == null) return false;
        if (!mPanels.ContainsKey(panelName)) return false;
        UIBasePanel targetPanel = mPanels[panelName];
        if (targetPanel != null)
        {
            // This reflects Show and Hide, since both set the panel active or inactive.
            return targetPanel.gameObject.activeSelf;
        }
        return false;
    }

    public Transform GetAnchor(string anchorName, string cameraName)
    {
        if (mAnchorCreator != null)
        {
            return mAnchorCreator.GetAnchor(anchorName, cameraName);
        }
        return null;
    }

    private void Awake()
    {
        // A second manager destroys its own object, so the first instance stays.
        if (sInstance != null && sInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        sInstance = this;
        DontDestroyOnLoad(gameObject);
    }
}
