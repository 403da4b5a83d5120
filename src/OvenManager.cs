/*
 * Runs a bake in the oven's 20 slots. StartBaking empties the oven, places one dessert in every
 * slot in random order, saves each one and records the start time and length; Refill then puts a
 * single dessert in the lowest empty slot, and RemoveDessert drops one. Timing comes from
 * GameManager.SystemTimeInSeconds compared with the saved start time and length. The end of a bake
 * is noticed in Awake, ShowBakingDesserts or Update; each sends MATERIAL_CLEAR to consume the
 * selected materials and sets the length to 0, which marks the bake as already finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class OvenManager : MonoBehaviour
{
    /// <summary>
    /// Also bounds OvenDataHelper's save, load and remove loops, so slots from this number up are
    /// never stored.
    /// </summary>
    public const int MAX_SLOT = 20;
    public const int SLOT_PER_ROW = 5;

    private bool mIsBaking;
    private bool mIsOvenVisible;

    private Dictionary<int, BakingDessert> mBakingDesserts;
    private Transform mDessertsAnchor;

    private int mStartBakingTime;
    private int mBakingLength;

    public Dictionary<int, BakingDessert> BakingDesserts { get { return mBakingDesserts; } }

    /// <summary>
    /// Found by name on first use and cached; if no "Desserts" object exists, Find returns null and
    /// reading transform throws.
    /// </summary>
    public Transform DessertsAnchor { get { if (mDessertsAnchor == null) { mDessertsAnchor = GameObject.Find("Desserts").transform; } return mDessertsAnchor; } }

    private bool IsOvenEmpty { get { return mBakingDesserts.Count == 0; } }

    #region oven info
    /// <summary>
    /// Both oven-info setters save to PlayerPrefs at once, so the values survive a restart.
    /// </summary>
    public int StartBakingTime
    {
        get
        {
            return mStartBakingTime;
        }

        set
        {
            mStartBakingTime = value;
            OvenDataHelper.SaveStartBakingTime(mStartBakingTime);
        }
    }

    public int BakingLength
    {
        get
        {
            return mBakingLength;
        }

        set
        {
            mBakingLength = value;
            OvenDataHelper.SaveBakingLength(mBakingLength);
        }
    }

    public bool IsBakingTimeOver
    {
        get
        {
            // Strictly greater: with start 1000 and length 600 the bake is over at 1601, not 1600.
            // With length 0 it counts as over once any second has passed since the start time.
            return GameManager.Instance.SystemTimeInSeconds - mStartBakingTime > BakingLength;
        }
    }

    public int BakingTimeLeft
    {
        get
        {
            // Not clamped: after the end it goes negative, e.g. -50 fifty seconds past the end.
            return BakingLength - (GameManager.Instance.SystemTimeInSeconds - mStartBakingTime);
        }
    }

    public float BakingProgress
    {
        get
        {
            // The fraction of time remaining, falling from 1 to 0: start 1000, length 600, now
            // 1150 gives 1 - 150/600 = 0.75. Past the end Max keeps it at 0.
            return Mathf.Max(0, 1f - (float)(GameManager.Instance.SystemTimeInSeconds - mStartBakingTime) / BakingLength);
        }
    }
    #endregion

    void Awake()
    {
        mBakingDesserts = new Dictionary<int, BakingDessert>();
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_START_BAKING, this, StartBaking);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_REFILL, this, Refill);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this, ShowBakingDesserts);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this, HideBakingDesserts);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_REMOVE_DESSERT, this, RemoveDessert);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_CLEAR, this, Clear);

        // Reads into the fields directly so the setters do not write the same values back.
        mStartBakingTime = OvenDataHelper.GetStartBakingTime();
        mBakingLength = OvenDataHelper.GetBakingLength();

        // A bake that ended while the game was closed, its length still saved, consumes the
        // selected materials; with no bake they are kept for the next one.
        if (mBakingLength > 0 && IsBakingTimeOver)
        {
            GameManager.Instance.SendMessage(GameEvent.MATERIAL_CLEAR);
        }
    }

    void OnLevelWasLoaded(int level)
    {
        // When the scene with build index 1 loads, only the dictionary is emptied, not the dessert
        // objects, so ShowBakingDesserts rebuilds every dessert from saved data.
        if (level == 1)
        {
            mBakingDesserts.Clear();
            ShowBakingDesserts(null);
        }
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_START_BAKING, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_REFILL, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_REMOVE_DESSERT, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_CLEAR, this);
    }

    void StartBaking(object data)
    {
        // If the previous bake is still running, the currently selected materials are consumed
        // before the oven is cleared.
        if (!IsBakingTimeOver)
        {
            GameManager.Instance.SendMessage(GameEvent.MATERIAL_CLEAR);
        }

        UIManager.Instance.HidePanel(UIPanelName.MATERIAL_PAGE);
        // Clear also sets the start time to 0; it is set again only after every dessert is placed.
        Clear(null);

        // The payload is a length in minutes, e.g. 30 gives 1800 seconds; it must be set before
        // desserts are created, since they receive mBakingLength.
        BakingLength = (int)data * 60;
        PlatformPlugins.StartNotification(BakingLength);

        // 決定順序
        List<int> freeSlots = new List<int>();
        for (int i = 0; i < MAX_SLOT; i++)
        {
            freeSlots.Add(i);
        }

        // 放甜點
        for (int i = 0; i < MAX_SLOT; i++)
        {
            // Each pass takes a random slot that is still free and removes it, so after 20 passes
            // every slot holds exactly one dessert.
            int freeSlotIndex = UnityEngine.Random.Range(0, freeSlots.Count);
            int slot = freeSlots[freeSlotIndex];
            freeSlots.Remove(slot);

            // i is the creation order.
            BakingDessert dessert = DessertFactory.CreateDessert(i, slot, mBakingLength);
            dessert.transform.parent = DessertsAnchor;
            dessert.transform.localPosition = BakingDessert.GetPositionBySlot(slot);
            mBakingDesserts.Add(slot, dessert);
            OvenDataHelper.SaveBakingStatus(dessert.Data);
        }

        StartBakingTime = GameManager.Instance.SystemTimeInSeconds;

        // The dictionary is now full, so nothing is reloaded from saved data; the bake has not
        // ended, so the oven lights up.
        ShowBakingDesserts(null);

        PlatformPlugins.SendFlurryEvent(FlurryEventKey.BAKING_LENGTH, ((int)data).ToString());
    }

    void Refill(object data)
    {
        // Acts only during a running bake with at least one empty slot, and fills exactly one
        // slot, the lowest free one: with slots 0 and 3 empty it fills slot 0.
        if (!IsBakingTimeOver && mBakingDesserts.Count < MAX_SLOT)
        {
            for (int i = 0; i < MAX_SLOT; i++)
            {
                if (!mBakingDesserts.ContainsKey(i))
                {
                    BakingDessert dessert = DessertFactory.RefillDessert(i, BakingLength);

                    if (dessert.Data.RefillBonus)
                    {
                        AudioPlayer.Instance.PlayAudio("refill_bonus");
                    }
                    else
                    {
                        AudioPlayer.Instance.PlayAudio("refill");
                    }
                    mBakingDesserts.Add(i, dessert);
                    OvenDataHelper.SaveBakingStatus(dessert.Data);
                    dessert.Refill();

                    break;
                }
            }
        }
    }

    void RemoveDessert(object data)
    {
        // The payload must be a BakingData; this handler only deletes its saved keys and its
        // dictionary entry.
        BakingData bakingData = (BakingData)data;
        OvenDataHelper.RemoveBakingData(bakingData.Slot);
        mBakingDesserts.Remove(bakingData.Slot);
    }

    void ShowBakingDesserts(object data)
    {
        mIsOvenVisible = true;

        if (!IsBakingTimeOver)
        {
            mIsBaking = true;
            GameManager.Instance.SendMessage(GameEvent.OVEN_LIGHT_ON);
        }
        else
        {
            // Setting the length to 0 after the clear keeps a later call from consuming materials
            // a second time.
            mIsBaking = false;
            // A bake that ended unseen, its length still set, uses up its materials here.
            if (mBakingLength > 0)
            {
                GameManager.Instance.SendMessage(GameEvent.MATERIAL_CLEAR);
            }
            BakingLength = 0;
            GameManager.Instance.SendMessage(GameEvent.OVEN_LIGHT_OFF);
        }

        // Desserts are rebuilt from saved data only when none are held, such as after a restart or
        // scene load.
        if (mBakingDesserts.Count == 0)
        {
            List<BakingData> bakingInfo = OvenDataHelper.GetBakingDesserts();

            foreach (BakingData dataInfo in bakingInfo)
            {
                BakingDessert dessert = DessertFactory.CreateDessert(dataInfo);
                dessert.transform.parent = DessertsAnchor;
                dessert.transform.localPosition = BakingDessert.GetPositionBySlot(dataInfo.Slot);
                mBakingDesserts.Add(dataInfo.Slot, dessert);
            }
        }

        GameManager.Instance.SendMessage(GameEvent.OVEN_REFRESH_BAKING_TIME);
    }

    void HideBakingDesserts(object data)
    {
        mIsOvenVisible = false;
    }

    void Clear(object data)
    {
        // Removes saved slot data, calls Clear on each dessert, resets the start time and cancels
        // notifications; the bake length is left for the caller to set.
        OvenDataHelper.RemoveAllBakingData();

        foreach (BakingDessert dessert in mBakingDesserts.Values)
        {
            dessert.Clear();
        }

        mBakingDesserts.Clear();

        StartBakingTime = 0;

        PlatformPlugins.CancelAllNotification();
    }

    void Update()
    {
        // While the oven is hidden or empty nothing runs, so a bake ending out of view is handled
        // by the next ShowBakingDesserts.
        if (!mIsOvenVisible || IsOvenEmpty)
        {
            return;
        }

        TouchTest();

        // mIsBaking makes this end-of-bake step run once per bake instead of every frame.
        if (mIsBaking && IsBakingTimeOver)
        {
            mIsBaking = false;
            BakingLength = 0;
            GameManager.Instance.SendMessage(GameEvent.OVEN_LIGHT_OFF);
            GameManager.Instance.SendMessage(GameEvent.MATERIAL_CLEAR);
            GameManager.Instance.SendMessage(GameEvent.OVEN_REFRESH_BAKING_TIME);
        }
    }

    void TouchTest()
    {
        Vector3 touchPos = Vector3.zero;

        // Only the first touch is read, and the test runs on every frame a touch is present, not
        // only when it begins.
        if (Input.touches.Length > 0)
        {
            touchPos = Input.GetTouch(0).position;
        }
        else
        {
            return;
        }

        Camera cam = tk2dCamera.Instance.ScreenCamera;
        Ray r = cam.ScreenPointToRay(touchPos);
        // The ray is cast across the camera's clip range and only against the "2dUILayer" layer.
        float length = cam.farClipPlane - cam.nearClipPlane;

        RaycastHit[] hits = Physics.RaycastAll(r, length, 1 << LayerMask.NameToLayer("2dUILayer"));
        if (hits.Length == 0)
        {
            return;
        }

        // Only the first entry in the hit array is checked; other desserts under the same touch
        // are ignored.
        BakingDessert dessert = hits[0].collider.transform.GetComponent<BakingDessert>();

        if (dessert != null)
        {
            dessert.OnTouchDown();
        }
    }
}
