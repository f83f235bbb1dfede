using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// A module is a component of the module container (GameMgr). The container adds it and then
    /// calls AwakeCom once, which runs OnComAwake.
    /// </summary>
    public abstract class AbstractModule : MonoBehaviour
    {
        public void AwakeCom()
        {
            OnComAwake();
        }

        protected virtual void OnComAwake()
        {
        }
    }
}
