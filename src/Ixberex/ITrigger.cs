using System;

namespace Ixberex
{
    /// <summary>
    /// The condition of a guide. SetParam takes the parameters from the guide table; Start begins
    /// watching and may report each check to the listener; isReady can also be read at any time.
    /// </summary>
    public interface ITrigger
    {
        bool isReady { get; }

        void SetParam(object[] param);

        void Start(Action<bool, ITrigger> listener);

        void Stop();
    }
}
