/*
 * Settings panel with music and sound toggles. Each toggle button flips the matching flag on the
 * audio manager and redraws the on/off images from those flags. The close button plays the hide
 * animation, after which the panel closes itself.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

namespace SydaTia.Game
{
    public class SettingPanel : AbstractAnimPanel
    {
        // 音乐开关
        [SerializeField]
        private Button m_MusicBtn;

        // 音效开关
        [SerializeField]
        private Button m_SoundBtn;

        // 音效开启图片
        [SerializeField]
        private Image m_SoundOnImage;

        // 音效关闭图片
        [SerializeField]
        private Image m_SoundOffImage;

        // 音乐开启图片
        [SerializeField]
        private Image m_MusicOnImage;

        // 音乐关闭图片
        [SerializeField]
        private Image m_MusicOffImage;

        // 关闭按钮
        [SerializeField]
        private Button m_CloseBtn;

        //Init fuction must be called in function "OnUIInit"
        protected override void OnPanelOpen(params object[] args)
        {
            base.OnPanelOpen(args);
        }

        protected override void OnUIInit()
        {
            base.OnUIInit();
            Init();
        }

        //The member in this panel initialize
        private void Init()
        {
            // Draws the current state first so the images match the stored flags before any click;
            // the listeners are added here just once, since this runs from OnUIInit.
            UpdateUI();

            m_MusicBtn.onClick.AddListener(() =>
            {
                AudioMgr.S.isMusicEnable = !AudioMgr.S.isMusicEnable;
                UpdateUI();
            });

            m_SoundBtn.onClick.AddListener(() =>
            {
                AudioMgr.S.isSoundEnable = !AudioMgr.S.isSoundEnable;
                UpdateUI();
            });

            m_CloseBtn.onClick.AddListener(() =>
            {
                HideSelfWithAnim();
            });
        }

        /// <summary>
        /// 更新UI
        /// </summary>
        private void UpdateUI()
        {
            // Each on/off pair is driven by one flag, so exactly one image of the pair is enabled
            // at a time.
            m_MusicOffImage.enabled = !AudioMgr.S.isMusicEnable;
            m_MusicOnImage.enabled = AudioMgr.S.isMusicEnable;
            m_SoundOffImage.enabled = !AudioMgr.S.isSoundEnable;
            m_SoundOnImage.enabled = AudioMgr.S.isSoundEnable;
        }

        protected override void OnPanelHideComplete()
        {
            // The panel closes only after the hide animation has completed.
            base.OnPanelHideComplete();
            CloseSelfPanel();
        }
    }
}
