/*
 * Adapts the ground transport data to the shared upgrade interface, with TDTransportConfigTable
 * rows looked up by GroundLevel supplying cost, load and move speed. Every coin check and charge
 * uses the cumulative GetUpgradeCost sum from the current level through a target, read from and
 * paid into the shared PlayerInfoData.
 */
using SydaTia.Game;
using Ixberex;

public class GroundDataAdapter : IDataAdapter
{
    private GroundData m_Data;
    private PlayerInfoData m_PlayerInfoData;

    public GroundDataAdapter(GroundData data)
    {
        m_Data = data;
        m_PlayerInfoData = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
    }

    public bool CheckUpgradeEnable(int level)
    {
        return GetUpgradeCost(level) <= m_PlayerInfoData.GetCoinNum();
    }

    public void DoUpgrade(int delta)
    {
        // Charges before OnUpgrade so the cost is summed from the level before the upgrade; for
        // level 4 and delta 1 only row 4's cost is taken.
        m_PlayerInfoData.AddCoinNum(-GetUpgradeCost(GetLevel() + delta - 1));
        m_Data.OnUpgrade(delta);
    }

    public int GetBigUpgradeReward()
    {
        return TDBigUpdateRewardConfigTable.GetData("101P0").transport0;
    }

    /// <summary>
    /// Scans the levels above the current one and below the table count. Returns the first level
    /// whose cumulative cost exceeds the coins, or the last level when all are affordable.
    /// </summary>
    public int GetCanUpgradeMaxLevel()
    {
        for (int i = GetLevel() + 1; i < TDTransportConfigTable.count; i++)
        {
            if (GetUpgradeCost(i) > m_PlayerInfoData.GetCoinNum())
                return i;
        }
        // Reached when every level in the scan is affordable, and also when the current level is
        // already at or past count - 1, so the loop never runs.
        return TDTransportConfigTable.count;
    }

    public int GetMaxLevel()
    {
        return TDTransportConfigTable.GetMaxLevel();
    }

    public double GetIncome(int level)
    {
        return TDTransportConfigTable.GetMaxLoadValue(level);
    }

    public int GetLastBigUpLevel()
    {
        for (int i = GetLevel(); i > 0; i--)
        {
            if (TDTransportConfigTable.GetData(i).isHugeUpgrade)
                return i;
        }
        return 1;
    }

    public int GetLevel()
    {
        return m_Data.GroundLevel;
    }

    public float GetMoveSpeed()
    {
        return TDTransportConfigTable.GetData(GetLevel()).GetMoveSpeed();
    }

    public string GetName()
    {
        return "Ground";
    }

    public int GetNextBigUpId()
    {
        // The transport table is keyed by level, so the next big upgrade's level doubles as its
        // id.
        return GetNextBigUpLevel();
    }

    public int GetNextBigUpLevel()
    {
        for (int i = GetLevel() + 1; i <= TDTransportConfigTable.GetMaxLevel(); i++)
        {
            if (TDTransportConfigTable.GetData(i).isHugeUpgrade)
                return i;
        }
        return TDTransportConfigTable.GetMaxLevel();
    }

    public double GetUpgradeCost(int level)
    {
        double cost = 0;
        for (int i = GetLevel(); i <= level; i++)
        {
            cost += TDTransportConfigTable.GetData(i).GetLevelUpCost();
        }
        return cost;
    }
}
