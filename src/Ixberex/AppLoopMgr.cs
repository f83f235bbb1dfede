using System;

namespace Ixberex
{
    /// <summary>
    /// The framework's own behaviour: onUpdate runs once per frame, and the engine's pause, focus
    /// and quit messages go out as EngineEventID events with their bool argument.
    /// </summary>
    public class AppLoopMgr : TMonoSingleton<AppLoopMgr>
    {
        public event Action onUpdate;

        private void Update()
        {
            if (onUpdate != null)
            {
                onUpdate();
            }
        }

        private void OnApplicationPause(bool pauseStatus)
        {
            EventSystem.S.Send(EngineEventID.OnApplicationPauseChange, pauseStatus);
        }

        private void OnApplicationFocus(bool focusStatus)
        {
            EventSystem.S.Send(EngineEventID.OnApplicationFocusChange, focusStatus);
        }

        private void OnApplicationQuit()
        {
            EventSystem.S.Send(EngineEventID.OnApplicationQuit);
        }
    }
}
