namespace SydaTia.Game
{
    /// <summary>
    /// Game events sent through EventSystem as ints (range 0..199).
    /// </summary>
    public enum EventID
    {
        OnUpdateLoadProgress = 0,
        OnAddCoinNum = 1,
        OnAddDiamondNum = 2,
        OnBlockUpgraded = 3,
        OnBlockUnlocked = 4,
        OnBarrierPassed = 5,
        OnAreaUnlocked = 6,
        OnChangeArea = 7,
        OnElevatorLevelUp = 8,
        OnGroundLevelUp = 9,
        OnBlockFoodChanged = 10,
        OnElevatorFoodChanged = 11,
        OnElevatorStartSendFoodToGround = 12,
        OnElevatorEndSendFoodToGround = 13,
        OnFoodSentToRobot = 14,
        OnMonsterLevelUp = 15,
        OnBlock1Level5Reached = 16,
        OnCollectBlockFood = 17,
        OnMoneySpeedUp = 18,
        OnMoneySpeedDown = 19,
        OnUseBoostItem = 20,
        OnBoostItemTimeOut = 21,
        OnAdBoostFinish = 22,
        OnBuyPackageSuccess = 23,
        OnPurchaseItemSuccess = 24,
        OnShopGroupSizeChange = 25,
        OnShopSrollUpdate = 26,
        OnShopPanelShowed = 27,
        OnShopPanelClosed = 28,
        OnInventoryPanelShowed = 29,
        OnCargoPanelClose = 30,
        OnMapPanelShowCoinNotEnoughTip = 31,
        OnShowRatePanel = 32,

        // Sent when a part of the screen appears, for the guide's triggers and steps.
        OnElevatorShowed = 40,
        OnGroundWorkerShowed = 41,
        OnShopBtnShowed = 42,
        OnPropBtnShowed = 43,
        OnBoosBtnShowed = 44,
        OnRecipeBtnShowed = 45,
        OnMapBtnShowed = 46,
    }
}
