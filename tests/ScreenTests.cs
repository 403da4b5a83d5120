/*
 * Opens screens through the UI manager in a running game scene and checks what they show: the
 * showcase grid of sold desserts, the dessert info popup, the settings page, the tutorial and
 * panel placement itself. Helpers show a panel or send a handler name to a component, then advance
 * one game frame so the result is visible before asserting. Player state is set through the
 * managers before a screen opens, because each screen reads it when shown. Every test ends by
 * checking that nothing was logged with an "Error" prefix.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
    static UIManager UI => UIManager.Instance;
    static AudioSource Music => AudioPlayer.Instance.gameObject.GetComponents<AudioSource>()[0];
    static string Background => BackgroundController.Instance.GetComponent<tk2dSprite>().spriteName;
    static DessertData Data(int id) => GameManager.Instance.DessertManager.GetDessertData(id);

    /// <summary>
    /// Runs one frame after showing so the panel's setup has happened, then casts to the concrete
    /// page type; a wrong T throws here.
    /// </summary>
    static T Show<T>(string name, string anchor = "AnchorCenter") where T : UIBasePanel
    {
        UIBasePanel panel = UI.ShowPanel(name, anchor);
        Host.Frame(Game.FRAME);
        return (T)panel;
    }

    /// <summary>
    /// Calls the handler by name like a button would, then runs a frame so follow-up work such as
    /// closing or loading has happened.
    /// </summary>
    static void Click(Component c, string method) { c.SendMessage(method); Host.Frame(Game.FRAME); }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    // Every slot of every page, in page order: slot i holds dessert i.
    static List<ShowcaseSlot> Slots(ShowcasePage page)
    {
        List<ShowcaseSlot> slots = new List<ShowcaseSlot>();
        foreach (Transform cell in page.ScrollableArea.contentContainer.transform)
        {
            // Only instantiated cells carry "Clone" in their name, which skips any template child
            // in the container.
            if (cell.name.Contains("Clone"))
            {
                slots.AddRange(cell.GetComponent<ShowcaseItemCell>().Shelfs.SelectMany(s => s.Slots));
            }
        }
        return slots;
    }

    static void NoErrors() => Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Error"));

    [Fact]
    public void ShowcaseShowsSoldDessertsByBestRarity()
    {
        Game.Start("GameScene");
        PlayerManager player = GameManager.Instance.PlayerManager;
        // The second argument is the rarity reached for that sale; dessert 9 is sold at rarity 2
        // and then 0, and the map below expects 2 to be kept.
        player.SellDessert(1, 1);
        player.SellDessert(4, 3);
        player.SellDessert(9, 2);
        player.SellDessert(9, 0);
        Dictionary<int, int> rarity = new Dictionary<int, int> { { 1, 1 }, { 4, 3 }, { 9, 2 } };
        ShowcasePage page = Show<ShowcasePage>("ShowcasePage");
        Assert.True(Music.isPlaying);
        Assert.Equal("showcase", Music.clip.name);
        Assert.Equal("showcase_bg", Background);
        ShowcasePageTop top = Find<ShowcasePageTop>("ShowcasePageTop(Clone)");
        Assert.Equal("AnchorTopRight", top.transform.parent.name);
        // Three distinct desserts sold out of ten, whatever their sale count.
        Assert.Equal("3/10", top.AccomplishCountLabel.text);

        List<ShowcaseSlot> slots = Slots(page);
        // 18 slots are built but only the first ten, one per dessert, are expected to be active.
        Assert.Equal(18, slots.Count);
        for (int i = 0; i < 18; i++)
        {
            ShowcaseSlot slot = slots[i];
            Assert.Equal(i < 10, slot.gameObject.activeSelf);
            if (i >= 10) continue;
            // Unsold desserts read as rarity 0, so no dish and no particle are expected for them.
            int r = rarity.GetValueOrDefault(i);
            bool sold = rarity.ContainsKey(i);
            Assert.Equal(sold ? Data(i).DoneSprite : Data(i).LockedSprite, slot.Image.spriteName);
            // The collider on the slot image's parent is what makes a slot clickable, so only sold
            // desserts can be opened.
            Assert.Equal(sold, slot.Image.transform.parent.collider.enabled);
            Assert.Equal(r > 0, slot.Dish.renderer.enabled);
            // Rarity 1 uses dish01, rarities 2 and 3 both use dish02, and only rarity 3 also plays
            // the rare particle.
            if (r > 0) Assert.Equal(r == 1 ? "dish01" : "dish02", slot.Dish.spriteName);
            Assert.Equal(r == 3, slot.RareParticle.isPlaying);
        }
        // A page set again with desserts brings its empty slots back.
        slots[17].transform.parent.parent.GetComponent<ShowcaseItemCell>().SetData(Enumerable.Range(0, 9).Select(Data).ToList(), 9);
        Assert.True(slots[17].gameObject.activeSelf);

        UI.HidePanel("ShowcasePage");
        // Hiding the showcase is expected to close its top bar too.
        Assert.False(UI.IsPanelOpen("ShowcasePageTop"));
        player.SellDessert(0, 0);
        Show<ShowcasePage>("ShowcasePage");
        // The same top object is updated on reshow, so the count now includes dessert 0.
        Assert.Equal("4/10", top.AccomplishCountLabel.text);
        // Still 18 slots after reshowing, so showing again does not add cells.
        Assert.Equal(18, Slots(page).Count);
        Assert.Equal(Data(0).DoneSprite, Slots(page)[0].Image.spriteName);
        NoErrors();
    }

    [Fact]
    public void DessertInfoShowsTextsAndRarityAndCloses()
    {
        Game.Start("GameScene");
        for (int r = 0; r < 4; r++)
        {
            // Dessert r is sold r + 1 times at rarity r, which gives each dessert a distinct sold
            // count and rarity.
            for (int n = 0; n <= r; n++) GameManager.Instance.PlayerManager.SellDessert(r, r);
        }
        List<ShowcaseSlot> slots = Slots(Show<ShowcasePage>("ShowcasePage"));
        // From rarest down, so each lower branch must undo the one before.
        for (int r = 3; r >= 0; r--)
        {
            Click(slots[r], "OnDessertClicked");
            ShowcaseInfoPage info = Find<ShowcaseInfoPage>("ShowcaseInfoPage(Clone)");
            Assert.Equal("Sold: " + (r + 1), info.DessertSoldCountLabel.text);
            Assert.Equal("Price: " + Data(r).Price, info.DessertPriceLabel.text);
            Assert.Equal(Data(r).DoneSprite, info.DessertImage.spriteName);
            // Dish and medals follow rarity: medal n is on when rarity is at least n.
            Assert.Equal(r > 0, info.Dish.renderer.enabled);
            if (r > 0) Assert.Equal(r == 1 ? "dish01" : "dish02", info.Dish.spriteName);
            Assert.Equal(new[] { r > 0, r > 1, r > 2 }, new[] { info.Medal1.activeSelf, info.Medal2.activeSelf, info.Medal3.activeSelf });
            Assert.Equal(r == 3, info.RareParticle.gameObject.activeSelf && info.RareParticle.isPlaying);
            if (r == 3)
            {
                Assert.Equal("No.4 Cheesecake", info.DessertNameLabel.text);
                Assert.Equal("Rich and creamy, baked with cheese.", info.DessertDescLabel.text);
            }
            Assert.Contains(info, GameManager.Instance.FocusObject);
            // Even rarities close with the close button and odd ones with back, so both paths run
            // twice.
            Click(info, r % 2 == 0 ? "OnCloseClicked" : "OnBack");
            Assert.False(UI.IsPanelOpen("ShowcaseInfoPage"));
            Assert.DoesNotContain(info, GameManager.Instance.FocusObject);
        }
        // Eight button sounds: four slot clicks plus four closes.
        Assert.Equal(8, AudioPlayer.Instance.gameObject.GetComponents<AudioSource>()[1].Played.Count(n => n == "button1"));
        NoErrors();
    }

    [Fact]
    public void SettingsSaveMutesSwitchLanguageAndLeave()
    {
        Game.Start("GameScene");
        GameManager.Instance.EquipmentManager.EquipItem(EquipmentType.CABINET, 2);
        SettingPage page = Show<SettingPage>("SettingPage");
        // With cabinet 2 equipped the settings page is expected to play the coffee clip, while the
        // background is the same as the showcase's.
        Assert.Equal("coffee", Music.clip.name);
        Assert.Equal("showcase_bg", Background);
        Assert.True(page.MusicButton.IsOn && page.SoundButton.IsOn);
        // Music toggled once and sound toggled twice, so only music ends up muted in the saved
        // flags.
        Click(page, "OnMusicToggle");
        Click(page, "OnSoundToggle");
        Click(page, "OnSoundToggle");
        Assert.Equal(1, PlayerPrefs.GetInt("MMU"));
        Assert.Equal(0, PlayerPrefs.GetInt("SMU"));
        Assert.Empty(Music.Sounding);
        UI.HidePanel("SettingPage");
        Show<SettingPage>("SettingPage");
        // Reopening reads the saved flags back into the buttons.
        Assert.False(page.MusicButton.IsOn);
        Assert.True(page.SoundButton.IsOn);

        Assert.Equal("flag_en", page.FlagImage.spriteName);
        for (int i = 1; i <= 3; i++)
        {
            Click(page, "OnFlagClicked");
            // The flag alternates between two languages; after three clicks the saved language is
            // 1, which the title logo checks below.
            Assert.Equal(i % 2 == 1 ? "flag_tw" : "flag_en", page.FlagImage.spriteName);
            Assert.Equal(i % 2, PlayerPrefs.GetInt("Language"));
        }
        foreach (string m in new[] { "OnFacebookClicked", "OnTwitterClicked", "OnEmailClicked" }) Click(page, m);
        Assert.Contains("PlatformPlugins: open the Facebook page", Debug.Logs);
        Assert.Contains("PlatformPlugins: open the Twitter page", Debug.Logs);
        Assert.Contains(Debug.Logs, l => l.StartsWith("OpenURL: mailto:"));
        Click(page, "OnHelpClicked");
        Assert.True(UI.IsPanelOpen("Tutorial/TutorialPage"));
        Click(page, "OnBackToTitleClicked");
        Assert.Equal("TitleScene", Application.loadedLevelName);
        // Leaving for the title stops the music.
        Assert.False(Music.isPlaying);
        Assert.Equal("logo_tw", Find<Title>("Title").LogoImage.texture.name);
        NoErrors();
    }

    [Fact]
    public void TutorialShowsOncePerInstallAndWraps()
    {
        // The false argument makes the tutorial appear at startup, and showing it saves TSH as 1.
        Game.Start("GameScene", false);
        Assert.Equal(1, PlayerPrefs.GetInt("TSH"));
        Assert.True(UI.IsPanelOpen("Tutorial/TutorialPage"));
        TutorialPage page = Find<TutorialPage>("TutorialPage(Clone)");
        string[] textures = { "teach02", "teach01", "teach03", "teach04" };
        string[] keys = { "BAKING", "OVEN", "HARVEST", "KITCHEN" };
        // Left from the first page, then right five times round.
        int[] order = { 0, 3, 0, 1, 2, 3, 0 };
        for (int i = 0; i < order.Length; i++)
        {
            if (i > 0) Click(page, i == 1 ? "OnLeftClicked" : "OnRightClicked");
            Assert.Equal(textures[order[i]], page.Sprite.texture.name);
            Assert.Equal(WelviraLocalization.Localize("TUTORIAL_" + keys[order[i]]), page.Text.text);
        }
        // The last page visited is the baking one again.
        Assert.StartsWith("Fill the oven", page.Text.text);
        Click(page, "OnCloseClicked");
        Assert.False(UI.IsPanelOpen("Tutorial/TutorialPage"));
        Application.LoadLevel("GameScene");
        Host.Frame(Game.FRAME);
        // With TSH already saved, reloading the scene no longer opens the tutorial.
        Assert.Null(GameObject.Find("TutorialPage(Clone)"));
        NoErrors();
    }

    [Fact]
    public void PanelsAreCachedParkedAnchoredAndDroppedWithTheScene()
    {
        Game.Start("GameScene");
        UIBasePanel top = UI.ShowPanel("ShowcasePageTop", "AnchorTopRight");
        Transform anchor = top.transform.parent;
        tk2dCameraAnchor side = anchor.GetComponent<tk2dCameraAnchor>();
        Assert.Equal("AnchorTopRight", anchor.name);
        Assert.Equal(tk2dBaseSprite.Anchor.UpperRight, side.AnchorPoint);
        // Anchors are created under the UI camera, and looking one up again returns the same
        // transform; an unknown camera name yields null.
        Assert.Same(GameObject.Find("UICamera").GetComponent<Camera>(), side.AnchorCamera);
        Assert.Same(side.AnchorCamera.transform, anchor.parent);
        Assert.Same(anchor, UI.GetAnchor("AnchorTopRight", "UICamera"));
        Assert.Null(UI.GetAnchor("AnchorTop", "NoCamera"));

        UI.HidePanel("ShowcasePageTop");
        // Hiding a panel that was never shown is expected not to fail or log an error.
        UI.HidePanel("NoPanel");
        Assert.False(UI.IsPanelOpen("ShowcasePageTop"));
        // A hidden panel is parked under the disable zone instead of being destroyed.
        Assert.Same(UI.DisableZone, top.transform.parent);
        // Showing again returns the cached instance, moved to the newly requested anchor.
        Assert.Same(top, UI.ShowPanel("ShowcasePageTop", "AnchorBottomLeft"));
        Assert.True(UI.IsPanelOpen("ShowcasePageTop"));
        Assert.Equal(tk2dBaseSprite.Anchor.LowerLeft, top.transform.parent.GetComponent<tk2dCameraAnchor>().AnchorPoint);
        UIBasePanel parked = UI.ShowPanel("SettingPage", "Elsewhere");
        // An anchor name with no known position falls back to middle center.
        Assert.Equal(tk2dBaseSprite.Anchor.MiddleCenter, parked.transform.parent.GetComponent<tk2dCameraAnchor>().AnchorPoint);
        UI.HidePanel("SettingPage");

        Application.LoadLevel("GameScene");
        Host.Frame(Game.FRAME);
        // After a scene load the old panel and anchor objects compare equal to null, as destroyed
        // Unity objects do, and the manager rebuilds a fresh panel on the next show.
        Assert.True(top == null && parked == null && anchor == null);
        Assert.False(UI.IsPanelOpen("ShowcasePageTop"));
        UIBasePanel again = UI.ShowPanel("ShowcasePageTop", "AnchorTopRight");
        Assert.True(again != null && again.gameObject.activeInHierarchy);
        Assert.Equal("AnchorTopRight", again.transform.parent.name);
        NoErrors();
    }
}
