// Stands in for EasyTouch (HedgehogTeam.EasyTouch): its On_TouchStart event, raised when the engine sees
// mouse button 0 go down (the host's `tap`), by a hidden object "EasyTouch" made at the first subscription.
using UnityEngine;

namespace HedgehogTeam.EasyTouch
{
    public class Gesture
    {
    }

    public class EasyTouch : MonoBehaviour
    {
        public delegate void TouchStartHandler(Gesture gesture);

        private static EasyTouch s_Instance;
        private static TouchStartHandler s_OnTouchStart;

        public static event TouchStartHandler On_TouchStart
        {
            add
            {
                if (s_Instance == null)
                {
                    s_Instance = new GameObject("EasyTouch").AddComponent<EasyTouch>();
                }
                s_OnTouchStart += value;
            }
            remove
            {
                s_OnTouchStart -= value;
            }
        }

        private void Update()
        {
            if (s_OnTouchStart != null && Input.GetMouseButtonDown(0))
            {
                s_OnTouchStart(new Gesture());
            }
        }
    }
}
