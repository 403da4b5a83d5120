using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Makes baking desserts: new ones for a bake or a refill, and saved ones brought back.
/// </summary>
public class DessertFactory
{
    /// <summary>
    /// The order spreads the bake: the first dessert is done after 1/20 of the length, the last
    /// after all of it.
    /// </summary>
    public static BakingDessert CreateDessert(int order, int slot, int bakingLength)
    {
        return CreateDessert(CreateData(order, slot, bakingLength, false));
    }

    /// <summary>
    /// A refill takes its slot as order and is a bonus one time in ten.
    /// </summary>
    public static BakingDessert RefillDessert(int slot, int bakingLength)
    {
        return CreateDessert(CreateData(slot, slot, bakingLength, Random.Range(0, 10) == 0));
    }

    public static BakingDessert CreateDessert(BakingData data)
    {
        GameObject dessertObj = Object.Instantiate(Resources.Load("Prefabs/Desserts/BakingDessert")) as GameObject;
        BakingDessert dessert = dessertObj.GetComponent<BakingDessert>();
        dessert.Data = data;
        return dessert;
    }

    private static BakingData CreateData(int order, int slot, int bakingLength, bool refillBonus)
    {
        // Desserts needing no material, or one of the selected ones, can come out of the oven.
        List<int> selected = GameManager.Instance.MaterialManager.SelectedMaterials;
        List<int> dessertIds = new List<int>();
        foreach (DessertData dessertData in GameManager.Instance.DessertManager.Desserts.Values)
        {
            if (dessertData.Material == -1 || selected.Contains(dessertData.Material))
            {
                dessertIds.Add(dessertData.Id);
            }
        }

        // Rarity 0 to 3 at 60, 25, 10 and 5 percent.
        int roll = Random.Range(0, 100);

        BakingData data = new BakingData();
        data.Slot = slot;
        data.DessertId = dessertIds[Random.Range(0, dessertIds.Count)];
        data.StartTime = GameManager.Instance.SystemTimeInSeconds;
        data.BakingTime = bakingLength * (order + 1) / OvenManager.MAX_SLOT;
        data.OvenBakingLength = bakingLength;
        data.Rarity = roll < 60 ? 0 : roll < 85 ? 1 : roll < 95 ? 2 : 3;
        data.RefillBonus = refillBonus;
        return data;
    }
}
