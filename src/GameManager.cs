using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Singleton kept across scene loads: holds the managers, passes game events to their owners and
/// keeps the behaviours that take the Android back key.
/// </summary>
public class GameManager : MonoBehaviour
{
    public delegate void EventCallback(object data);

    private static GameManager sInstance = null;
    private Dictionary<GameEvent, List<KeyValuePair<object, EventCallback>>> mEvents = new Dictionary<GameEvent, List<KeyValuePair<object, EventCallback>>>();

    public List<MonoBehaviour> FocusObject = new List<MonoBehaviour>();

    public DessertManager DessertManager { get; private set; }
    public PlayerManager PlayerManager { get; private set; }
    public EquipmentManager EquipmentManager { get; private set; }
    public MaterialManager MaterialManager { get; private set; }
    public OvenManager OvenManager { get; private set; }

    /// <summary>
    /// Wall clock in whole UTC seconds, so a bake goes on while the game is shut.
    /// </summary>
    public int SystemTimeInSeconds { get { return (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds; } }

    public static GameManager Instance
    {
        get
        {
            if (sInstance == null)
            {
                GameObject gameManagerObj = new GameObject("GameManager");
                sInstance = gameManagerObj.AddComponent<GameManager>();
            }
            return sInstance;
        }
    }

    void Awake()
    {
        if (sInstance != null && sInstance != this)
        {
            Destroy(gameObject);
            return;
        }
        // Set before the managers are added, since their Awake reaches back through Instance.
        sInstance = this;
        DontDestroyOnLoad(gameObject);

        DessertManager = gameObject.AddComponent<DessertManager>();
        PlayerManager = gameObject.AddComponent<PlayerManager>();
        EquipmentManager = gameObject.AddComponent<EquipmentManager>();
        MaterialManager = gameObject.AddComponent<MaterialManager>();
        // Last: its Awake may clear the selected materials.
        OvenManager = gameObject.AddComponent<OvenManager>();

        UIManager.Instance.Init(new UISettings { DefaultCameraName = "UICamera", DefaultBaseAnchor = new UIAnchorTk2d() });
    }

    public void RegisterEvent(GameEvent gameEvent, object owner, EventCallback callback)
    {
        if (!mEvents.ContainsKey(gameEvent))
        {
            mEvents.Add(gameEvent, new List<KeyValuePair<object, EventCallback>>());
        }
        mEvents[gameEvent].Add(new KeyValuePair<object, EventCallback>(owner, callback));
    }

    public void UnRegisterEvent(GameEvent gameEvent, object owner)
    {
        if (mEvents.ContainsKey(gameEvent))
        {
            mEvents[gameEvent].RemoveAll(pair => pair.Key == owner);
        }
    }

    public void SendMessage(GameEvent gameEvent)
    {
        SendMessage(gameEvent, null);
    }

    public void SendMessage(GameEvent gameEvent, object data)
    {
        List<KeyValuePair<object, EventCallback>> callbacks;
        if (!mEvents.TryGetValue(gameEvent, out callbacks))
        {
            return;
        }

        // Runs over a copy, since a callback may register or unregister others; one unregistered
        // meanwhile is skipped.
        foreach (KeyValuePair<object, EventCallback> pair in callbacks.ToArray())
        {
            if (callbacks.Contains(pair))
            {
                pair.Value(data);
            }
        }
    }
}
