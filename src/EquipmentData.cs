using UnityEngine;

/// <summary>
/// One row of the equipment table; Id counts from 0 within its Type.
/// </summary>
public class EquipmentData
{
    public int Id;
    public EquipmentType Type;
    public string Sprite;
    public int Price;
    public Theme Theme;
}
