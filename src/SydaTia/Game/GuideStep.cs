namespace SydaTia.Game
{
    /// <summary>
    /// Guide ids by the part of the tutorial they teach; the same ids as Define.GUIDE_*.
    /// </summary>
    public enum GuideStep
    {
        ElevatorMoveTutorial = Define.GUIDE_CLICK_WORKER_IN_ELEVATOR,
        WorkFirst = Define.GUIDE_CLICK_WORKER_IN_GROUND,
        ElevatorUpgradeTutorial = Define.GUIDE_LEVEL_5_TIP,
    }
}
