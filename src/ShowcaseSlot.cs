/*
 * One dessert slot on a showcase shelf. SetData picks the finished or locked sprite by whether the
 * dessert has been sold, then sets the dish and particle by best rarity. A click opens the info
 * panel for the stored dessert unless the image is hidden.
 */
using UnityEngine;

public class ShowcaseSlot : MonoBehaviour
{
	public tk2dSprite Image;
	public tk2dSprite Dish;
	public ParticleSystem RareParticle;
	private DessertData mData;
	private bool mIsHide;

	
	private void OnDessertClicked()
	{
		if (!mIsHide)
		{
			AudioPlayer.Instance.PlayAudio ("button1");
			// mData becomes the panel data, which ShowcaseInfoPage casts to DessertData.
			UIManager.Instance.ShowPanel(UIPanelName.SHOWCASE_INFO_PAGE, "AnchorCenter", mData);
		}
	}

	public void SetData(DessertData data)
	{
		mData = data;
		if (mData != null)
		{
			// A dessert sold at least once shows its finished sprite with its collider on, while
			// an unsold one shows the locked sprite with the collider off, so it takes no clicks.
			if (PlayerDataHelper.GetSoldDessertCount(data.Id) > 0)
			{
				SetImage(mData.DoneSprite, true);
			}
			else
			{
				SetImage(mData.LockedSprite, false);
			}
		}
		else
		{
			HideImage();
		}
		
		CheckRarity();
	}

	private void CheckRarity()
	{
		int bestRarity = GameManager.Instance.PlayerManager.GetBestRarity(mData.Id);
		
		// Same rarity rule as the info page; the particle plays at rarity 3 and is stopped below.
		if (bestRarity == 3)
		{
			RareParticle.Play();
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish02");
		}
		else if (bestRarity == 2)
		{
			RareParticle.Stop();
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish02");
		}
		else if (bestRarity == 1)
		{
			RareParticle.Stop();
			Dish.renderer.enabled = true;
			Dish.SetSprite("dish01");
		}
		else
		{
			RareParticle.Stop();
			Dish.renderer.enabled = false;
		}
	}

	private void SetImage(string imageName, bool enabled)
	{
		if (Image != null)
		{
			Image.transform.parent.gameObject.SetActive(true);
			Image.SetSprite(imageName);
			Image.transform.parent.collider.enabled = enabled;
			mIsHide = false;
		}
	}

	private void HideImage()
	{
		if (Image != null)
		{
			Image.transform.parent.gameObject.SetActive(false);
			mIsHide = true;
		}
	}

}
