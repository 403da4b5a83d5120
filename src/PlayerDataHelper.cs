/*
 * BakingData is the per-slot dessert record that OvenDataHelper saves and loads. PlayerDataHelper
 * keeps player progress in PlayerPrefs: level, experience, score and money, the equipped item for
 * each equipment type, and sale counts and best rarity for each dessert. Owned equipment, owned
 * materials and selected materials are kept as strings with one character per table item, '1' at
 * position i meaning item i is set. Each string is created full of '0' on first use, sized to the
 * table at that moment, and writes to positions past its end are ignored.
 */
using UnityEngine;
using System.Collections.Generic;

public class BakingData
{
    public const int MAX_RARITY = 3;

    public int Slot;
    public int DessertId;
    public int StartTime;
    public int BakingTime;
    public int OvenBakingLength;
    public bool RefillBonus;

    private int mRarity;

    public int Rarity
    {
        get
        {
            return mRarity;
        }

        set
        {
            // Clamps from above only: 5 is stored as 3, while negative values are kept.
            mRarity = Mathf.Min(MAX_RARITY, value);
        }
    }
}

public class PlayerDataHelper
{
    /// <summary>
    /// Each of the four equipment types has its own owned-items key and equipped-item key; any type
    /// not in these maps makes the equipment methods throw KeyNotFoundException.
    /// </summary>
    private static Dictionary<EquipmentType, string> sPossessingEquipmentKeys;
    private static Dictionary<EquipmentType, string> sEquippedItemKeys;

    static PlayerDataHelper()
    {
        sPossessingEquipmentKeys = new Dictionary<EquipmentType, string>();
        sPossessingEquipmentKeys.Add(EquipmentType.STOVE, "PST");
        sPossessingEquipmentKeys.Add(EquipmentType.BAKING_TRAY, "PBT");
        sPossessingEquipmentKeys.Add(EquipmentType.FAN, "PFA");
        sPossessingEquipmentKeys.Add(EquipmentType.CABINET, "PCA");

        sEquippedItemKeys = new Dictionary<EquipmentType, string>();
        sEquippedItemKeys.Add(EquipmentType.STOVE, "STO");
        sEquippedItemKeys.Add(EquipmentType.BAKING_TRAY, "BTR");
        sEquippedItemKeys.Add(EquipmentType.FAN, "FAN");
        sEquippedItemKeys.Add(EquipmentType.CABINET, "CAB");
    }

    public static int Level
    {
        get
        {
            // Level defaults to 1 when nothing is saved; experience, score and money default to 0.
            return PlayerPrefs.GetInt("LVL", 1);
        }

        set
        {
            PlayerPrefs.SetInt("LVL", value);
        }
    }

    public static int Exp
    {
        get
        {
            return PlayerPrefs.GetInt("EXP", 0);
        }

        set
        {
            PlayerPrefs.SetInt("EXP", value);
        }
    }

    public static int Score
    {
        get
        {
            return PlayerPrefs.GetInt("SCO", 0);
        }
        
        set
        {
            PlayerPrefs.SetInt("SCO", value);
        }
    }

    public static int Money
    {
        get
        {
            return PlayerPrefs.GetInt("MON", 0);
        }
        
        set
        {
            PlayerPrefs.SetInt("MON", value);
        }
    }

    public static int GetEquippedItem(EquipmentType type)
    {
        string key = sEquippedItemKeys[type];
        // Returns 0 when no item of this type has been equipped, so item 0 is what counts as
        // equipped at first.
        return PlayerPrefs.GetInt(key, 0);
    }

    public static void EquipItem(EquipmentType type, int equipmentId)
    {
        string key = sEquippedItemKeys[type];
        PlayerPrefs.SetInt(key, equipmentId);
    }

    public static List<int> GetPossessingEquipments(EquipmentType type)
    {
        InitPossessingItemValue(type);

        string possessingEquipments = sPossessingEquipmentKeys[type];
        List<int> result = new List<int>();

        // Each '1' adds its position, so a saved "0101" returns [1, 3].
        char[] ownedEquip = PlayerPrefs.GetString(possessingEquipments).ToCharArray();
        for (int i = 0; i < ownedEquip.Length; i++)
        {
            if (ownedEquip[i].Equals('1'))
            {
                result.Add(i);
            }
        }

        return result;
    }

    public static void BuyEquipment(EquipmentType type, int equipmentId)
    {
        InitPossessingItemValue(type);

        string possessingEquipments = sPossessingEquipmentKeys[type];
        string itemsPossessingState = PlayerPrefs.GetString(possessingEquipments);

        // An ID at or past the string's end is ignored: on "0000", ID 2 gives "0010" and ID 4
        // changes nothing. Buying an owned item again leaves its '1' as it is.
        if (itemsPossessingState.Length <= equipmentId)
        {
            return;
        }

        char[] array = itemsPossessingState.ToCharArray();
        array[equipmentId] = '1';

        PlayerPrefs.SetString(possessingEquipments, new string(array));
    }

    public static int GetSoldDessertCount(int dessertId)
    {
        return PlayerPrefs.GetInt("SOD" + dessertId, 0);
    }

    public static int GetUnlockedDessertCount()
    {
        int result = 0;

        foreach (DessertData data in GameManager.Instance.DessertManager.Desserts.Values)
        {
            // A dessert counts as unlocked once it has been sold at least once.
            if (GetSoldDessertCount(data.Id) > 0)
            {
                result++;
            }
        }

        return result;
    }

    public static int GetBestRarity(int dessertId)
    {
        return PlayerPrefs.GetInt("DRR_" + dessertId, 0);
    }

    public static void SellDessert(int dessertId, int rarity)
    {
        int count = GetSoldDessertCount(dessertId);

        // The unlock event fires only on the first sale, before the count goes from 0 to 1.
        if (count == 0)
        {
            PlatformPlugins.SendFlurryEvent(FlurryEventKey.UNLOCKED_DESSERT, dessertId.ToString());
        }

        count++;
        PlayerPrefs.SetInt("SOD" + dessertId, count);

        int dessertRarity = PlayerPrefs.GetInt("DRR_" + dessertId, 0);
        // Keeps the highest rarity seen: with 2 saved, a sale at rarity 1 leaves 2.
        if (rarity > dessertRarity)
        {
            PlayerPrefs.SetInt("DRR_" + dessertId, rarity);
        }
    }

    private static void InitPossessingItemValue(EquipmentType type)
    {
        string possessingEquipments = sPossessingEquipmentKeys[type];
        if (!PlayerPrefs.HasKey(possessingEquipments))
        {
            // The length is fixed when the key is first created; items added to the table
            // afterwards lie past the end and cannot be set.
            string defaultValue = new string('0', GameManager.Instance.EquipmentManager.GetEquipmentList(type).Count);
            PlayerPrefs.SetString(possessingEquipments, defaultValue);
        }
    }

    /// <summary>
    /// "PMA" holds owned materials and "SMA" selected ones; both are sized to the material table,
    /// which MaterialManager loads in its Awake.
    /// </summary>
    private static void InitPossessingMaterialValue()
    {
        if (!PlayerPrefs.HasKey("PMA"))
        {
            string defaultValue = new string('0', GameManager.Instance.MaterialManager.Materials.Count);
            PlayerPrefs.SetString("PMA", defaultValue);
        }
        if (!PlayerPrefs.HasKey("SMA"))
        {
            string defaultValue = new string('0', GameManager.Instance.MaterialManager.Materials.Count);
            PlayerPrefs.SetString("SMA", defaultValue);
        }
    }

    public static List<int> GetPossessingMaterials()
    {
        InitPossessingMaterialValue();

        string possessingMaterials = "PMA";
        List<int> result = new List<int>();

        char[] ownedMaterialFlags = PlayerPrefs.GetString(possessingMaterials).ToCharArray();
        for (int i = 0; i < ownedMaterialFlags.Length; i++)
        {
            if (ownedMaterialFlags[i].Equals('1'))
            {
                result.Add(i);
            }
        }

        return result;
    }

    public static List<int> GetSelectedMaterials()
    {
        InitPossessingMaterialValue();

        string selectedMaterials = "SMA";
        List<int> result = new List<int>();

        char[] selectedMaterialFlags = PlayerPrefs.GetString(selectedMaterials).ToCharArray();
        for (int i = 0; i < selectedMaterialFlags.Length; i++)
        {
            if (selectedMaterialFlags[i].Equals('1'))
            {
                result.Add(i);
            }
        }

        return result;
    }

    public static void BuyMaterial(int materialId)
    {
        InitPossessingMaterialValue();

        string possessingMaterials = "PMA";
        string itemsPossessingState = PlayerPrefs.GetString(possessingMaterials);

        if (itemsPossessingState.Length <= materialId)
        {
            return;
        }

        char[] array = itemsPossessingState.ToCharArray();
        array[materialId] = '1';

        PlayerPrefs.SetString(possessingMaterials, new string(array));
    }

    /// <summary>
    /// Clears only the ownership flag; the selection flag is handled by CancelMaterial.
    /// </summary>
    public static void UseMaterial(int materialId)
    {
        InitPossessingMaterialValue();

        string possessingMaterials = "PMA";
        string itemsPossessingState = PlayerPrefs.GetString(possessingMaterials);

        if (itemsPossessingState.Length <= materialId)
        {
            return;
        }

        char[] array = itemsPossessingState.ToCharArray();
        array[materialId] = '0';

        PlayerPrefs.SetString(possessingMaterials, new string(array));
    }

    public static void SelectMaterial(int materialId)
    {
        InitPossessingMaterialValue();

        string selectedMaterials = "SMA";
        string itemsSelectedState = PlayerPrefs.GetString(selectedMaterials);

        if (itemsSelectedState.Length <= materialId)
        {
            return;
        }

        char[] array = itemsSelectedState.ToCharArray();
        array[materialId] = '1';

        PlayerPrefs.SetString(selectedMaterials, new string(array));
    }

    public static void CancelMaterial(int materialId)
    {
        InitPossessingMaterialValue();

        string selectedMaterials = "SMA";
        string itemsSelectedState = PlayerPrefs.GetString(selectedMaterials);

        if (itemsSelectedState.Length <= materialId)
        {
            return;
        }

        char[] array = itemsSelectedState.ToCharArray();
        array[materialId] = '0';

        PlayerPrefs.SetString(selectedMaterials, new string(array));
    }

    /// <summary>
    /// Every selected material is both given up and deselected: with "PMA" at "1101" and "SMA" at
    /// "0100", the result is "1001" and "0000". The list is read once up front, and each step then
    /// reads and rewrites the saved strings.
    /// </summary>
    public static void ClearMaterials()
    {
        List<int> selectedMaterials = GetSelectedMaterials();
        foreach (int materialId in selectedMaterials)
        {
            UseMaterial(materialId);
            CancelMaterial(materialId);
        }
    }

}
