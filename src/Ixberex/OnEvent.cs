/*
 * Declares a callback type that takes an int key and any number of extra arguments.
 */
namespace Ixberex
{
    public delegate void OnEvent(int key, params object[] param);
}
