/*
 * Keeps the dessert table as a dictionary keyed by id. Awake fills it once from the "Dessert" data
 * file that FileReader reads. Other code reads rows through Desserts or GetDessertData.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the dessert table once, in Awake.
/// </summary>
public class DessertManager : MonoBehaviour
{
    private Dictionary<int, DessertData> mDessertData;

    public Dictionary<int, DessertData> Desserts { get { return mDessertData; } }

    void Awake()
    {
        LoadTable();
    }

    private void LoadTable()
    {
        // Once the table is loaded, a second call does nothing.
        if (mDessertData == null)
        {
            mDessertData = new Dictionary<int, DessertData>();

            // Columns are id, name, price, material, half-done, done, burnt and locked sprites.
            foreach (List<string> stringData in FileReader.GetDataFromFile("Dessert"))
            {
                DessertData dessertData = new DessertData();
                // int.Parse throws on a non-numeric cell, and a row with fewer than eight cells
                // throws ArgumentOutOfRangeException.
                dessertData.Id = int.Parse(stringData[0]);
                dessertData.Name = stringData[1];
                dessertData.Price = int.Parse(stringData[2]);
                dessertData.Material = int.Parse(stringData[3]);
                dessertData.HalfDoneSprite = stringData[4];
                dessertData.DoneSprite = stringData[5];
                dessertData.BurntSprite = stringData[6];
                dessertData.LockedSprite = stringData[7];
                // A duplicate id throws ArgumentException here.
                mDessertData.Add(dessertData.Id, dessertData);
            }
        }
    }

    public DessertData GetDessertData(int id)
    {
        // An unknown id throws KeyNotFoundException.
        return mDessertData[id];
    }
}
