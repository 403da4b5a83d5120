/*
 * Scrolling showcase panel. On show it places the scrollbar for the device, starts the showcase
 * music, opens the top bar and builds one horizontal cell per nine desserts from a hidden
 * template. On hide it destroys those cells and closes the top bar, so each showing rebuilds the
 * list from the current dessert data.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShowcasePage : UIBasePanel {
	private const int PAGE_UNIT_COUNT = 9;
	public tk2dUIScrollableArea ScrollableArea;
	public tk2dUILayout PrefabItem;
	public tk2dUIScrollbar ScrollBar;
	
	private float mCellX;

	private ShowcasePageTop TopPart;

	protected override void OnShow (object data)
	{
		ChartboostManager.ShowChartboost();
		
		// Set Scrollbar Position
		if (ScrollBar != null)
		{
			Vector3 scrollBaLocalPosition = ScrollBar.transform.localPosition;

			// Only the scrollbar's local y changes: -17 where Common.IsiPhone4 is true, -19.5
			// otherwise.
			if (Common.IsiPhone4())
			{
				scrollBaLocalPosition.y = -17f;
				ScrollBar.transform.localPosition = scrollBaLocalPosition;
			}
			else{
				scrollBaLocalPosition.y = -19.5f;
				ScrollBar.transform.localPosition = scrollBaLocalPosition;
			}
		}

		AudioPlayer.Instance.PlayMusic ("showcase", true);
		
		// The reference is kept so that OnHide can close the top bar along with this panel.
		TopPart = (ShowcasePageTop)UIManager.Instance.ShowPanel(UIPanelName.SHOWCASE_PAGE_TOP, "AnchorTopRight");
		
		// Turn off prefab item.
		if (PrefabItem != null)
		{
			PrefabItem.gameObject.SetActive(false);
		}

		SetBackground ();
		LoadItemList();
	}

	protected override void OnHide ()
	{
		ClearList();

		if (TopPart != null)
		{
			TopPart.Hide();
			TopPart = null;
		}
	}

	private void LoadItemList()
	{
		Dictionary<int, DessertData> desserts = GameManager.Instance.DessertManager.Desserts;
		int dessertCount = desserts.Count;
		
		mCellX = 0f;
		float cellWidth = (PrefabItem.GetMaxBounds() - PrefabItem.GetMinBounds()).x;

		int currentPageCount = 0;
		List<DessertData> currentPageDesserts = new List<DessertData>();
		for (int i = 0; i <dessertCount; i++)
		{
			// Index 9*page+8 is the last slot of the current page. Earlier indices are collected,
			// and a cell is also made at the final dessert to flush a partial page. With 20
			// desserts, cells are made at indices 8, 17 and 19, and the last cell holds two
			// desserts and seven hidden slots.
			if (i < PAGE_UNIT_COUNT * currentPageCount + PAGE_UNIT_COUNT - 1)
			{
				// Desserts are looked up by index, so a missing key is skipped and the later
				// desserts move up within that page.
				if (desserts.ContainsKey(i))
				{
					currentPageDesserts.Add(desserts[i]);
				}
				
				if (i == dessertCount - 1)
				{
					ShowcaseItemCell item = AddCell(cellWidth);
					item.SetData(currentPageDesserts, PAGE_UNIT_COUNT);
					currentPageDesserts.Clear();
				}
			}
			else if (i == PAGE_UNIT_COUNT * currentPageCount + PAGE_UNIT_COUNT - 1)
			{
				if (desserts.ContainsKey(i))
				{
					currentPageDesserts.Add(desserts[i]);
				}
				
				ShowcaseItemCell item = AddCell(cellWidth);
				item.SetData(currentPageDesserts, PAGE_UNIT_COUNT);
				
				currentPageDesserts.Clear();
				currentPageCount++;
			}
		}
	}

	private ShowcaseItemCell AddCell(float cellWidth)
	{
		float additionalOffsetX = 5f;

		tk2dUILayout item = Instantiate(PrefabItem) as tk2dUILayout;
		item.transform.parent = ScrollableArea.contentContainer.transform;
		// With a cell width of 100, cells sit at x 0, 105 and 210, and the content length becomes
		// 315.
		item.transform.localPosition = new Vector3(mCellX, 0f, 0f);
		item.gameObject.SetActive(true);

		mCellX += cellWidth + additionalOffsetX;
		ScrollableArea.ContentLength = mCellX;

		return item.GetComponent<ShowcaseItemCell>();
	}

	private void AddItem()
	{
		float x = 0f;
		float cellWidth = (PrefabItem.GetMaxBounds() - PrefabItem.GetMinBounds()).x;
		float additionalOffsetX = 5f;
		for (int i = 0; i < 2; i++)
		{
			tk2dUILayout item = Instantiate(PrefabItem) as tk2dUILayout;
			item.transform.parent = ScrollableArea.contentContainer.transform;
			item.transform.localPosition = new Vector3(x, 0f, 0f);
			item.gameObject.SetActive(true);

			x += cellWidth + additionalOffsetX;
		}

		ScrollableArea.ContentLength = x;
	}

	private void SetBackground()
	{
		BackgroundController.Instance.ChangeBackground ("showcase_bg");
	}

	private void ClearList()
	{
		foreach (Transform item in ScrollableArea.contentContainer.transform)
		{
			// Unity adds "(Clone)" to the names of instantiated objects, so the cells from AddCell
			// are destroyed while children without that text stay.
			if (item.name.Contains("Clone"))
			{
				Destroy(item.gameObject);
			}
		}
	}
	

}
