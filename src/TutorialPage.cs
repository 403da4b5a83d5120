/*
 * Shows a tutorial panel of four pages that the player can cycle through. Each page pairs a
 * texture loaded from Resources under Textures with a localized text. Left and right clicks change
 * the current page, wrap around at either end, and then call ShowContent to redraw. OnShow sets
 * the page scale and redraws the current page, which is not reset between shows.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialPage : UIBasePanel
{
    public enum Page
    {
        BAKING = 0,
        OVEN = 1,
        HARVEST = 2,
        KITCHEN = 3,
        /// <summary>
        /// COUNT is a sentinel used only for wrapping; neither table has an entry for it, so
        /// ShowContent would throw a KeyNotFoundException if COUNT were the current page.
        /// </summary>
        COUNT = 4,
    }

    private static Dictionary<Page, string> sTutorialSprites = new Dictionary<Page, string>()
    {
        {Page.OVEN, "teach01"},
        {Page.BAKING, "teach02"},
        {Page.HARVEST, "teach03"},
        {Page.KITCHEN, "teach04"},
    };

    private static Dictionary<Page, string> sTutorialTextKey = new Dictionary<Page, string>()
    {
        {Page.OVEN, "TUTORIAL_OVEN"},
        {Page.BAKING, "TUTORIAL_BAKING"},
        {Page.HARVEST, "TUTORIAL_HARVEST"},
        {Page.KITCHEN, "TUTORIAL_KITCHEN"},
    };

    public tk2dSpriteFromTexture Sprite;
    public tk2dTextMesh Text;
    public GameObject PageObj;

    private Page mCurrentPage;

    private void OnLeftClicked()
    {
        --mCurrentPage;
        // Stepping left from BAKING (0) gives -1, which wraps to KITCHEN.
        if (mCurrentPage < 0)
        {
            mCurrentPage = Page.KITCHEN;
        }
        ShowContent();
    }

    private void OnRightClicked()
    {
        ++mCurrentPage;
        // Stepping right from KITCHEN (3) reaches COUNT (4), which wraps to BAKING.
        if (mCurrentPage == Page.COUNT)
        {
            mCurrentPage = Page.BAKING;
        }
        ShowContent();            
    }

    private void OnCloseClicked()
    {
        Hide();
    }

    protected override void OnShow(object data)
    {
        if (PageObj != null)
        {
            if (Common.IsiPhone4())
            {
                Vector3 scale = Vector3.one;
                scale.x = 0.8f;
                scale.y = 0.8f;
                PageObj.transform.localScale = scale;
            }
            else
            {
                PageObj.transform.localScale = Vector3.one;
            }
        }
             
        ShowContent();
    }

    void ShowContent()
    {
        Sprite.texture = Resources.Load("Textures/" + sTutorialSprites[mCurrentPage]) as Texture2D;
        Sprite.ForceBuild();
        Text.text = WelviraLocalization.instance.Get(sTutorialTextKey[mCurrentPage]);        
    }
}
