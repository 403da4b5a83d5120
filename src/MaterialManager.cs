/*
 * Loads the material table from the "Material" data file into a dictionary keyed by ID, then
 * answers four game events that buy, select, deselect and consume materials. Which materials are
 * owned or selected is not kept here but read from and written to PlayerDataHelper's saved flag
 * strings, so the two list properties always reflect saved state. Each successful change
 * broadcasts MATERIAL_CHANGE so listeners can redraw. Handlers registered in Awake are removed in
 * OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;

public class MaterialManager : MonoBehaviour
{
    /// <summary>
    /// Most materials that can be selected at once; SelectMaterial ignores requests once three are
    /// selected.
    /// </summary>
    private const int MATERIAL_SLOT = 3;

    private Dictionary<int, MaterialData> mMaterialData;

    public Dictionary<int, MaterialData> Materials { get { return mMaterialData; } }

    /// <summary>
    /// Each read rebuilds the list from the saved flag string, so a caller that reads it repeatedly
    /// gets a fresh copy every time.
    /// </summary>
    public List<int> SelectedMaterials { get { return PlayerDataHelper.GetSelectedMaterials(); } }
    public List<int> BoughtMaterials { get { return PlayerDataHelper.GetPossessingMaterials(); } }

    // Use this for initialization
    void Awake()
    {
        // The table must exist before any handler runs, because BuyMaterial looks up prices in
        // mMaterialData.
        LoadTable();

        GameManager.Instance.RegisterEvent(GameEvent.MATERIAL_BUY, this, BuyMaterial);
        GameManager.Instance.RegisterEvent(GameEvent.MATERIAL_SELECT, this, SelectMaterial);
        GameManager.Instance.RegisterEvent(GameEvent.MATERIAL_CANCEL, this, CancelMaterial);
        GameManager.Instance.RegisterEvent(GameEvent.MATERIAL_CLEAR, this, ClearMaterials);
    }

    void OnDestroy()
    {
        GameManager.Instance.UnRegisterEvent(GameEvent.MATERIAL_BUY, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MATERIAL_SELECT, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MATERIAL_CANCEL, this);
        GameManager.Instance.UnRegisterEvent(GameEvent.MATERIAL_CLEAR, this);
    }

    public void LoadTable()
    {
        // Only the first call parses the file; later calls keep the loaded table. Each row is read
        // as ID, name, image name, price, level requirement; a non-numeric field makes int.Parse
        // throw, and a repeated ID makes Add throw.
        if (mMaterialData == null)
        {
            mMaterialData = new Dictionary<int, MaterialData>();

            List<List<string>> data = FileReader.GetDataFromFile("Material");

            foreach (List<string> stringData in data)
            {
                MaterialData materialData = new MaterialData();
                materialData.ID = int.Parse(stringData[0]);
                materialData.Name = stringData[1];
                materialData.ImageName = stringData[2];
                materialData.Price = int.Parse(stringData[3]);
                materialData.LevelRequirement = int.Parse(stringData[4]);
                mMaterialData.Add(materialData.ID, materialData);
            }
        }
    }

    void BuyMaterial(object data)
    {
        // The event payload is the material ID; an ID missing from the table throws
        // KeyNotFoundException here, before any money changes.
        int price = mMaterialData[(int)data].Price;

        // The check is inclusive: with 100 money and a price of 100 the purchase goes through and
        // leaves 0.
        if (GameManager.Instance.PlayerManager.Money >= price)
        {
            PlayerDataHelper.BuyMaterial((int)data);
            GameManager.Instance.PlayerManager.Money = GameManager.Instance.PlayerManager.Money - price;
            GameManager.Instance.SendMessage(GameEvent.MATERIAL_CHANGE);
        }
    }

    void SelectMaterial(object data)
    {
        // Rejects when full; with two selected, a third is accepted and then further requests are
        // ignored. Reselecting an already selected material just writes the same flag again.
        if (SelectedMaterials.Count == MATERIAL_SLOT)
        {
            return;
        }
        
        if (!BoughtMaterials.Contains((int)data))
        {
            return;
        }

        PlayerDataHelper.SelectMaterial((int)data);
        GameManager.Instance.SendMessage(GameEvent.MATERIAL_CHANGE);        
    }

    void CancelMaterial(object data)
    {
        // No ownership or bounds check is needed here; PlayerDataHelper ignores IDs past the end
        // of its flag string.
        PlayerDataHelper.CancelMaterial((int)data);
        GameManager.Instance.SendMessage(GameEvent.MATERIAL_CHANGE);
    }

    void ClearMaterials(object data)
    {
        // This does more than deselect: PlayerDataHelper.ClearMaterials also removes ownership of
        // each selected material, so they are used up.
        PlayerDataHelper.ClearMaterials();
        GameManager.Instance.SendMessage(GameEvent.MATERIAL_CHANGE);
    }
}
