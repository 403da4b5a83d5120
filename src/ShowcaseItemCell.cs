/*
 * Fills one showcase page cell by spreading desserts over its shelves, three slots per shelf, and
 * passing null for positions past the list so that those slots are hidden.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowcaseItemCell : MonoBehaviour {
	private const int SHELF_COUNT = 3;
	public List<ShowcaseShelf> Shelfs;

	// Use this for initialization
	void Start () {
	}

	public void SetData(List<DessertData> desserts, int pageUnitCount)
	{
		if (Shelfs == null)
		{
			Debug.LogError("Missing Showcase Shelfs!");
			return;
		}
		
		for (int i = 0; i < pageUnitCount; i++)
		{
			DessertData data = null;
			if (i < desserts.Count)
			{
				data = desserts[i];
			}
			
			// For example, index 7 maps to row 2, slot 1, so a page of nine needs three entries in
			// Shelfs.
			int row = i / SHELF_COUNT;
			int slotId = i % SHELF_COUNT;
			ShowcaseShelf shelf = Shelfs[row];
			shelf.SetSlotDessertData(slotId, data);
		}
	}
}
