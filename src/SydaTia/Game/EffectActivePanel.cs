/*
 * Animated feedback panel shown after an item is used. It displays a title, a content image and a
 * confirm text with a particle effect, taking its values from a ConfirmPanelData. Opening also
 * opens the mask panel and sets every particle renderer under m_ParticalObj to the panel's sorting
 * order. Confirming runs the optional callback, plays the click sound and starts the hide
 * animation, which closes the panel when it finishes. EffectActivePanelData is a separate holder
 * for a background name, a title and a content image name.
 */
using System.Collections;
using System.Collections.Generic;
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class EffectActivePanel : AbstractAnimPanel
    {
        #region SerializeField

        [SerializeField] private Text m_TitleText;
        [SerializeField] private Image m_ContentImage;
        [SerializeField] private Button m_ConfirmBtn;
        [SerializeField] private Text m_ConfirmText;
        [SerializeField] private Transform m_ParticalObj;

        #endregion

        #region AbstractPanel

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            var data = (ConfirmPanelData) args[0];
            Refresh(data);
            // Particle renderers sort by their own sortingOrder, not by the canvas order, so each
            // one is given the panel's value to draw in step with it.
            foreach (var eff in m_ParticalObj.GetComponentsInChildren<ParticleSystem>())
            {
                eff.GetComponent<Renderer>().sortingOrder = m_SortingOrder;
            }
        }

        protected override void OnPanelShowComplete()
        {
            base.OnPanelShowComplete();
        }

        protected override void OnPanelHideComplete()
        {
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }

        protected override void OnClose()
        {
            base.OnClose();
        }

        #endregion

        void Refresh(ConfirmPanelData data)
        {
            // Only the content image, the title, the button text and the confirm callback are
            // read. descriptionText, bgImageName and closeCallback are ignored here.
            if (!string.IsNullOrEmpty(data.contentImageName))
            {
                m_ContentImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(data.contentImageName);
            }

            m_TitleText.text = data.titleText;

            m_ConfirmText.text = data.btnText;
            // Cleared before adding so a reopened instance does not run earlier callbacks.
            m_ConfirmBtn.onClick.RemoveAllListeners();
            m_ConfirmBtn.onClick.AddListener(delegate
            {
                if (data.confirmCallback != null)
                {
                    data.confirmCallback();
                }

                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
                HideSelfWithAnim();
            });
        }

        private IEnumerator WaiteToClose()
        {
            yield return new WaitForSeconds(1.5f);
            HideSelfWithAnim();
        }

        void HandleEvent(int id, params object[] param)
        {
        }
    }

    public class EffectActivePanelData
    {
        public string bgImageName = string.Empty;
        public string titleText = string.Empty;
        public string contentImageName = string.Empty;

        public EffectActivePanelData(string bgImageName, string titleText, string contentImageName)
        {
            this.bgImageName = bgImageName;
            this.titleText = titleText;
            this.contentImageName = contentImageName;
        }
    }
}
