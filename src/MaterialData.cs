/*
 * Plain container for one material record's fields, with no validation or behaviour.
 */
using UnityEngine;

public class MaterialData
{
    public int ID;
    public string Name;
    public string ImageName;
    public int Price;
    public int LevelRequirement;
}
