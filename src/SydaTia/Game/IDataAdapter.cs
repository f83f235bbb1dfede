namespace SydaTia.Game
{
    /// <summary>
    /// What the upgrade panel body reads and does for a block, the elevator or the ground.
    /// </summary>
    public interface IDataAdapter
    {
        int GetLevel();

        bool CheckUpgradeEnable(int level);

        double GetUpgradeCost(int level);

        void DoUpgrade(int delta);

        int GetCanUpgradeMaxLevel();

        int GetMaxLevel();

        int GetNextBigUpLevel();

        int GetLastBigUpLevel();

        int GetBigUpgradeReward();
    }
}
