/*
 * Runs the first baking stage: on entry it shows one of three raw sprites at random, or a fixed
 * sprite for a refill bonus, and it ends at half the baking time. Touches do nothing here.
 */
using UnityEngine;

public class BakingStateRaw : BakingState {
	public BakingStateRaw(BakingState.StateName name, BakingState nextState) : base(name, nextState) {
	}

	public override bool IsStateOver(BakingDessert bakingDessert) {
		float elapsedTime = GameManager.Instance.SystemTimeInSeconds - bakingDessert.Data.StartTime;
		return elapsedTime > bakingDessert.Data.BakingTime * 0.5f;
	}

	public override void OnEnter(BakingDessert bakingDessert) {
		if(bakingDessert.Data.RefillBonus) {
			bakingDessert.Sprite.SetSprite("cake00s");
		}
		else {
			// Random.Range with int arguments excludes the maximum, so idx is 0, 1 or 2 and each
			// switch case is reachable.
			int idx = Random.Range(0, 3);
			switch(idx) {
			case 0:
				bakingDessert.Sprite.SetSprite ("cake00");
				break;
			case 1:
				bakingDessert.Sprite.SetSprite ("cake00a");
				break;
			case 2:
				bakingDessert.Sprite.SetSprite ("cake00b");
				break;
			}
		}
	}

	public override void OnExit(BakingDessert bakingDessert) {
		
	}

	public override void OnTouchDown(BakingDessert bakingDessert) {
			
	}

	public override void OnTouchUp(BakingDessert bakingDessert) {
			
	}
}
