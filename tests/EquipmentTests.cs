/*
 * Checks the oven's equipment and what shows while the oven is hidden. Buying and equipping
 * through EquipmentManager changes the theme name and the textures the oven draws. Hiding the oven
 * stops drawing and taps while a bake ends unseen, and showing it again restores both. Both tests
 * reach the oven by name after Game.Start.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class EquipmentTests
{
    static GameManager G => GameManager.Instance;

    static Oven Start()
    {
        Game.Start("GameScene");
        return GameObject.Find("Oven").GetComponent<Oven>();
    }

    /// <summary>
    /// A disabled renderer counts as no texture, so a null here means the sprite is not drawn.
    /// </summary>
    static string Tex(tk2dSpriteFromTexture t) => t.renderer.enabled ? t.texture.name : null;

    /// <summary>
    /// (240, 456) is slot 0 in the grid that BakingTests taps; the release comes after the frame so
    /// the touch is seen while down.
    /// </summary>
    static void Tap() { Host.Touch(240, 456); Host.Frame(Game.FRAME); Host.Release(); }

    [Fact]
    public void BoughtEquippedShownOnTheOvenAndTheme()
    {
        Oven oven = Start();
        EquipmentManager e = G.EquipmentManager;
        Assert.Equal("common", BakingTheme.GetCurrentThemeName());
        // 799 buys nothing: the money stays and no cabinet is bought.
        G.PlayerManager.Money = 799;
        e.BuyEquipment(EquipmentType.CABINET, 2);
        Assert.Equal(799, G.PlayerManager.Money);
        Assert.Empty(e.GetBoughtEquipments(EquipmentType.CABINET));
        G.PlayerManager.Money = 1300;
        var items = new[] { (EquipmentType.CABINET, 2), (EquipmentType.BAKING_TRAY, 1), (EquipmentType.STOVE, 1) };
        // The fan keeps its default; only the cabinet is a coffee item.
        foreach (var (type, id) in items)
        {
            e.BuyEquipment(type, id);
            Assert.Equal(new[] { id }, e.GetBoughtEquipments(type));
            e.EquipItem(type, id);
        }
        // The three items together cost exactly 1300.
        Assert.Equal(0, G.PlayerManager.Money);
        Assert.Equal("coffee", BakingTheme.GetCurrentThemeName());
        G.SendMessage(GameEvent.OVEN_SHOW_BAKING_DESSERTS);
        Assert.Equal(new[] { "cabinet_coffee", "tray_brick", "fan_common", "stove_brick" },
            new[] { oven.Cabinet, oven.BakingTray, oven.Fan, oven.Stove }.Select(Tex));
    }

    [Fact]
    public void HiddenOvenAndDessertsShowAgainAndTheEndedBakeUsesItsMaterial()
    {
        Oven oven = Start();
        G.PlayerManager.Money = 50;
        G.SendMessage(GameEvent.MATERIAL_BUY, 0);
        G.SendMessage(GameEvent.MATERIAL_SELECT, 0);
        G.SendMessage(GameEvent.OVEN_START_BAKING, 1);
        Host.Frame(Game.FRAME);
        List<BakingDessert> desserts = G.OvenManager.BakingDesserts.Values.ToList();
        // Rarity 1 is what makes the desserts show dish01 once visible again.
        foreach (BakingDessert d in desserts) d.Data.Rarity = 1;
        G.SendMessage(GameEvent.OVEN_HIDE_BAKING_DESSERTS);
        // Done while hidden: no dish shows, taps do nothing.
        Game.Age(61);
        Host.Run(0.1f);
        Assert.False(oven.gameObject.activeSelf || oven.Cabinet.gameObject.activeSelf);
        Assert.All(desserts, d => Assert.False(d.Sprite.renderer.enabled || d.Dish.renderer.enabled));
        Tap();
        Assert.Equal(0, G.PlayerManager.Money);
        G.SendMessage(GameEvent.OVEN_SHOW_BAKING_DESSERTS);
        Assert.True(oven.gameObject.activeSelf && oven.Cabinet.gameObject.activeSelf);
        Assert.Equal("cabinet_common", Tex(oven.Cabinet));
        // The bake that ended unseen uses up its material.
        Assert.Empty(G.MaterialManager.BoughtMaterials);
        Assert.All(desserts, d => Assert.True(d.Sprite.renderer.enabled && d.Dish.renderer.enabled && d.Dish.spriteName == "dish01"));
        Tap();
        // The tap now sells one dessert, leaving 19.
        Assert.Equal(19, G.OvenManager.BakingDesserts.Count);
    }
}
