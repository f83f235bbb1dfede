namespace SydaTia.Game
{
    /// <summary>
    /// Guide ids by the top-bar item they bring in; the same ids as Define.GUIDE_*.
    /// </summary>
    public enum GuideTaskId
    {
        Step_ADD_MONEY_UI_SHOW = Define.GUIDE_UPGRADE_BLOCK,
        Step_FIRST_SHOP = Define.GUIDE_CLICK_SHOP_BTN,
        Step_SHOW_BACKPACK = Define.GUIDE_CLICK_ITEM_BTN,
        Step_AD_BOOST_UI_SHOW = Define.GUIDE_CLICK_BOOST_BTN,
        Step_RECIPE_UI_SHOW = Define.GUIDE_CLICK_RECIPE_BTN,
        Step_MAP_UI_SHOW = Define.GUIDE_CLICK_MAP_BTN,
    }
}
