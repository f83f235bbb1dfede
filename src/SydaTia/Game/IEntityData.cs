/*
 * Declares no members, so implementing types take on no obligations.
 */
namespace SydaTia.Game
{
    public interface IEntityData
    {
    }
}
