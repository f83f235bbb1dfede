/*
 * Ready once the block chosen by SetParam is unlocked in world data; it never calls a listener.
 */
using System;
using Ixberex;
using SydaTia.Game;

public class UnlockJumpTrigger : ITrigger
{

    public bool isReady
    {
        get
        {
            return TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(blockId).isUnlocked;
        }
    }
    private int blockId;
    public void SetParam(object[] param)
    {
        if (param != null)
        {
            // The first parameter must be a string of digits, so "1001" gives block 1001. A null
            // array leaves blockId at 0.
            blockId = int.Parse((string)param[0]);
        }
  
    }

    public void Start(Action<bool, ITrigger> l)
    {

    }

    public void Stop()
    {

    }

}
