/*
 * Numbers the game's panels from 1000 upward, each member one more than the one before it, so
 * LogoPanel is 1000 and UIClipPanel is 1005.
 */
namespace SydaTia.Game
{
    /// <summary>
    /// Ids of the game's panels (range 1000.., see Ixberex.EngineUI).
    /// </summary>
    public enum UIID
    {
        LogoPanel = 1000,
        MainGamePanel,
        TopPanel,
        PropertyShowPanel,
        GuideWordsPanel,
        UIClipPanel,
        SkipGuidePanel,
        UIParticalPanel,
        OfflinePanel,
        ShopPanel,
        ShopPackagePanel,
        TipPanel,
        PopBlockUpgradePanel,
        PopElevatorUpgradePanel,
        PopGroundUpgradePanel,
        MapPanel,
        ConfirmOneBtnPanel,
        /// <summary>
        /// ConfirmPanel takes ConfirmOneBtnPanel's value, 1016, so the two compare equal, and
        /// ADIncreaseIncomePanel goes on at 1017.
        /// </summary>
        ConfirmPanel = ConfirmOneBtnPanel,
        ADIncreaseIncomePanel,
        InventoryPanel,
        EffectActivePanel,
        ToastPanel,
        RecipePanel,
        SettingPanel,
    }
}
