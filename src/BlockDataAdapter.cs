/*
 * Wraps one block's saved item data so upgrade screens can read its level, cost, speed and income
 * and can apply upgrades paid from the shared player coin balance. Costs come from
 * TDKitchenConfigTable as running sums from the current level, and DoUpgrade, CheckUpgradeEnable
 * and GetCanUpgradeMaxLevel all build on that sum. Big-upgrade lookups scan the isHugeUpgrade
 * flags up or down from the current level.
 */
using SydaTia.Game;
using Ixberex;

public class BlockDataAdapter : IDataAdapter
{
    private WorldData.BlockItemData m_Data;
    private PlayerInfoData m_PlayerInfoData;

    public BlockDataAdapter(WorldData.BlockItemData data)
    {
        m_Data = data;
        // Takes the player data from GameDataMgr once, so GameDataMgr.Init must have run before
        // any adapter is built.
        m_PlayerInfoData = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
    }

    public bool CheckUpgradeEnable(int level)
    {
        return GetUpgradeCost(level) <= m_PlayerInfoData.GetCoinNum();
    }

    public void DoUpgrade(int delta)
    {
        // Coins are taken before OnBlockUpgraded because the cost is summed from GetLevel(), which
        // the upgrade changes; at level 3 with delta 2 the sum covers table levels 3 and 4.
        m_PlayerInfoData.AddCoinNum(-GetUpgradeCost(GetLevel() + delta - 1));
        m_Data.OnBlockUpgraded(delta);
    }

    public int GetNextBigUpId()
    {
        return TDKitchenConfigTable.GetDataId(GetBlockId(), GetNextBigUpLevel());
    }

    public int GetCanUpgradeMaxLevel()
    {
        // Example: at level 5 with 100 coins and table costs 40, 50 and 30 for levels 5 to 7, the
        // sums are 40, 90 and 120, so 7 is returned.
        for (int i = m_Data.level; i < Define.BLOCK_UPGRADE_LEVEL_MAX; i++)
        {
            if (GetUpgradeCost(i) > m_PlayerInfoData.GetCoinNum())
                return i;
        }
        return Define.BLOCK_UPGRADE_LEVEL_MAX;
    }

    public int GetMaxLevel()
    {
        return Define.BLOCK_UPGRADE_LEVEL_MAX;
    }

    public double GetIncome(int level)
    {
        return m_Data.GetIncome(level);
    }

    public int GetLevel()
    {
        return m_Data.level;
    }

    public float GetMoveSpeed()
    {
        return TDKitchenConfigTable.GetMoveSpeed(GetBlockId(), GetLevel());
    }

    public string GetName()
    {
        return "Block";
    }

    public double GetUpgradeCost(int level)
    {
        double cost = 0;
        // Both ends are included, and a target below the current level sums nothing and costs 0.
        for (int i = GetLevel(); i <= level; i++)
        {
            cost += TDKitchenConfigTable.GetCost(GetBlockId(), i);
        }

        return cost;
    }

    public int GetNextBigUpLevel()
    {
        for (int i = GetLevel() + 1; i <= Define.BLOCK_UPGRADE_LEVEL_MAX; i++)
        {
            var id = TDKitchenConfigTable.GetDataId(GetBlockId(), i);
            if (TDKitchenConfigTable.GetData(id).isHugeUpgrade)
                return i;
        }

        return Define.BLOCK_UPGRADE_LEVEL_MAX;
    }

    public int GetLastBigUpLevel()
    {
        for (int i = GetLevel(); i > 0; i--)
        {
            var id = TDKitchenConfigTable.GetDataId(GetBlockId(), i);
            if (TDKitchenConfigTable.GetData(id).isHugeUpgrade)
                return i;
        }

        return 1;
    }

    public int GetBlockId()
    {
        return m_Data.blockId;
    }

    public int GetBigUpgradeReward()
    {
        return TDBigUpdateRewardConfigTable.GetData("101P0").kitchen0;
    }
}
