using UnityEngine;

/// <summary>
/// The kitchen theme follows the equipped cabinet; its lower-case name is also the theme's music name.
/// </summary>
public class BakingTheme
{
    public static string GetCurrentThemeName()
    {
        return GameManager.Instance.EquipmentManager.GetCurrentEquipment(EquipmentType.CABINET).Theme.ToString().ToLower();
    }
}
