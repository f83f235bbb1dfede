/*
 * Keeps floor positions in the order they are added, and reads or writes each floor's stored food
 * through the current world data. Positions use 0-based indices, while the food methods take
 * 1-based floor numbers.
 */
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using SydaTia.Game;

public class FloorMgr : TSingleton<FloorMgr>
{
    /// <summary>
    /// Element n is the position passed to the n-th AddFloorPos call since the last Clear.
    /// </summary>
    List<Vector3> m_FloorPos = new List<Vector3>();

    //楼盘的具体信息
    WorldData m_AllFloorData;

    public override void OnSingletonInit()
    {
        //获取当前世界的楼盘信息
        m_AllFloorData = GameDataMgr.S.GetWorldData();
    }

    public void AddFloorPos(Vector3 pos)
    {
        m_FloorPos.Add(pos);
    }

    public void Clear()
    {
        m_FloorPos.Clear();
    }

    public Vector3 GetFloorPos(int index)
    {
        // An index at or past the count logs a warning and returns the origin instead of throwing.
        if (index < m_FloorPos.Count)
        {
            return m_FloorPos[index];
        }
        Debug.LogWarning("not has this floor :" + index);
        return Vector3.zero;
    }

    public double GetFloorStashedFood(int floorIndex)
    {
        // floorIndex is 1-based, so floor 1 reads element 0 of the floor block list.
        return m_AllFloorData.GetBlockItemList((int)BlockType.BuildingBlock,
                (int)BuildingBlockType.Floor)[floorIndex - 1].GetCurFoodNum();
    }

    public void SetFloorStashedFood(int floorIndex, double value)
    {
        m_AllFloorData.GetBlockItemList((int)BlockType.BuildingBlock,
               (int)BuildingBlockType.Floor)[floorIndex - 1].SetCurFoodNum(value);
    }

    public int FloorCount() {
        return m_FloorPos.Count;
    }

    public bool CheckCurrentFloorHasFood(int index)
    {
        // Any nonzero stored amount counts as having food.
        return (TSingleton<FloorMgr>.S.GetFloorStashedFood(index) != 0);
    }

    public int GetBlockIdByFloor(int floor)
    {
        return floor;
    }
}
