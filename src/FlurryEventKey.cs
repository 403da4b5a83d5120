/*
 * Holds constant string keys for the baking-length and unlocked-dessert events.
 */
using UnityEngine;

public class FlurryEventKey {
	public const string BAKING_LENGTH = "BakingLength";
	public const string UNLOCKED_DESSERT = "UnlockedDessert";
}
