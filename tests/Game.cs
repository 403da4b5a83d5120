using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example host does, on a fresh install; the engine is static, so tests run one at a time.
static class Game
{
    public const float FRAME = 1f / 30;

    public static void Start(string scene, bool tutorialSeen = true)
    {
        Host.Reset();
        if (tutorialSeen)
        {
            PlayerPrefs.SetInt("TSH", 1);
        }
        Scenes.Register();
        Application.LoadLevel(scene);
        Host.Frame(FRAME);
    }

    // Moves the bake and its saved desserts back in time, as if the seconds had passed.
    public static void Age(int seconds)
    {
        OvenManager oven = GameManager.Instance.OvenManager;
        oven.StartBakingTime -= seconds;
        foreach (BakingDessert dessert in oven.BakingDesserts.Values)
        {
            dessert.Data.StartTime -= seconds;
            OvenDataHelper.SaveBakingStatus(dessert.Data);
        }
        Host.Frame(FRAME);
    }
}
