/*
 * Settings panel that, each time it opens, plays the current theme's music, sets the showcase
 * background and brings the music toggle, sound toggle and language flag in line with the stored
 * state. Toggle handlers flip AudioPlayer's mute flags, the flag button cycles the language, and
 * the back button either activates a transition object or stops the music and loads the title
 * scene.
 */
using UnityEngine;

public class SettingPage : UIBasePanel
{
	public tk2dUIToggleButton MusicButton;
	public tk2dUIToggleButton SoundButton;
	public tk2dSprite FlagImage;
	public EMTransition Transition;

	// Use this for initialization
	void Start ()
	{
		
	}

	protected override void OnShow (object data)
	{
		AudioPlayer.Instance.PlayMusic (BakingTheme.GetCurrentThemeName (), true);
		SetBackground ();
		UpdateToggles ();
		UpdateFlagByLanguage ();
	}

	private void SetBackground()
	{
		BackgroundController.Instance.ChangeBackground ("showcase_bg");
	}
	
	private void UpdateToggles()
	{
		// A toggle is on when its channel is not muted, so the buttons show the stored state
		// whenever the panel opens.
		MusicButton.IsOn = !AudioPlayer.Instance.IsMusicMute;
		SoundButton.IsOn = !AudioPlayer.Instance.IsSoundMute;
	}

	private void UpdateFlagByLanguage()
	{
		if (FlagImage == null)
		{
			return;
		}
		// Set Flag Picture
		string langFlagImageName = WelviraLocalization.Localize ("LANG_FLAG");
		FlagImage.SetSprite (langFlagImageName);
	}

	private void OnMusicToggle()
	{
		Debug.Log ("OnMusicToggle isOn = " + MusicButton.IsOn);
		// The mute flag is flipped rather than read from MusicButton, which relies on
		// UpdateToggles having set the button to match it.
		AudioPlayer.Instance.IsMusicMute = !AudioPlayer.Instance.IsMusicMute;
	}

	private void OnSoundToggle()
	{
		Debug.Log ("OnSoundToggle isOn = " + SoundButton.IsOn);
		AudioPlayer.Instance.IsSoundMute = !AudioPlayer.Instance.IsSoundMute;
	}

	private void OnFlagClicked()
	{
		// The flag is redrawn after the switch because the LANG_FLAG text holds the sprite name
		// for the new language.
		WelviraLocalization.instance.ChangeToNextLanguage();
		
		UpdateFlagByLanguage ();
	}

	private void OnFacebookClicked()
	{
		PlatformPlugins.OpenFacebookPage ();
	}

	private void OnTwitterClicked()
	{
		PlatformPlugins.OpenTwitterPage ();
	}

	private void OnEmailClicked()
	{
		Application.OpenURL ("mailto:contact@mail.example?subject=ContactUs");
	}

	private void OnBackToTitleClicked()
	{
		// Without a transition object the title scene loads at once; with one, this method only
		// activates that object and loads no scene.
		if (Transition == null) {
			BackToTitle ();
		} else {
			Transition.gameObject.SetActive(true);
		}
	}

	private void BackToTitle()
	{
		AudioPlayer.Instance.StopMusic ();
		Application.LoadLevel ("TitleScene");
	}

	private void OnHelpClicked()
	{
		UIManager.Instance.ShowPanel (UIPanelName.TUTORIAL_PAGE, "AnchorCenter");
	}
}
