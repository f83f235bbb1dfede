using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Finds a node of the UI by a description given in the guide table; null when there is none.
    /// </summary>
    public interface IUINodeFinder
    {
        Transform FindNode(bool activeOnly);
    }
}
