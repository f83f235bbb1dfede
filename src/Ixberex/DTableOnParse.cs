/*
 * Declares a delegate type that takes a byte array and returns nothing.
 */
namespace Ixberex
{
    public delegate void DTableOnParse(byte[] data);
}
