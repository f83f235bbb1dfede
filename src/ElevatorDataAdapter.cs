/*
 * Adapts the elevator's saved data to the same upgrade interface as the block adapter, drawing
 * cost, load and speed from TDElevatorConfigTable rows looked up directly by level. Upgrade cost
 * is the sum of GetLevelUpCost from the current level through the target. DoUpgrade charges that
 * sum before LevelUp changes the level the sum starts from.
 */
using SydaTia.Game;
using Ixberex;

public class ElevatorDataAdapter : IDataAdapter
{
    private WorldData.ElevatorItemData m_Data;
    private PlayerInfoData m_PlayerInfoData;

    public ElevatorDataAdapter(WorldData.ElevatorItemData data)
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
        m_PlayerInfoData.AddCoinNum(-GetUpgradeCost(GetLevel() + delta - 1));
        m_Data.LevelUp(delta);
    }

    public int GetBigUpgradeReward()
    {
        return TDBigUpdateRewardConfigTable.GetData("101P0").elevator0;
    }

    /// <summary>
    /// Returns the first level whose cumulative cost exceeds the coins, or the last level when
    /// all are affordable.
    /// </summary>
    public int GetCanUpgradeMaxLevel()
    {
        // The scan starts one above the current level, so the current level's own cost is already
        // part of the first sum checked, and it runs up to and including the table count.
        for (int i = GetLevel() + 1; i <= TDElevatorConfigTable.count; i++)
        {
            if (GetUpgradeCost(i) > m_PlayerInfoData.GetCoinNum())
                return i;
        }
        return TDElevatorConfigTable.count;
    }

    public int GetMaxLevel()
    {
        return TDElevatorConfigTable.GetMaxLevel();
    }

    public double GetIncome(int level)
    {
        return TDElevatorConfigTable.GetData(level).GetMaxLoad();
    }

    public int GetLastBigUpLevel()
    {
        for (int i = GetLevel(); i > 0; i--)
        {
            if (TDElevatorConfigTable.GetData(i).isHugeUpgrade)
                return i;
        }
        // Falls back to 1 when no level from the current one down to 1 is flagged.
        return 1;
    }

    public int GetLevel()
    {
        return m_Data.GetLevel();
    }

    public float GetMoveSpeed()
    {
        return TDElevatorConfigTable.GetData(GetLevel()).GetMoveSpeed();
    }

    public string GetName()
    {
        return "Elevator";
    }

    public int GetNextBigUpId()
    {
        // Returns a level, because elevator rows are looked up by level rather than by a separate
        // data id.
        return GetNextBigUpLevel();
    }

    public int GetNextBigUpLevel()
    {
        for (int i = GetLevel() + 1; i <= TDElevatorConfigTable.GetMaxLevel(); i++)
        {
            if (TDElevatorConfigTable.GetData(i).isHugeUpgrade)
                return i;
        }
        return TDElevatorConfigTable.GetMaxLevel();
    }

    public double GetUpgradeCost(int level)
    {
        double cost = 0;
        for (int i = GetLevel(); i <= level; i++)
        {
            cost += TDElevatorConfigTable.GetData(i).GetLevelUpCost();
        }
        return cost;
    }
}
