using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// The robot's object in the world view (WorldView.RobotView).
    /// </summary>
    public class RobotView : MonoBehaviour
    {
    }
}
