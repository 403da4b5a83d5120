/*
 * Passes money, experience, level and sales through to PlayerDataHelper, which stores them.
 */
using UnityEngine;

/// <summary>
/// The player's money, experience, level and sales, all kept by PlayerDataHelper.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public int Money
    {
        get { return PlayerDataHelper.Money; }
        set { PlayerDataHelper.Money = value; }
    }

    public int Exp
    {
        get { return PlayerDataHelper.Exp; }
        set { PlayerDataHelper.Exp = value; }
    }

    public int Level { get { return PlayerDataHelper.Level; } }

    public void SellDessert(int dessertId, int rarity)
    {
        PlayerDataHelper.SellDessert(dessertId, rarity);
        // The sale is recorded first, then the table price is added. Rarity goes only to the
        // record and does not change the money: a price of 30 on 100 gives 130.
        Money += GameManager.Instance.DessertManager.GetDessertData(dessertId).Price;
    }

    public int GetSoldDessertCount(int dessertId)
    {
        return PlayerDataHelper.GetSoldDessertCount(dessertId);
    }

    public int GetBestRarity(int dessertId)
    {
        return PlayerDataHelper.GetBestRarity(dessertId);
    }
}
