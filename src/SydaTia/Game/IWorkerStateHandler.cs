/*
 * Declares no members, so implementers need provide nothing to satisfy it.
 */
namespace SydaTia.Game
{
    public interface IWorkerStateHandler
    {
    }
}
