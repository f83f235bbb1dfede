/*
 * A trigger that takes no parameters, never calls its listener and is never ready.
 */
using System;
using Ixberex;

public class ResetJumpTrigger : ITrigger
{

    public bool isReady
    {
        get { return false; }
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
