/*
 * Animated confirm dialog with one confirm button and a close button, filled from a
 * ConfirmPanelData passed as the first open argument. OnPanelOpen opens the mask panel beneath it,
 * stores the confirm callback and calls Refresh to set the images, texts and button handlers. Both
 * buttons end with the hide animation, and when that finishes the panel closes.
 */
using System;
using Ixberex;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class ConfirmOneBtnPanel : AbstractAnimPanel
    {
        #region SerializeField

        [SerializeField] private Image m_BgImage;
        [SerializeField] private Text m_TitleText;
        [SerializeField] private Text m_DescriptionText;
        [SerializeField] private Image m_ContentImage;
        [SerializeField] private Button m_CloseBtn;
        [SerializeField] private Button m_ConfirmBtn;
        [SerializeField] private TextMeshProUGUI m_ConfirmText;

        #endregion

        private Action m_ConfirmDelegate;

        #region AbstractPanel

        protected override void OnUIInit()
        {
            base.OnUIInit();
        }

        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
            OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            // args[0] must be a ConfirmPanelData. The cast throws on any other type, and an empty
            // argument list throws too.
            var data = (ConfirmPanelData) args[0];
            m_ConfirmDelegate = data.confirmCallback;
            Refresh(data);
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
            // An empty image name leaves the current sprite in place instead of clearing it.
            if (!string.IsNullOrEmpty(data.bgImageName))
            {
                m_BgImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(data.bgImageName);
            }
            
            if (!string.IsNullOrEmpty(data.contentImageName))
            {
                m_ContentImage.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(data.contentImageName);
            }

            m_TitleText.text = data.titleText;
            m_DescriptionText.text = data.descriptionText;

            m_ConfirmText.text = data.btnText;
            // Listeners are cleared first because Refresh runs on every open. Without this, a
            // reopened instance would stack handlers and run old callbacks.
            m_CloseBtn.onClick.RemoveAllListeners();
            m_CloseBtn.onClick.AddListener(delegate
            {
                if (data.closeCallback != null)
                {
                    data.closeCallback();
                }

                TMonoSingleton<AudioMgr>.S.PlaySound("Sound_Close");
                HideSelfWithAnim();
            });
            m_ConfirmBtn.onClick.RemoveAllListeners();
            m_ConfirmBtn.onClick.AddListener(delegate
            {
                // The confirm callback comes from the field set at open time, while the close
                // handler reads data directly. Either callback may be null.
                if (m_ConfirmDelegate != null)
                {
                    m_ConfirmDelegate();
                }

                HideSelfWithAnim();
            });
        }

        void HandleEvent(int id, params object[] param)
        {
            
        }
        
    }
}
