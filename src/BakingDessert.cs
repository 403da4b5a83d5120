/*
 * Drives one dessert sprite in an oven slot. A BakingStateMachine component on the same object
 * advances its baking states each frame, and touch input is passed to the current state. Harvest
 * and Refill move the dessert under a moving container object, play an animation, and tween the
 * container. When the tween ends it calls HarvestDone or RefillDone by name. CheckRarity shows the
 * dish and rare particles only while the state is DONE or BURNT.
 */
using UnityEngine;
using System;

public class BakingDessert : MonoBehaviour
{
    /// <summary>
    /// Horizontal spacing between slot columns and vertical spacing between slot rows, used by
    /// GetPositionBySlot.
    /// </summary>
    private const float DISTANCE_X = 4.1f;
    private const float DISTANCE_Y = 3.4f;
    /// <summary>
    /// Depth given to the moving container during Harvest and Refill.
    /// </summary>
    public const float FRONT_Z = -0.25f;

    /// <summary>
    /// Supplies the slot, dessert id and rarity read by positioning, rarity display and reward
    /// dispatch.
    /// </summary>
    public BakingData Data { set; get; }
    public ParticleSystem RareParticle;
    public tk2dSprite Sprite;
    public tk2dSprite Dish;
    public Animation DessertAnimation;
    public tk2dSpriteAnimator SpecialHarvestAnimator;
    /// <summary>
    /// Cached in Start. Update, LateUpdate and OnTouchDown all depend on it, so Start must run
    /// before them.
    /// </summary>
    private BakingStateMachine mStateMachine;
    private GameObject mMovingObj;
    /// <summary>
    /// Set in OnTouchDown and cleared in LateUpdate of the same frame.
    /// </summary>
    private bool mTouched = false;

    void Start()
    {
        mStateMachine = GetComponent<BakingStateMachine>();
        // Calls UpdateState repeatedly until it returns false, so every pending transition is
        // applied before the first Show. Update later advances the machine by only one call per
        // frame.
        while (mStateMachine.UpdateState(this))
        {
        }

        // Makes the sprite visible and sets the dish for whatever state the loop ended in.
        Show(null);

        // Registration is keyed by this, which lets OnDestroy remove both handlers.
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this, Show);
        GameManager.Instance.RegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this, Hide);
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_SHOW_BAKING_DESSERTS, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.OVEN_HIDE_BAKING_DESSERTS, this);
    }

    void Update()
    {
        mStateMachine.UpdateState(this);
    }

    void LateUpdate()
    {
        // A frame that had a touch down skips OnTouchUp once. Every frame without a touch calls
        // OnTouchUp on the current state.
        if (mTouched)
        {
            mTouched = false;
            return;
        }

        mStateMachine.CurrentState.OnTouchUp(this);
    }

    public void Show(object data)
    {
        Sprite.renderer.enabled = true;
        CheckRarity();
    }

    public void CheckRarity()
    {
        // While hidden, nothing changes, so the dish and particle stay as Hide left them.
        if (!Sprite.renderer.enabled)
            return;

        // In any state other than DONE or BURNT, the particle and dish are turned off whatever the
        // rarity.
        if (mStateMachine.CurrentState.Name != BakingState.StateName.DONE &&
            mStateMachine.CurrentState.Name != BakingState.StateName.BURNT)
        {
            RareParticle.gameObject.SetActive(false);
            Dish.renderer.enabled = false;
            return;
        }

        // Rarity 3 gets the particle and dish02, 2 gets dish02, and 1 gets dish01. Any other
        // value, such as 0 or 4, hides the dish.
        if (Data.Rarity == 3)
        {
            RareParticle.gameObject.SetActive(true);
            RareParticle.Play();
            Dish.renderer.enabled = true;
            Dish.SetSprite("dish02");
        }
        else if (Data.Rarity == 2)
        {
            Dish.renderer.enabled = true;
            Dish.SetSprite("dish02");
        }
        else if (Data.Rarity == 1)
        {
            Dish.renderer.enabled = true;
            Dish.SetSprite("dish01");
        }
        else
        {
            Dish.renderer.enabled = false;
        }
    }

    public static Vector3 GetPositionBySlot(int slot)
    {
        // Column is slot % SLOT_PER_ROW and row is slot / SLOT_PER_ROW. If SLOT_PER_ROW were 4,
        // slot 5 gives column 1 and row 1, so x = -8.2 + 4.1 = -4.1, y = 3.4 - 3.4 = 0, and z =
        // -0.05. Each higher slot sits 0.01 further along -z.
        var x = -8.2f + (slot % OvenManager.SLOT_PER_ROW) * DISTANCE_X;
        var y = DISTANCE_Y - (slot / OvenManager.SLOT_PER_ROW) * DISTANCE_Y;
        return new Vector3(x, y, slot * -0.01f);
    }

    public void PlayHarvestDoneSound()
    {
        AudioPlayer.Instance.PlayAudio("harvest_done");
    }

    /// <summary>
    /// Reached through the tween's callWhenFinished after the move to the cake stand.
    /// </summary>
    private void HarvestDone()
    {
		Clear();
    }

	private void RefillDone()
	{
		// The dessert is still a child of mMovingObj. Placing it at its slot and then zeroing the
		// container leaves it at the slot offset inside the container's parent.
		transform.localPosition = GetPositionBySlot(Data.Slot);
		mMovingObj.transform.localPosition = Vector3.zero;
		// Takes the dish back from the animated object it was attached to during Refill.
		Dish.transform.parent = transform;
        DessertAnimation.Play("idle_anim");
	}

    public void Hide(object data)
    {
        Sprite.renderer.enabled = false;
        Dish.renderer.enabled = false;
        RareParticle.gameObject.SetActive(false);
    }

    public void Clear()
    {
		// After Harvest or Refill the dessert is a child of mMovingObj, so destroying the
		// container also destroys the dessert.
		if(mMovingObj != null)
		{
			Destroy(mMovingObj);
		}
		else
        {
            Destroy(gameObject);
        }
    }

    public void OnTouchDown()
    {
        mStateMachine.CurrentState.OnTouchDown(this);
        // Set after the state handles the touch, so this frame's LateUpdate skips OnTouchUp.
        mTouched = true;
    }

	private void DispatchReward()
	{
        GameManager.Instance.PlayerManager.SellDessert(Data.DessertId, Data.Rarity);
    }

	private void DispatchConsolationPrize() {
	    // Uses dessert id 1 in place of Data.DessertId, but keeps the dessert's own rarity.
	    GameManager.Instance.PlayerManager.SellDessert(1, Data.Rarity);
	}

    public void Harvest()
    {
		// The container is created once and reused by any later Harvest or Refill on this dessert.
		if(mMovingObj == null)
		{
			mMovingObj = Instantiate(Resources.Load("Prefabs/Desserts/MovingDessert")) as GameObject;
			mMovingObj.transform.parent = GameManager.Instance.OvenManager.DessertsAnchor;
			mMovingObj.transform.localPosition = Vector3.zero;
		}

		// Reparenting keeps the world position, so the dessert's new local position is its offset
		// inside the container. Moving the container to that offset with z set to FRONT_Z, then
		// zeroing the dessert, keeps x and y and brings it forward.
		transform.parent = mMovingObj.transform;
        var targetPosition = transform.localPosition;
        targetPosition.z = FRONT_Z;
        mMovingObj.transform.localPosition = targetPosition;
        transform.localPosition = Vector3.zero;

		DessertAnimation.Play("pick_anim");
		// The tween lasts the clip length plus 0.1 seconds, so it finishes just after the pick
		// animation.
		float waitTime = DessertAnimation.GetClip("pick_anim").length;
		Vector3 targetPos = BakingPage.GetCakeStandCenterPos();
        // Spreads harvested desserts sideways; a center x of 2 becomes a value between 1.66 and
        // 2.4.
        targetPos.x *= UnityEngine.Random.Range(0.83f, 1.2f);
        targetPos.z = FRONT_Z;
		TweenPosition tween = TweenPosition.Begin(mMovingObj, waitTime + 0.1f, targetPos);
        tween.eventReceiver = gameObject;
		tween.callWhenFinished = "HarvestDone";

		// The removal event and the sale happen at once, before the tween finishes.
		GameManager.Instance.SendMessage(GameEvent.OVEN_REMOVE_DESSERT, Data);
		
		if (mStateMachine.CurrentState.Name == BakingState.StateName.BURNT)
		{
			DispatchConsolationPrize();
		}
		else
		{
			DispatchReward();
		}

		// Attaching the dish to the animated object makes it follow the pick animation.
		Dish.transform.parent = DessertAnimation.transform;
		AudioPlayer.Instance.PlayAudio("harvest");

		// The helper is optional; when it is present, the harvest_done sound plays at the end of
		// the animation.
		AnimationEventHelper helper = DessertAnimation.gameObject.GetComponent<AnimationEventHelper>();
		if(helper != null)
		{
			helper.AnimationEndListener = PlayHarvestDoneSound;
		}
    }

	public void Refill()
	{
		if(mMovingObj == null)
		{
			mMovingObj = Instantiate(Resources.Load("Prefabs/Desserts/MovingDessert")) as GameObject;
			mMovingObj.transform.parent = GameManager.Instance.OvenManager.DessertsAnchor;
			mMovingObj.transform.localPosition = Vector3.zero;
		}

		transform.parent = mMovingObj.transform;
        // A refill starts at the refill button and travels to the dessert's slot.
        var targetPosition = BakingPage.GetRefillButtonCenterPos();
        targetPosition.z = FRONT_Z;
        mMovingObj.transform.localPosition = targetPosition;
        transform.localPosition = Vector3.zero;

		DessertAnimation.Play("add_anim");
		float waitTime = DessertAnimation.GetClip("add_anim").length;
		Vector3 targetPos = GetPositionBySlot(Data.Slot);
        targetPos.z = FRONT_Z;
		TweenPosition tween = TweenPosition.Begin(mMovingObj, waitTime + 0.1f, targetPos);
        tween.eventReceiver = gameObject;
		tween.callWhenFinished = "RefillDone";

		Dish.transform.parent = DessertAnimation.transform;
	}
}
