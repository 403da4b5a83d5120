using UnityEngine;
using System.Collections.Generic;

public class ShowcaseShelf : MonoBehaviour
{
	/// <summary>
	/// Slot ids outside 0 to 2 are logged and ignored.
	/// </summary>
	public const int SLOT_COUNT = 3;
	public List<ShowcaseSlot> Slots;

	// Use this for initialization
	void Start ()
	{
	}

	public void SetSlotDessertData(int slotId, DessertData data)
	{
		if (Slots == null)
		{
			Debug.LogError("Missing Showcase Slots!");
			return;
		}

		if (slotId < 0 || slotId >= SLOT_COUNT)
		{
			Debug.LogError("Wrong Slot Id!");
			return;
		}

		ShowcaseSlot slot = Slots[slotId];
		if (data != null)
		{
			slot.gameObject.SetActive(true);
			slot.SetData(data);
		}
		else
		{
			// An empty slot is deactivated, not cleared; a later SetData with data reactivates it.
			slot.gameObject.SetActive(false);
		}
	}

}
