/*
 * Checks the title screen and the debug panel. Sound is the second audio source on the audio
 * player, where effects such as "start" are recorded. Press clicks a debug GUI button by its label
 * and then runs a frame so the action takes effect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TitleTests
{
    static AudioSource Sound => AudioPlayer.Instance.gameObject.GetComponents<AudioSource>()[1];

    static void Press(string label) { Host.Press(label); Host.Frame(Game.FRAME); }

    [Fact]
    public void StartLoadsGameOnceAfterASecondAndBackQuits()
    {
        Game.Start("TitleScene");
        Title title = GameObject.Find("Title").GetComponent<Title>();
        Assert.Equal("logo_en", title.LogoImage.texture.name);
        // The title hides the ad banner, and loading the game later shows it again.
        Assert.Contains("PlatformPlugins: ad banner hidden", Debug.Logs);
        title.SendMessage("OnBack");
        Assert.True(Host.QuitRequested);

        title.SendMessage("OnStartGame");
        Host.Run(0.5f);
        Assert.True(title.Text.color.a < 1);
        // A second start request during the fade is ignored, as the single start sound below
        // confirms.
        title.SendMessage("OnStartGame");
        Host.Run(0.4f);
        // After 0.9 seconds the title is still loaded; by 1.1 seconds the game scene has replaced
        // it.
        Assert.Equal("TitleScene", Application.loadedLevelName);
        Host.Run(0.2f);
        Assert.Equal("GameScene", Application.loadedLevelName);
        Assert.Equal(1, Sound.Played.Count(n => n == "start"));
        Assert.Equal("PlatformPlugins: ad banner shown", Debug.Logs.Last(l => l.Contains("ad banner")));
        Assert.Empty(GameManager.Instance.FocusObject);
    }

    [Fact]
    public void DebugPanelButtonsActOnSavedData()
    {
        Game.Start("GameScene");
        // The debug GUI prints level, exp and money of the current save.
        Assert.Equal(new[] { "level: 1", "exp: 0", "money: 0" }, Host.GuiLabels);
        // Typed text is the argument for the next pressed button: 250 for money, then 1 for equip
        // and buy.
        Host.Type("250");
        Press("money");
        Press("add exp");
        Host.Type("1");
        Press("equip");
        Press("buy");
        // Add exp is expected to give 100 experience.
        Assert.Equal(new[] { "level: 1", "exp: 100", "money: 250" }, Host.GuiLabels);
        Assert.Equal(1, PlayerDataHelper.GetEquippedItem(EquipmentType.BAKING_TRAY));
        Assert.Equal(new[] { 0, 1, 2 }, GameManager.Instance.EquipmentManager.GetBoughtEquipments(EquipmentType.CABINET));

        UIManager ui = UIManager.Instance;
        ui.ShowPanel("ShowcaseInfoPage", "AnchorCenter", GameManager.Instance.DessertManager.GetDessertData(0));
        Press("android back");
        Assert.False(ui.IsPanelOpen("ShowcaseInfoPage"));

        Press("delete data");
        // Deleting data removes the saved keys, and after one frame the labels show the starting
        // values again.
        Assert.False(PlayerPrefs.HasKey("MON") || PlayerPrefs.HasKey("BTR") || PlayerPrefs.HasKey("PCA"));
        Host.Frame(Game.FRAME);
        Assert.Equal(new[] { "level: 1", "exp: 0", "money: 0" }, Host.GuiLabels);
        Assert.DoesNotContain(Debug.Logs, l => l.StartsWith("Error"));
    }
}
