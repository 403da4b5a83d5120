/*
 * Title screen that loads the localized logo texture from Resources/Textures, hides ads and joins
 * GameManager's FocusObject list while it exists, undoing both on destroy. Starting the game plays
 * a sound, flashes the text and loads the game scene one second later.
 */
using UnityEngine;

public class Title : MonoBehaviour 
{
    public tk2dSpriteFromTexture LogoImage;

	public tk2dTextMesh Text;

	private bool mIsClicked = false;

	void Awake()
	{
        InitLogo();
		
		PlatformPlugins.SetAdVisible(false);
		
		GameManager.Instance.FocusObject.Add(this);
	}
	
	void OnDestroy()
	{
		PlatformPlugins.SetAdVisible(true);
		AdiMobileHelper.Hide();
		GameManager.Instance.FocusObject.Remove(this);
	}

    private void InitLogo()
    {
        if (LogoImage == null)
        {
            return;
        }

        string logoImageName = WelviraLocalization.Localize("TITLE_LOGO_IMAGE");
        LogoImage.texture = Resources.Load("Textures/" + logoImageName) as Texture2D;
        LogoImage.ForceBuild();
    }

	private void OnStartGame()
    {
		// mIsClicked makes repeat taps do nothing, so only one timer and one scene load are
		// started.
		if (!mIsClicked)
		{
			AudioPlayer.Instance.StopMusic ();
        	AudioPlayer.Instance.PlayAudio ("start");

			AlarmTimer.TimeUpCallback callback = delegate() {
				Application.LoadLevel ("GameScene");
			};
			AlarmTimer.GetTimer(gameObject).StartTimer(1f, callback);
			mIsClicked = true;

			// Turn on flashing
			Text.GetComponent<TweenAlpha>().enabled = true;
		}
    }

	private void OnBack()
	{
		Application.Quit ();
	}

}
