/*
 * Draws a debug panel through Unity's immediate-mode GUI on every OnGUI call. It shows level,
 * experience and money, and offers buttons that wipe all saved data, buy equipment, equip a baking
 * tray, add experience, set money and send an OnBack message to the most recent focus object. The
 * text field feeds the equip and money buttons.
 */
using UnityEngine;

public class TestButton : MonoBehaviour
{
    private System.Collections.Generic.List<EquipmentData> mEquipment;
    private string mInputText = string.Empty;

    void OnGUI()
    {
        // The typed text is parsed with int.Parse by the equip and money buttons, so text that is
        // not a whole number makes them throw FormatException.
        mInputText = GUILayout.TextField(mInputText);
        GUILayout.Label("level: " + GameManager.Instance.PlayerManager.Level);
        GUILayout.Label("exp: " + GameManager.Instance.PlayerManager.Exp);
        GUILayout.Label("money: " + GameManager.Instance.PlayerManager.Money);

        if (GUILayout.Button("delete data"))
        {
            // Deletes every PlayerPrefs key, baking slots included; data already held in memory by
            // the managers stays until it is reloaded.
            PlayerPrefs.DeleteAll();
        }

        if (GUILayout.Button("buy"))
        {
            // Tries IDs 0 to 5 for each type; IDs past the end of a type's saved string are
            // ignored by BuyEquipment.
            for (int i = 0; i < 6; i++)
            {
                PlayerDataHelper.BuyEquipment(EquipmentType.BAKING_TRAY, i);
                PlayerDataHelper.BuyEquipment(EquipmentType.CABINET, i);
                PlayerDataHelper.BuyEquipment(EquipmentType.FAN, i);
                PlayerDataHelper.BuyEquipment(EquipmentType.STOVE, i);
            }
        }

        if (GUILayout.Button("equip"))
        {
            GameManager.Instance.EquipmentManager.EquipItem(EquipmentType.BAKING_TRAY, int.Parse(mInputText));
        }

        if (GUILayout.Button("add exp"))
        {
            GameManager.Instance.PlayerManager.Exp += 100;
        }

        if (GUILayout.Button("money"))
        {
            GameManager.Instance.PlayerManager.Money = int.Parse(mInputText);
        }

        if (GUILayout.Button("android back"))
        {
            // Targets the last entry of FocusObject; with an empty list the index is -1 and the
            // call throws.
            GameManager.Instance.FocusObject[GameManager.Instance.FocusObject.Count - 1].SendMessage("OnBack");
        }

        ShowEquipInfo();
    }

    private void ShowEquipInfo()
    {
        // Nothing is drawn while mEquipment is null.
        if (mEquipment == null)
        {
            return;
        }

        System.Collections.Generic.List<int> boughtItem = GameManager.Instance.EquipmentManager.GetBoughtEquipments(EquipmentType.STOVE);
        for (int i = 0; i < mEquipment.Count; i++)
        {
            EquipmentData data = mEquipment[i];
            // One button per item, 20 pixels apart, shows its ID and whether it is owned as a
            // stove; a click buys it as a stove.
            if (GUI.Button(new Rect(100, 20 * i, 200, 20), "id:" + data.Id + ", own: " + boughtItem.Contains(data.Id)))
            {
                GameManager.Instance.EquipmentManager.BuyEquipment(EquipmentType.STOVE, data.Id);
            }
        }
    }
}
