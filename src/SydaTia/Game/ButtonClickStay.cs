using System;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// Sits beside a Button and runs clickAction each time that Button is clicked.
    /// </summary>
    public class ButtonClickStay : MonoBehaviour
    {
        public Action clickAction;

        private void Awake()
        {
            GetComponent<Button>().onClick.AddListener(OnClick);
        }

        private void OnClick()
        {
            if (clickAction != null)
            {
                clickAction();
            }
        }
    }
}
