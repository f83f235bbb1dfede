/*
 * Registers where each UI panel's prefab lives and how it loads. RegisterStaticPanel is a static
 * entry that runs without the module: it sets the path prefix, turns AB mode off and adds only the
 * logo panel. When the module awakes, it sets the same prefix, turns AB mode on and adds the
 * shared framework panels, the ad panels and the game's own panels.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class UIDataModule : AbstractModule
	{

		#region static

		/// <summary>
		/// 注册静态UI数据
		/// </summary>
		public static void RegisterStaticPanel()
		{
			// Both entry points set the prefix, so the path is in place whichever one runs first;
			// a second call writes the same values again.
			InitUIPath();
			// AB mode is turned off before the logo panel is added, the opposite of what
			// RegisterAllPanel does.
			UIDataTable.SetABMode(false);
			UIDataTable.AddPanelData(UIID.LogoPanel, null, "LogoPanel/LogoPanel", true, (int)PanelColliderLevel.NotResponse);

			
		}
		#endregion

		protected override void OnComAwake()
		{
			InitUIPath();
			RegisterAllPanel();
		}

		private static void InitUIPath()
		{
			// Panels and pages share one format string. {0} takes the relative path, so
			// "Common/MsgBoxPanel" gives "Resources/UI/Panels/Common/MsgBoxPanel".
			PanelData.PREFIX_PATH = "Resources/UI/Panels/{0}";
			PageData.PREFIX_PATH = "Resources/UI/Panels/{0}";
		}

		private void RegisterAllPanel()
		{
			// The mode is set before any AddPanelData call, so every entry below is added with AB
			// mode on.
			UIDataTable.SetABMode(true);
			//共通框架类，选填，可自行修改
			UIDataTable.AddPanelData(EngineUI.FloatMessagePanel, null, "Common/FloatMessagePanel", true);//此处通用设为同步，避免找不到
			UIDataTable.AddPanelData(EngineUI.MsgBoxPanel, null, "Common/MsgBoxPanel", true);//此处通用设为同步，避免找不到
			UIDataTable.AddPanelData(EngineUI.HighlightMaskPanel, null, "Guide/HighlightMaskPanel", true, (int)PanelColliderLevel.NotResponse);//此处通用设为同步，避免找不到
			UIDataTable.AddPanelData(EngineUI.GuideHandPanel, null, "Guide/GuideHandPanel", true, (int)PanelColliderLevel.NotResponse);//此处通用设为同步，避免找不到
			UIDataTable.AddPanelData(EngineUI.MaskPanel, null, "Common/MaskPanel", true);//此处通用设为同步，避免找不到
            UIDataTable.AddPanelData(EngineUI.ColorFadeTransition, null, "Common/ColorFadeTransition", true);//此处通用设为同步，避免找不到

            // This ad displayer is the only entry in this method added with false for the boolean
            // argument.
            UIDataTable.AddPanelData(SDKUI.AdDisplayer, null, "Common/AdDisplayer", false);//此处通用设为异步，保证音画同步
            UIDataTable.AddPanelData(SDKUI.OfficialVersionAdPanel, null, "OfficialVersionAdPanel", true, (int)PanelColliderLevel.NotResponse);//此处通用设为同步，避免找不到
            UIDataTable.AddPanelData(EngineUI.RatePanel, null, "Common/RatePanel", true, (int)PanelColliderLevel.NotResponse);//此处通用设为同步，避免找不到

            // Game panels start here. Each UIID id is paired with a path under the panel prefix,
            // and most of them use the NotResponse collider level.
            UIDataTable.AddPanelData(UIID.GuideWordsPanel, null, "GuidePanels/GuideWordsPanel", true, (int)PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.UIClipPanel, null, "GuidePanels/UIClipPanel", true, (int)PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.SkipGuidePanel, null, "GuidePanels/SkipGuidePanel", true, (int)PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.UIParticalPanel, null, "Common/UIParticalPanel", true, (int)PanelColliderLevel.NotResponse);
            // The id and the prefab name differ here: OfflinePanel loads the OfflineRewardPanel
            // prefab.
            UIDataTable.AddPanelData(UIID.OfflinePanel, null, "GamePanels/OfflineRewardPanel", true, (int)PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.ShopPanel, null, "GamePanels/ShopPanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.ShopPackagePanel, null, "GamePanels/ShopPackagePanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.TipPanel, null, "GamePanels/TipPanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.PopBlockUpgradePanel, null, "GamePanels/PopBlockUpgradePanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.PopElevatorUpgradePanel, null, "GamePanels/PopElevatorUpgradePanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.PopGroundUpgradePanel, null, "GamePanels/PopGroundUpgradePanel", true, (int) PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.MapPanel, null, "GamePanels/MapPanel", true, (int)PanelColliderLevel.NotResponse);
            // Entries without the collider argument take whatever default AddPanelData gives that
            // parameter.
            UIDataTable.AddPanelData(UIID.MainGamePanel, null, "GamePanels/MainGamePanel", true);
            UIDataTable.AddPanelData(UIID.TopPanel, null, "GamePanels/TopPanel", true);
            UIDataTable.AddPanelData(UIID.ConfirmOneBtnPanel, null, "GamePanels/ConfirmOneBtnPanel", true);
            UIDataTable.AddPanelData(UIID.ADIncreaseIncomePanel, null, "GamePanels/ADIncreaseIncomePanel", true);
            UIDataTable.AddPanelData(UIID.InventoryPanel, null, "GamePanels/InventoryPanel", true, (int)PanelColliderLevel.NotResponse);
            UIDataTable.AddPanelData(UIID.EffectActivePanel, null, "GamePanels/EffectActivePanel", true);
            UIDataTable.AddPanelData(UIID.ToastPanel, null, "GamePanels/ToastPanel", true);
            UIDataTable.AddPanelData(UIID.RecipePanel, null, "GamePanels/RecipePanel", true);
            UIDataTable.AddPanelData(UIID.SettingPanel, null, "GamePanels/SettingPanel", true);
        }
    }
}
