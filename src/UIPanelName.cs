/// <summary>
/// Holds panel names as string constants, one per panel, so callers refer to panels by a shared
/// constant instead of literal strings; only the tutorial entry carries a folder prefix before its
/// name.
/// </summary>
public class UIPanelName
{
    public const string BAKING_PAGE = "BakingPage";
    public const string BAKING_PAGE_BOTTOM = "BakingPageBottom";
    public const string BAKING_PAGE_TOP = "BakingPageTop";
    public const string BAKING_PAGE_TIMER = "BakingPageTimer";
    public const string KITCHEN_PAGE = "KitchenPage";
    public const string KITCHEN_PAGE_BOTTOM = "KitchenPageBottom";
    public const string SHOWCASE_PAGE = "ShowcasePage";
    public const string SHOWCASE_PAGE_TOP = "ShowcasePageTop";
    public const string SHOWCASE_INFO_PAGE = "ShowcaseInfoPage";
    public const string SETTING_PAGE = "SettingPage";
    public const string MATERIAL_PAGE = "MaterialPage";
    public const string TUTORIAL_PAGE = "Tutorial/TutorialPage";
}
