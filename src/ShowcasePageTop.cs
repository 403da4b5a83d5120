/*
 * Top bar of the showcase that, on show, writes the unlocked count over the total dessert count
 * into its label, such as "12/30", and skips the write when no label is assigned.
 */
using UnityEngine;

public class ShowcasePageTop : UIBasePanel
{
	public tk2dTextMesh AccomplishCountLabel;

	// Use this for initialization
	void Start ()
	{
	
	}

	protected override void OnShow (object data)
	{
		SetAccomplishCount();
	}

	private void SetAccomplishCount()
	{
		if (AccomplishCountLabel != null)
		{
			int totalCount = GameManager.Instance.DessertManager.Desserts.Count;
			int unlockedCount = PlayerDataHelper.GetUnlockedDessertCount();
			string currentCount = string.Format("{0}/{1}", unlockedCount, totalCount);
			AccomplishCountLabel.text = currentCount;
			AccomplishCountLabel.Commit();
		}
	}
}
