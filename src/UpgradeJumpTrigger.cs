/*
 * Ready once block 1001 is above level 1 in world data, so reaching level 2 makes it ready. It
 * takes no parameters and never calls a listener.
 */
using System;
using Ixberex;
using SydaTia.Game;

public class UpgradeJumpTrigger : ITrigger
{

    public bool isReady
    {
        get
        {
            return TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1001).level > 1;
        }
    }
    public void SetParam(object[] param)
    {
       
    }

    public void Start(Action<bool, ITrigger> l)
    {
        
    }

    public void Stop()
    {
       
    }

}
