/*
 * Numbers engine-level events from 1000 up: application quit, pause and focus changes, and panel
 * updates.
 */
namespace Ixberex
{
    public enum EngineEventID
    {
        OnApplicationQuit = 1000,
        OnApplicationPauseChange = 1001,
        OnApplicationFocusChange = 1002,
        OnPanelUpdate = 1003,
    }
}
