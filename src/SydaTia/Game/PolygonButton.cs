using System;
using UnityEngine.UI;

namespace SydaTia.Game
{
    /// <summary>
    /// A button that runs a plain delegate (assigned to onClick) when clicked while the component
    /// is enabled. It is a Button, so whatever clicks Buttons clicks it.
    /// </summary>
    public class PolygonButton : Button
    {
        public new Action onClick;

        public PolygonButton()
        {
            base.onClick.AddListener(OnButtonClick);
        }

        private void OnButtonClick()
        {
            if (enabled && onClick != null)
            {
                onClick();
            }
        }
    }
}
