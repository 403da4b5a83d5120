/*
 * Links the raw, half-done, done and burnt stages in a chain and moves a dessert along it. Awake
 * builds the stages from last to first so each one can be given its successor.
 */
using UnityEngine;

public class BakingStateMachine : MonoBehaviour {
	BakingState mCurrentState;
	public BakingState CurrentState {
		get {return mCurrentState;}
	}

	private BakingStateBurnt mBurnt;
	private BakingStateDone mDone;
	private BakingStateHalfDone mHalfDone;
	private BakingStateRaw mRaw;

	private void Awake() {
		mBurnt 		= new BakingStateBurnt(BakingState.StateName.BURNT, null);
		mDone 		= new BakingStateDone(BakingState.StateName.DONE, mBurnt);
		mHalfDone 	= new BakingStateHalfDone(BakingState.StateName.HALF_DONE, mDone);
		mRaw 		= new BakingStateRaw(BakingState.StateName.RAW, mHalfDone);
	}

	public bool UpdateState(BakingDessert bakingDessert) {
		//this happens when data is loaded
		if(mCurrentState == null) {
			mCurrentState = mRaw;
			mCurrentState.OnEnter(bakingDessert);
		}

		// Each call makes at most one transition, so a dessert that is past several thresholds
		// needs several calls to catch up; the return value reports whether a transition happened.
		bool isStateOver = mCurrentState.IsStateOver(bakingDessert);

		if(isStateOver) {
			mCurrentState.OnExit(bakingDessert);
			mCurrentState = mCurrentState.NextState;
			mCurrentState.OnEnter(bakingDessert);
		}

		return isStateOver;
	}
}
