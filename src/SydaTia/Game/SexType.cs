/*
 * Has one value, Man, which is also its default, zero.
 */
namespace SydaTia.Game
{
    public enum SexType
    {
        Man,
    }
}
