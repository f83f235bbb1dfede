/*
 * Declares an empty dirty-tracking data class with only a parameterless constructor.
 */
using UnityEngine;


namespace SydaTia.Game
{
    using Ixberex;

    public class ShopData : DataDirtyHandler
    {
        public ShopData() { }

    }
}
