using UnityEngine.UI;

namespace Ixberex
{
    /// <summary>
    /// The dimmed background that a panel opens under itself with
    /// OpenDependPanel(EngineUI.MaskPanel); it closes with that panel. A click on it closes that
    /// panel (an animated one hides with its animation first).
    /// </summary>
    public class MaskPanel : AbstractPanel
    {
        protected override void OnUIInit()
        {
            GetComponent<Button>().onClick.AddListener(OnClickMask);
        }

        private void OnClickMask()
        {
            AbstractPanel owner = TMonoSingleton<UIMgr>.S.FindOwnerPanel(this);
            AbstractAnimPanel animPanel = owner as AbstractAnimPanel;
            if (animPanel != null)
            {
                animPanel.HideSelfWithAnim();
            }
            else if (owner != null)
            {
                owner.CloseSelfPanel();
            }
        }
    }
}
