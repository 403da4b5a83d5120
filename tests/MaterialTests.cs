/*
 * Drives the material manager only through game messages and checks its bookkeeping: money spent
 * on buys, the bought and selected lists, and the change events it raises. Each test starts the
 * game scene and sets money directly before sending any message.
 */
using UnityEngine;
using Xunit;

public class MaterialTests
{
    static MaterialManager M => GameManager.Instance.MaterialManager;
    static void Send(GameEvent e, int id = 0) { GameManager.Instance.SendMessage(e, id); }
    static int Money { get => GameManager.Instance.PlayerManager.Money; set => GameManager.Instance.PlayerManager.Money = value; }

    [Fact]
    public void BoughtSelectedCancelledAndCleared()
    {
        Game.Start("GameScene");
        int changes = 0;
        GameManager.Instance.RegisterEvent(GameEvent.MATERIAL_CHANGE, this, d => changes++);
        Money = 200;
        Send(GameEvent.MATERIAL_BUY, 0);
        Send(GameEvent.MATERIAL_BUY, 1);
        // 200 less 90 means buying materials 0 and 1 cost 110 together.
        Assert.Equal(90, Money);
        Assert.Equal(new[] { 0, 1 }, M.BoughtMaterials);
        Send(GameEvent.MATERIAL_SELECT, 0);
        Send(GameEvent.MATERIAL_SELECT, 1);
        Send(GameEvent.MATERIAL_CANCEL, 1);
        Assert.Equal(new[] { 0 }, M.SelectedMaterials);
        Send(GameEvent.MATERIAL_CLEAR);
        // The selected one is used up, the cancelled one kept.
        Assert.Empty(M.SelectedMaterials);
        Assert.Equal(new[] { 1 }, M.BoughtMaterials);
        // Six counted changes, one per message sent above: two buys, two selects, one cancel and
        // one clear.
        Assert.Equal(6, changes);
        // The clear used material 0 up, so it is no longer bought and cannot be selected.
        Send(GameEvent.MATERIAL_SELECT, 0);
        Assert.Empty(M.SelectedMaterials);
    }

    [Fact]
    public void RefusedWithoutMoneyUnboughtOrAFourth()
    {
        Game.Start("GameScene");
        Money = 49;
        Send(GameEvent.MATERIAL_BUY, 0);
        Assert.Equal(49, Money);
        Assert.Empty(M.BoughtMaterials);
        Send(GameEvent.MATERIAL_SELECT, 0);
        Assert.Empty(M.SelectedMaterials);
        Money = 350;
        // Buying all five is expected to spend exactly 350, while the earlier 49 could not cover
        // material 0.
        for (int i = 0; i < 5; i++) Send(GameEvent.MATERIAL_BUY, i);
        Assert.Equal(0, Money);
        for (int i = 0; i < 4; i++) Send(GameEvent.MATERIAL_SELECT, i);
        // Selection stops at three, so the fourth select is dropped.
        Assert.Equal(new[] { 0, 1, 2 }, M.SelectedMaterials);
        Send(GameEvent.MATERIAL_CANCEL, 0);
        Send(GameEvent.MATERIAL_SELECT, 3);
        // Cancelling frees a place, and the new pick is appended after the remaining ones.
        Assert.Equal(new[] { 1, 2, 3 }, M.SelectedMaterials);
    }
}
