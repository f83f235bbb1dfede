/*
 * Lists the worker states: None (0, the default value) and Idle.
 */
namespace SydaTia.Game
{
    public enum WorkerStateID
    {
        None,
        Idle,
    }
}
