using UnityEngine;

/// <summary>
/// One row of the dessert table; Material is -1 when no material is needed.
/// </summary>
public class DessertData
{
    public int Id;
    public string Name;
    public int Price;
    public int Material;
    public string HalfDoneSprite;
    public string DoneSprite;
    public string BurntSprite;
    public string LockedSprite;
}
