/// <summary>
/// Final burnt state. It never ends, shows the dessert's burnt sprite on enter, and harvests on the
/// first touch down only.
/// </summary>
public class BakingStateBurnt : BakingState
{
    private bool mIsCollected;

    public BakingStateBurnt(StateName name, BakingState nextState)
	: base(name, nextState)
	{
	}

	public override bool IsStateOver(BakingDessert bakingDessert)
	{
		return false;
	}

	public override void OnEnter(BakingDessert bakingDessert)
	{
        mIsCollected = false;

        DessertData data = GameManager.Instance.DessertManager.GetDessertData(bakingDessert.Data.DessertId);
        bakingDessert.Sprite.SetSprite(data.BurntSprite);
	}

	public override void OnExit(BakingDessert bakingDessert)
	{
	}

	public override void OnTouchDown(BakingDessert bakingDessert)
	{
		// mIsCollected is reset in OnEnter and stops later touches from calling Harvest again.
		if (mIsCollected)
			return;

        mIsCollected = true;
        bakingDessert.Harvest();
	}

	public override void OnTouchUp(BakingDessert bakingDessert)
	{
	}
}
