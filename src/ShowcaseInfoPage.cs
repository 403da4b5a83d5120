/*
 * Detail panel for one dessert. OnShow casts its argument to DessertData, fills the labels from
 * localized formats, sets the dessert sprite and shows the dish, medals and particle according to
 * the player's best rarity. While shown it sits in GameManager's FocusObject list, and it is
 * removed on hide and on destroy.
 */
using UnityEngine;

public class ShowcaseInfoPage : UIBasePanel {
	public tk2dTextMesh DessertNameLabel;
	public tk2dTextMesh DessertDescLabel;
	public tk2dTextMesh DessertSoldCountLabel;
	public tk2dTextMesh DessertPriceLabel;
	public tk2dSprite DessertImage;
	public tk2dSprite Dish;
	public ParticleSystem RareParticle;
	public GameObject Medal1;
	public GameObject Medal2;
	public GameObject Medal3;

	protected override void OnShow (object data)
	{
		// The argument must be a DessertData or null, because any other type makes this cast
		// throw.
		SetInfoData((DessertData)data);
		GameManager.Instance.FocusObject.Add(this);
	}

	protected override void OnHide ()
	{
		GameManager.Instance.FocusObject.Remove(this);
	}

	void OnDestroy()
	{
		GameManager.Instance.FocusObject.Remove(this);
	}

	void OnBack()
	{
		OnCloseClicked();
	}

	private void OnCloseClicked()
	{
		AudioPlayer.Instance.PlayAudio ("button1");
		Hide ();
	}

	private void SetInfoData(DessertData data)
	{
		if (data == null)
		{
			// On null the labels keep whatever the previously shown dessert left in them.
			Debug.LogError("Show Dessert Info failed, dessetData is null.");
			return;
		}

		// Set Name
		string dessertName = "DESSERT_NAME_" + data.Name;
		// Ids start at zero, so a dessert with Id 4 is shown as "No.5" followed by its localized
		// name.
		string completeName = string.Format("No.{0} {1}", data.Id + 1, WelviraLocalization.Localize(dessertName));
		SetText(DessertNameLabel, completeName);

		// Set Desc
		string dessertDescName = "DESSERT_DESC_" + data.Name;
		SetText(DessertDescLabel, WelviraLocalization.Localize(dessertDescName));

		// Set SoldCount
		string soldCountFormat = WelviraLocalization.Localize("SHOWCASE_SOLD_LABEL");
		// The localized text serves as the format string, with this dessert id's sold count as its
		// first argument.
		string soldCount = string.Format(soldCountFormat, GameManager.Instance.PlayerManager.GetSoldDessertCount(data.Id));
		SetText(DessertSoldCountLabel, soldCount);

		// Set Price
		string priceFormat = WelviraLocalization.Localize("SHOWCASE_PRICE_LABEL");
		SetText(DessertPriceLabel, string.Format(priceFormat, data.Price));

		// Set Image
		SetImage(data.DoneSprite);

		// Set Rarity
		CheckRarity(data);
	}

	private void CheckRarity(DessertData data)
	{
		int bestRarity = GameManager.Instance.PlayerManager.GetBestRarity(data.Id);
		
		// Rarity 3 shows the particle, the dish02 plate and all three medals. Rarity 2 drops the
		// particle and the third medal. Rarity 1 uses dish01 with one medal. Any other value hides
		// the dish and every medal.
		if (bestRarity == 3)
		{
			RareParticle.gameObject.SetActive(true);
			RareParticle.Play();
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish02");
			Medal1.SetActive(true);
			Medal2.SetActive(true);
			Medal3.SetActive(true);
		}
		else if (bestRarity == 2)
		{
			RareParticle.gameObject.SetActive(false);
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish02");
			Medal1.SetActive(true);
			Medal2.SetActive(true);
			Medal3.SetActive(false);
		}
		else if (bestRarity == 1)
		{
			RareParticle.gameObject.SetActive(false);
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish01");
			Medal1.SetActive(true);
			Medal2.SetActive(false);
			Medal3.SetActive(false);
		}
		else
		{
			RareParticle.gameObject.SetActive(false);
			Dish.renderer.enabled = false;
			Medal1.SetActive(false);
			Medal2.SetActive(false);
			Medal3.SetActive(false);
		}
	}
	
	/// <summary>
	/// Null labels are skipped, and Commit applies the new text to the text mesh.
	/// </summary>
	private void SetText(tk2dTextMesh targetLabel, string text)
	{
		if (targetLabel != null)
		{
			targetLabel.text = text;
			targetLabel.Commit();
		}
	}
	
	private void SetImage(string imageName)
	{
		if (DessertImage != null)
		{
			DessertImage.SetSprite(imageName);
		}
	}
}
