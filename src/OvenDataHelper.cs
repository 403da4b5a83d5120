/*
 * Persists oven state in PlayerPrefs: one global bake start time and bake length, plus a record
 * per dessert slot. Each slot field is stored under a three-letter prefix followed by the slot
 * number, so slot 7's dessert ID lives under "DID7". A slot counts as present only if its "DID"
 * key exists.
 */
using UnityEngine;
using System.Collections.Generic;


public class OvenDataHelper
{
	public static void SaveStartBakingTime(int time)
    {
        // The global keys have no slot suffix, so they never collide with per-slot keys such as
        // "SBT0".
        PlayerPrefs.SetInt("SBT", time);
    }

    public static int GetStartBakingTime()
    {
        // GetInt returns 0 for a missing key, so with nothing saved both start time and length
        // read as 0.
        return PlayerPrefs.GetInt("SBT");
    }

    public static void SaveBakingLength(int length)
    {
		PlayerPrefs.SetInt ("BLE", length);
    }

    public static int GetBakingLength()
    {
        return PlayerPrefs.GetInt("BLE");
    }
    
    public static void SaveBakingStatus(BakingData data)
    {
        // The slot number is stored as a value as well as in the key; loading takes Slot from this
        // value.
        PlayerPrefs.SetInt("DSL" + data.Slot, data.Slot);
        PlayerPrefs.SetInt("DID" + data.Slot, data.DessertId);
        PlayerPrefs.SetInt("SBT" + data.Slot, data.StartTime);
        PlayerPrefs.SetInt("BLE" + data.Slot, data.BakingTime);
        PlayerPrefs.SetInt("OBL" + data.Slot, data.OvenBakingLength);
        PlayerPrefs.SetInt("RAR" + data.Slot, data.Rarity);
        PlayerPrefs.SetInt("RBO" + data.Slot, data.RefillBonus ? 1 : 0);
    }

    public static void RemoveBakingData(int slot)
    {
        PlayerPrefs.DeleteKey("DSL" + slot);
        PlayerPrefs.DeleteKey("DID" + slot);
        PlayerPrefs.DeleteKey("SBT" + slot);
        PlayerPrefs.DeleteKey("BLE" + slot);
        PlayerPrefs.DeleteKey("OBL" + slot);
        PlayerPrefs.DeleteKey("RAR" + slot);
        PlayerPrefs.DeleteKey("RBO" + slot);
    }

    public static void RemoveAllBakingData()
    {
        // Slots from OvenManager.MAX_SLOT up are neither removed nor loaded.
        for (int i = 0; i < OvenManager.MAX_SLOT; i++)
        {
            RemoveBakingData(i);
        }
    }

    /// <summary>
    /// Scans slots in order from 0, so the result is sorted by slot. Any field missing beside an
    /// existing "DID" key reads as 0, and a missing refill bonus reads as false.
    /// </summary>
    public static List<BakingData> GetBakingDesserts()
    {
        List<BakingData> desserts = new List<BakingData>();

        for (int i = 0; i < OvenManager.MAX_SLOT; i++)
        {
            if (PlayerPrefs.HasKey("DID" + i))
            {
                BakingData data = new BakingData();
                data.Slot = PlayerPrefs.GetInt("DSL" + i);
                data.DessertId = PlayerPrefs.GetInt("DID" + i);
                data.StartTime = PlayerPrefs.GetInt("SBT" + i);
                data.BakingTime = PlayerPrefs.GetInt("BLE" + i);
                data.OvenBakingLength = PlayerPrefs.GetInt("OBL" + i);
                data.Rarity = PlayerPrefs.GetInt("RAR" + i);
                data.RefillBonus = PlayerPrefs.GetInt("RBO" + i) == 1;
                desserts.Add(data);
            }
        }

        return desserts;
    }
}
