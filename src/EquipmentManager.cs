using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Loads the equipment table and buys and equips items, keeping ownership and the equipped item in
/// PlayerDataHelper.
/// </summary>
public class EquipmentManager : MonoBehaviour
{
    private Dictionary<EquipmentType, List<EquipmentData>> mEquipmentData;

    void Awake()
    {
        LoadTable();
    }

    private void LoadTable()
    {
        mEquipmentData = new Dictionary<EquipmentType, List<EquipmentData>>();
        foreach (EquipmentType type in System.Enum.GetValues(typeof(EquipmentType)))
        {
            mEquipmentData.Add(type, new List<EquipmentData>());
        }

        // Columns are id, type, sprite, price, theme; rows of a type are listed by id from 0, so a
        // list index is the id.
        foreach (List<string> stringData in FileReader.GetDataFromFile("Equipment"))
        {
            EquipmentData equipmentData = new EquipmentData();
            equipmentData.Id = int.Parse(stringData[0]);
            equipmentData.Type = (EquipmentType)System.Enum.Parse(typeof(EquipmentType), stringData[1]);
            equipmentData.Sprite = stringData[2];
            equipmentData.Price = int.Parse(stringData[3]);
            equipmentData.Theme = (Theme)System.Enum.Parse(typeof(Theme), stringData[4]);
            mEquipmentData[equipmentData.Type].Add(equipmentData);
        }
    }

    public List<EquipmentData> GetEquipmentList(EquipmentType type)
    {
        return mEquipmentData[type];
    }

    public EquipmentData GetCurrentEquipment(EquipmentType type)
    {
        // Id 0 until another item is equipped.
        return mEquipmentData[type][PlayerDataHelper.GetEquippedItem(type)];
    }

    public List<int> GetBoughtEquipments(EquipmentType type)
    {
        return PlayerDataHelper.GetPossessingEquipments(type);
    }

    public void BuyEquipment(EquipmentType type, int id)
    {
        int price = mEquipmentData[type][id].Price;

        if (GameManager.Instance.PlayerManager.Money >= price)
        {
            PlayerDataHelper.BuyEquipment(type, id);
            GameManager.Instance.PlayerManager.Money = GameManager.Instance.PlayerManager.Money - price;
        }
    }

    public void EquipItem(EquipmentType type, int id)
    {
        // Ownership is not checked here.
        PlayerDataHelper.EquipItem(type, id);
    }
}
