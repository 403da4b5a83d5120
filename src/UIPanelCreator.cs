/*
 * Loads the named prefab from Resources under "UIPrefabs/", instantiates it inactive, and returns
 * its UIBasePanel component.
 */
using UnityEngine;

public class UIPanelCreator
{
    public static UIBasePanel Create(string panelName)
    {
        string resFolder = "UIPrefabs/";
        string resPath = resFolder + panelName;
        GameObject panelObject = GameObject.Instantiate(Resources.Load(resPath)) as GameObject;
        panelObject.SetActive(false);
        return panelObject.GetComponent<UIBasePanel>();
    }
}
