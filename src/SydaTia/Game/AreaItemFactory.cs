/*
 * Singleton that builds a new AreaItemController for each AreaItemView passed in.
 */
using Ixberex;
using UnityEngine;

namespace SydaTia.Game
{
    public class AreaItemFactory : TSingleton<AreaItemFactory>
    {
        public AreaItemFactory() { }

        public AreaItemController CreateAreaItemController(AreaItemView view)
        {
            return new AreaItemController(view);
        }
    }
}
