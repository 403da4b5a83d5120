/*
 * Runs the middle baking stage: on entry it shows the dessert's half-done sprite, or a fixed
 * sprite for a refill bonus, and it ends once the full baking time has passed since start. Touches
 * do nothing here.
 */
using UnityEngine;

public class BakingStateHalfDone : BakingState {
	public BakingStateHalfDone(BakingState.StateName name, BakingState nextState) : base(name, nextState) {
	}

	public override bool IsStateOver(BakingDessert bakingDessert) {
		float elapsedTime = GameManager.Instance.SystemTimeInSeconds - bakingDessert.Data.StartTime;
		// Time is measured from the same StartTime as the raw stage, so with a 60 s baking time
		// this stage lasts from 30 s to 60 s.
		return elapsedTime > bakingDessert.Data.BakingTime;
	}

	public override void OnEnter(BakingDessert bakingDessert) {
		DessertData dessertData = GameManager.Instance.DessertManager.GetDessertData(bakingDessert.Data.DessertId);
		if(bakingDessert.Data.RefillBonus) {
			bakingDessert.Sprite.SetSprite("cake01s");
		}
		else {
			bakingDessert.Sprite.SetSprite(dessertData.HalfDoneSprite);
		}
	}

	public override void OnExit(BakingDessert bakingDessert) {
		
	}

	public override void OnTouchDown(BakingDessert bakingDessert) {
			
	}

	public override void OnTouchUp(BakingDessert bakingDessert) {
			
	}
}
