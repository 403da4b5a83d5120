/*
 * Runs the final, collectable baking stage: on entry it shows the dessert's done sprite and checks
 * its rarity, and a touch harvests it. A dessert with rarity 2 or higher must be held for four
 * seconds. A PassiveTimer on the dessert and a special animation track the hold, and lifting early
 * resets both. The collecting and collected flags are shared by the touch handlers and stop the
 * stage from timing out while either is set.
 */
using UnityEngine;

public class BakingStateDone : BakingState {
	const int SPECIAL_HARVEST_RARITY = 2;
	const float SPECIAL_HARVEST_TIME = 4f;

	bool mIsCollected = false;
	bool mIsCollecting = false;

	public BakingStateDone(BakingState.StateName name, BakingState nextState) : base(name, nextState) {
	}

	public override bool IsStateOver(BakingDessert bakingDessert) {
		// A dessert that is being held or already harvested never moves on, so the burnt stage
		// cannot cut a harvest short.
		if(mIsCollected || mIsCollecting) return false;
		float elapsedTime = GameManager.Instance.SystemTimeInSeconds - bakingDessert.Data.StartTime;
		// The stage ends once twice the oven baking length has passed since StartTime, so a 60 s
		// length moves on after 120 s.
		return elapsedTime > bakingDessert.Data.OvenBakingLength * 2;
	}

	public override void OnEnter(BakingDessert bakingDessert) {
		mIsCollected = false;
		mIsCollecting = false;

		DessertData dessertData = GameManager.Instance.DessertManager.GetDessertData(bakingDessert.Data.DessertId);

        bakingDessert.Sprite.SetSprite(dessertData.DoneSprite);

		bakingDessert.CheckRarity();
	}

	public override void OnExit(BakingDessert bakingDessert) {
		
	}

	public override void OnTouchDown(BakingDessert bakingDessert) {
		if(mIsCollected) return;

		if(bakingDessert.Data.Rarity >= SPECIAL_HARVEST_RARITY) {
			PassiveTimer timer = PassiveTimer.GetTimer(bakingDessert.gameObject);
			// Only the first touch-down of a hold starts the timer and the animation; later
			// touch-down calls while mIsCollecting is set only check whether time is up.
			if(mIsCollecting == false) {
				timer.SetTimer(SPECIAL_HARVEST_TIME);
				bakingDessert.SpecialHarvestAnimator.gameObject.SetActive(true);
				bakingDessert.SpecialHarvestAnimator.Play();
			}

			if(timer.IsTimeUp()) {
				mIsCollected = true;
				bakingDessert.Harvest();
				bakingDessert.SpecialHarvestAnimator.Stop();
				bakingDessert.SpecialHarvestAnimator.gameObject.SetActive(false);
			}
			mIsCollecting = true;
		}
		else {
			mIsCollected = true;
			bakingDessert.Harvest();
		}
	}

	public override void OnTouchUp(BakingDessert bakingDessert) {
		if(mIsCollecting) {
			mIsCollecting = false;
			PassiveTimer.GetTimer(bakingDessert.gameObject).ResetTimer();
			bakingDessert.SpecialHarvestAnimator.Stop();
			bakingDessert.SpecialHarvestAnimator.gameObject.SetActive(false);
		}
	}
}
