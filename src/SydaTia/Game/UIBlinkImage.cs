using UnityEngine;

namespace SydaTia.Game
{
    /// <summary>
    /// Marks an image that can blink to draw the eye (the elevator man keeps one).
    /// </summary>
    public class UIBlinkImage : MonoBehaviour
    {
    }
}
