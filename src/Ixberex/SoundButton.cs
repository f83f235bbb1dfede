using UnityEngine;
using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// Put beside a Button: a click plays defaultClickSound (set from the const table at start).
    /// </summary>
    public class SoundButton : MonoBehaviour
    {
        public static string defaultClickSound;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            TMonoSingleton<AudioMgr>.S.PlaySound(defaultClickSound);
        }
    }
}
