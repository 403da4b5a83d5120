/*
 * Drives the game through its engine host to check the oven. Each test starts GameScene afresh
 * with Game.Start. It then sends game events, taps slots by screen position, or moves bake times
 * back, and asserts on the desserts, money, sounds, logs and saved prefs. The helpers reach all
 * state through GameManager.Instance, so they work only once a scene has loaded. Tests that
 * restart first point PlayerPrefs at a temp file, so the next scene starts from what the previous
 * one wrote there.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class BakingTests
{
    /// <summary>
    /// One prefs file shared by every test that restarts; UsePrefsFile deletes it first so no test
    /// reads another test's saves.
    /// </summary>
    static readonly string F = Path.Combine(Path.GetTempPath(), "BakingTests.prefs");
    static GameManager G => GameManager.Instance;
    static OvenManager O => G.OvenManager;
    static PlayerManager P => G.PlayerManager;
    static BakingDessert D(int s) => O.BakingDesserts[s];
    /// <summary>
    /// Looked up on each use rather than kept, so after Restart it finds the Oven of the newly
    /// loaded scene.
    /// </summary>
    static Oven Ov => GameObject.Find("Oven").GetComponent<Oven>();
    static DessertData Kind(BakingDessert d) => G.DessertManager.GetDessertData(d.Data.DessertId);
    static BakingState.StateName St(BakingDessert d) => d.GetComponent<BakingStateMachine>().CurrentState.Name;
    static (float, float) XY(Vector3 v) => (v.x, v.y);
    static List<int> Selected => G.MaterialManager.SelectedMaterials;
    /// <summary>
    /// Flattens what every AudioSource on the audio player object has played into one list of
    /// names, so a test can check for a sound without knowing which source played it.
    /// </summary>
    static List<string> Sounds => AudioPlayer.Instance.gameObject.GetComponents<AudioSource>().SelectMany(a => a.Played).ToList();
    static bool Logged(string s) => Debug.Logs.Any(l => l.Contains(s));
    /// <summary>
    /// Slowest last: index 0 finishes first and 19 last, so tests pick a baking stage by index
    /// rather than by slot.
    /// </summary>
    static BakingDessert[] ByTime => O.BakingDesserts.Values.OrderBy(d => d.Data.BakingTime).ToArray();

    /// <summary>
    /// The frame after sending lets the game react to the event before the test asserts.
    /// </summary>
    static void Send(GameEvent e, object n = null) { G.SendMessage(e, n); Host.Frame(Game.FRAME); }
    static void Bake(int minutes) => Send(GameEvent.OVEN_START_BAKING, minutes);
    // A stage a frame, so a few frames.
    static void Age(int s) { Game.Age(s); Host.Run(0.1f); }

    static void Tap(int s, float hold = 0.1f)
    {
        // Slots run five to a row, 164 px apart, and rows step down 136 px; slot 7, for example,
        // is column 2 of row 1, giving (568, 320), and slot 0 is (240, 456).
        Host.Touch(240 + s % 5 * 164, 456 - s / 5 * 136);
        // How long the finger stays down matters: a rarity 2 dessert needs more than 3.8 s of hold
        // to sell.
        Host.Run(hold);
        Host.Release();
        Host.Frame(Game.FRAME);
    }

    // Done in memory only, as dessert id with that rarity.
    static void Ready(int s, int id, int rarity)
    {
        D(s).Data.DessertId = id;
        D(s).Data.Rarity = rarity;
        // Sets the start 61 s back without saving it, unlike Game.Age, so only the in-memory
        // dessert is ready while its prefs keep the old start.
        D(s).Data.StartTime -= 61;
    }

    static void Material(int id)
    {
        // Money exists only around the buy and goes back to 0, so any money asserted later comes
        // from sales alone.
        P.Money = 1000;
        Send(GameEvent.MATERIAL_BUY, id);
        Send(GameEvent.MATERIAL_SELECT, id);
        P.Money = 0;
    }

    static void UsePrefsFile()
    {
        // Called after Game.Start; the file fills on the next prefs write, which saves every key
        // in memory, including those set during the start.
        File.Delete(F);
        Host.PrefsFile = F;
    }

    // The game shut and started again: everything gone but the saved prefs.
    static void Restart()
    {
        Host.Reset();
        Scenes.Register();
        // Set again after Host.Reset and before the scene loads, so the new scene runs with the
        // saved file in use.
        Host.PrefsFile = F;
        Application.LoadLevel("GameScene");
        Host.Frame(Game.FRAME);
    }

    [Fact]
    public void StartBakeFillsEverySlot()
    {
        Game.Start("GameScene");
        Material(0);
        Bake(1);
        Assert.True(Ov.OvenParticle.isPlaying && Ov.MaterialParticle.isPlaying);
        var old = O.BakingDesserts.Values.ToList();
        // A second bake while the first still runs.
        Bake(2);
        // Destroyed objects compare equal to null, so the new bake replaced every earlier dessert
        // rather than adding to them.
        Assert.All(old, d => Assert.True(d == null));
        Assert.Equal(Enumerable.Range(0, 20), O.BakingDesserts.Keys.OrderBy(k => k));
        Assert.All(O.BakingDesserts, p => Assert.Equal(XY(BakingDessert.GetPositionBySlot(p.Key)), XY(p.Value.transform.position)));
        var saved = OvenDataHelper.GetBakingDesserts();
        Assert.Equal(20, saved.Count);
        // Each saved entry has the dessert id of the live dessert in its slot.
        Assert.All(saved, b => Assert.Equal(D(b.Slot).Data.DessertId, b.DessertId));
        // A two-minute bake schedules its notification 120 s ahead.
        Assert.True(Logged("notification in 120 s") && Logged("Flurry event BakingLength = 2"));
        // The restart mid-bake used the material up.
        Assert.True(Ov.OvenParticle.isPlaying);
        Assert.False(Ov.MaterialParticle.isPlaying);
    }

    [Fact]
    public void DessertsGoRawHalfDoneDoneBurnt()
    {
        Game.Start("GameScene");
        Bake(1);
        var ds = ByTime;
        // The four slowest desserts get rarities 0 to 3 in order.
        for (int r = 0; r < 4; r++) ds[16 + r].Data.Rarity = r;
        Age(24);
        // After 24 s the slowest is still raw, so it shows a raw cake sprite and no dish.
        Assert.Matches("^cake00[ab]?$", ds[19].Sprite.spriteName);
        Assert.False(ds[19].Dish.renderer.enabled);
        Assert.Equal(Kind(ds[9]).HalfDoneSprite, ds[9].Sprite.spriteName);
        Assert.Equal(Kind(ds[0]).DoneSprite, ds[0].Sprite.spriteName);
        // 24 + 37 = 61 s, past every BakingTime, so all four rare desserts are done.
        Age(37);
        var rare = ds.Skip(16).ToArray();
        Assert.All(rare, d => Assert.Equal(Kind(d).DoneSprite, d.Sprite.spriteName));
        // Rarity 0 has no dish, rarity 1 gets dish01, rarities 2 and 3 get dish02, and only rarity
        // 3 sparkles.
        Assert.Equal(new[] { false, true, true, true }, rare.Select(d => d.Dish.renderer.enabled));
        Assert.Equal(new[] { "dish01", "dish02", "dish02" }, rare.Skip(1).Select(d => d.Dish.spriteName));
        Assert.Equal(new[] { false, false, false, true }, rare.Select(d => d.RareParticle.gameObject.activeSelf));
        // At 121 s in total every dessert has burnt.
        Age(60);
        Assert.All(ds, d => Assert.Equal(Kind(d).BurntSprite, d.Sprite.spriteName));
    }

    [Fact]
    public void TapSellsDoneAndBurntDesserts()
    {
        Game.Start("GameScene");
        Bake(1);
        // Slot 0 is id 0 at rarity 1, slot 1 is id 2 at rarity 2, and slot 2 is id 6 at rarity 0.
        Ready(0, 0, 1);
        Ready(1, 2, 2);
        Ready(2, 6, 0);
        Host.Run(0.1f);
        var d = D(0);
        float x = d.transform.position.x;
        Tap(0);
        Assert.Equal(10, P.Money);
        Assert.Equal(1, P.GetSoldDessertCount(0));
        Assert.Equal(1, P.GetBestRarity(0));
        Assert.True(Logged("Flurry event UnlockedDessert = 0"));
        Assert.False(O.BakingDesserts.ContainsKey(0) || PlayerPrefs.HasKey("DID0"));
        Assert.Contains("harvest", Sounds);
        // A sold dessert slides right, then is destroyed within a second.
        Assert.True(d.transform.position.x > x);
        Host.Run(1);
        Assert.True(d == null);
        Assert.Contains("harvest_done", Sounds);
        // A 3.8 s hold on the rarity 2 dessert sells nothing; the 4.1 s one earns 15.
        Tap(1, 3.8f);
        Assert.Equal(10, P.Money);
        Tap(1, 4.1f);
        Assert.Equal(25, P.Money);
        // Slot 2 burns, and selling it earns 5 but adds no sale for id 6.
        Age(60);
        Tap(2);
        Assert.Equal(30, P.Money);
        Assert.Equal(1, P.GetSoldDessertCount(1));
        Assert.Equal(0, P.GetSoldDessertCount(6));
    }

    [Fact]
    public void RefillFliesIntoTheLowestFreeSlot()
    {
        Game.Start("GameScene");
        Bake(1);
        Ready(3, 0, 0);
        Ready(7, 0, 0);
        Host.Run(0.1f);
        // Freeing slot 7 before slot 3 shows that the refill takes the lowest free slot, not the
        // last one freed.
        Tap(7);
        Tap(3);
        Send(GameEvent.OVEN_REFILL);
        var d = D(3);
        Assert.False(O.BakingDesserts.ContainsKey(7));
        Assert.True(PlayerPrefs.HasKey("DID3"));
        // The refilled dessert starts off screen to the left and reaches its slot position within
        // a second.
        Assert.True(d.transform.position.x < -10);
        Assert.True(Sounds.Contains("refill") || Sounds.Contains("refill_bonus"));
        Host.Run(1);
        Assert.Equal(XY(BakingDessert.GetPositionBySlot(3)), XY(d.transform.position));
    }

    [Fact]
    public void BakeEndTurnsTheOvenOffAndUsesMaterials()
    {
        Game.Start("GameScene");
        Material(0);
        Bake(1);
        // 61 s is past the end of a one-minute bake.
        Game.Age(61);
        Assert.False(Ov.OvenParticle.isPlaying || Ov.MaterialParticle.isPlaying);
        Assert.Empty(Selected);
        Assert.Empty(G.MaterialManager.BoughtMaterials);
        Assert.Equal(0, OvenDataHelper.GetBakingLength());
    }

    [Fact]
    public void RestartBringsTheDessertsBack()
    {
        Game.Start("GameScene");
        UsePrefsFile();
        Bake(1);
        // After 20 s the desserts are spread over three baking states, so the restart must restore
        // each one.
        Age(20);
        object Look() => O.BakingDesserts.OrderBy(p => p.Key).Select(p => (p.Key, p.Value.Data.DessertId, p.Value.Data.Rarity,
            p.Value.Data.StartTime, p.Value.Data.BakingTime, St(p.Value), XY(p.Value.transform.position))).ToList();
        var before = Look();
        Restart();
        Assert.Equal(before, Look());
        Assert.Equal(3, O.BakingDesserts.Values.Select(St).Distinct().Count());
        // A cleared oven stays idle after a restart.
        Send(GameEvent.OVEN_CLEAR);
        Restart();
        Assert.Empty(O.BakingDesserts);
        Assert.False(Ov.OvenParticle.isPlaying);
    }

    [Fact]
    public void DessertsComeFromSelectedMaterialsAndFinishInTurn()
    {
        Game.Start("GameScene");
        Material(2);
        Bake(1);
        // With material 2 selected, the twenty times are 3, 6, …, 60 s, while slot order differs
        // from time order.
        Assert.Equal(Enumerable.Range(1, 20).Select(i => 3 * i), ByTime.Select(d => d.Data.BakingTime));
        Assert.Contains(O.BakingDesserts, p => p.Value.Data.BakingTime != 3 * (p.Key + 1));
        // Over 200 new desserts, only kinds with material -1 or the selected 2 appear, and 2
        // appears at least once.
        var made = Enumerable.Range(0, 200).Select(i => Kind(DessertFactory.CreateDessert(0, 0, 60)).Material).ToList();
        Assert.All(made, m => Assert.Contains(m, new[] { -1, 2 }));
        Assert.Contains(2, made);
    }

    [Fact]
    public void RefillNeedsABakeAndAFreeSlot()
    {
        Game.Start("GameScene");
        Bake(1);
        // With all twenty slots full, a refill adds nothing.
        Send(GameEvent.OVEN_REFILL);
        Assert.Equal(20, O.BakingDesserts.Count);
        Ready(0, 0, 0);
        Host.Run(0.1f);
        Tap(0);
        Game.Age(61);
        // Once the bake has ended, the slot freed by the sale stays empty and no refill sound
        // plays.
        Send(GameEvent.OVEN_REFILL);
        Assert.False(O.BakingDesserts.ContainsKey(0));
        Assert.DoesNotContain("refill", Sounds);
    }

    [Fact]
    public void RawHalfDoneAndBrokenRareHoldsDoNotSell()
    {
        Game.Start("GameScene");
        Bake(1);
        var ds = ByTime;
        ds[0].Data.Rarity = 2;
        Age(20);
        Tap(ds[19].Data.Slot);
        Tap(ds[9].Data.Slot);
        // Two separate 3 s holds on the rarity 2 dessert do not add up to a sale.
        Tap(ds[0].Data.Slot, 3);
        Tap(ds[0].Data.Slot, 3);
        Assert.Equal(20, O.BakingDesserts.Count);
        Assert.Equal(0, P.Money);
    }

    [Fact]
    public void FirstSaleUnlocksAndBestRarityStays()
    {
        Game.Start("GameScene");
        // Sold out of order, the best rarity still ends at 2, and the first sale alone logs the
        // unlock.
        foreach (int r in new[] { 0, 2, 1 }) P.SellDessert(4, r);
        Assert.Equal(3, P.GetSoldDessertCount(4));
        Assert.Equal(2, P.GetBestRarity(4));
        Assert.Single(Debug.Logs, l => l.Contains("UnlockedDessert"));
    }

    [Fact]
    public void SelectedMaterialsLastUntilABakeEnds()
    {
        Game.Start("GameScene");
        UsePrefsFile();
        Material(0);
        Restart();
        Assert.Equal(new[] { 0 }, Selected);
        Bake(1);
        Restart();
        Assert.Equal(new[] { 0 }, Selected);
        Assert.True(Ov.MaterialParticle.isPlaying);
        // Moves only the bake start back, not the desserts, so the restart finds the bake over and
        // clears the materials.
        O.StartBakingTime -= 61;
        Restart();
        Assert.Empty(Selected);
        Assert.Empty(G.MaterialManager.BoughtMaterials);
        Assert.Equal(0, OvenDataHelper.GetBakingLength());
    }
}
