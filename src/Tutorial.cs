/*
 * Shows the tutorial panel on first run only, storing the TSH flag as 1 before showing it.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour
{
	void Start()
	{
		ShowTutorial();
	}

	private void ShowTutorial()
	{
		if (PlayerPrefs.GetInt("TSH", 0) == 0)
		{
			PlayerPrefs.SetInt("TSH", 1);
			UIManager.Instance.ShowPanel(UIPanelName.TUTORIAL_PAGE, "AnchorCenter");
		}
	}
}
