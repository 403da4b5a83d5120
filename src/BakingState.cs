/// <summary>
/// Base for each baking state. It holds the state's enum name and the state that follows it, and
/// declares the hooks called for state ending, enter, exit, touch down and touch up.
/// </summary>
public abstract class BakingState
{
    public enum StateName
    {
        RAW,
        HALF_DONE,
        DONE,
        BURNT
    }

	public BakingState(StateName name, BakingState nextState)
	{
		Name = name;
		NextState = nextState;
	}

    public StateName Name { get; private set; }
    public BakingState NextState { get; private set; }
	public abstract bool IsStateOver(BakingDessert bakingDessert);
	public abstract void OnEnter(BakingDessert bakingDessert);
	public abstract void OnExit(BakingDessert bakingDessert);
	public abstract void OnTouchDown(BakingDessert bakingDessert);
	public abstract void OnTouchUp(BakingDessert bakingDessert);
}
