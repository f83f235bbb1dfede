using System;
using System.Collections.Generic;

namespace Ixberex
{
    /// <summary>
    /// Starts the SDKs that the SDK settings enable. Firebase's users register with
    /// RegisterFirebaseDepInitCB and are called once Firebase's dependencies are ready (at once when
    /// they already are).
    /// </summary>
    public class SDKMgr : TMonoSingleton<SDKMgr>
    {
        private bool m_IsFirebaseDepReady;
        private List<Action> m_FirebaseDepInitCBList = new List<Action>();

        public void InitSDK()
        {
            FirebaseConfig firebaseConfig = SDKConfig.S.firebaseConfig;
            Log.i("SDKMgr: InitSDK, firebase enabled: " + firebaseConfig.isEnable);
            if (!firebaseConfig.isEnable)
            {
                return;
            }
            TSingleton<FirebaseStorageMgr>.S.Init();
            OnFirebaseDepReady();
        }

        public void RegisterFirebaseDepInitCB(Action callback)
        {
            if (m_IsFirebaseDepReady)
            {
                callback();
                return;
            }
            m_FirebaseDepInitCBList.Add(callback);
        }

        /// <summary>
        /// The Firebase stand-in has no dependencies to check or fix, so they are ready as soon as
        /// Firebase starts.
        /// </summary>
        private void OnFirebaseDepReady()
        {
            Log.i("SDKMgr: Firebase dependencies ready");
            m_IsFirebaseDepReady = true;
            List<Action> callbacks = m_FirebaseDepInitCBList;
            m_FirebaseDepInitCBList = new List<Action>();
            foreach (Action callback in callbacks)
            {
                callback();
            }
        }
    }
}
