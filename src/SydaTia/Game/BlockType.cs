namespace SydaTia.Game
{
    /// <summary>
    /// FloorMgr passes these two as the country and area ids of WorldData.GetBlockItemList, so
    /// both are 1: the first country's first area.
    /// </summary>
    public enum BlockType
    {
        BuildingBlock = 1,
    }

    public enum BuildingBlockType
    {
        Floor = 1,
    }
}
