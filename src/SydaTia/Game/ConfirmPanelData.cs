/*
 * Carries the images, texts and optional callbacks that ConfirmOneBtnPanel and EffectActivePanel
 * read when they open.
 */
using System;

namespace SydaTia.Game
{
    public class ConfirmPanelData
    {
        public string bgImageName = string.Empty;
        public string titleText = string.Empty;
        public string descriptionText = string.Empty;
        public string contentImageName = string.Empty;
        public string btnText = string.Empty;
        public Action closeCallback;
        public Action confirmCallback;

        /// <summary>
        /// The constructor overwrites every field, so a null argument replaces the empty-string
        /// default. The panels treat null or empty image names as no image and skip null callbacks.
        /// </summary>
        public ConfirmPanelData(string bgImageName, string contentImageName, string titleText, string descriptionText,
            string btnText, Action closeCallback = null, Action confirmCallback = null)
        {
            this.bgImageName = bgImageName;
            this.contentImageName = contentImageName;
            this.titleText = titleText;
            this.descriptionText = descriptionText;
            this.btnText = btnText;
            this.closeCallback = closeCallback;
            this.confirmCallback = confirmCallback;
        }
    }
}
