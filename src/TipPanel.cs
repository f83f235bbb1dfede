/*
 * Tip popup for a world block. It opens over a mask, shows the block's food text and image looked
 * up by block id, and lifts its particles to the panel's sorting order. On close it reports the
 * block id back through an event.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;
using SydaTia.Game;

public class TipPanel : AbstractPanel
{
    [SerializeField]
    private Text m_TitleText;

    // 食物图片
    [SerializeField]
    private Image m_TipImg;

    [SerializeField]
    private Text m_DescribeText;

    [SerializeField]
    private Transform m_ParticalObj;

    private int blockIdInworld;

    protected override void OnUIInit()
    {
        base.OnUIInit();
        OpenDependPanel<EngineUI>(EngineUI.MaskPanel, -1);
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        if (args.Length > 0 && args[0] != null)
        {
            blockIdInworld =(int) args[0];
            // The same lookup result serves as both the language key and the sprite name.
            m_DescribeText.text = TDLanguageTable.Get(TDBlockInfoConfigTable.GetFoodImageName(blockIdInworld));
            m_TipImg.sprite = TSingleton<SpriteLoader>.S.GetSpriteByName(TDBlockInfoConfigTable.GetFoodImageName(blockIdInworld));
            m_TipImg.SetNativeSize();
        }
        Show();
    }

    private void Show()
    {
        foreach (ParticleSystem particle in m_ParticalObj.GetComponentsInChildren<ParticleSystem>())
        {            
            // Particles get the panel's sorting order so they render in the panel's layer.
            particle.GetComponent<Renderer>().sortingOrder = m_SortingOrder;
        }
    }

    protected override void OnClose()
    {
        base.OnClose();
        // Sends 0, the field default, if the panel was opened without a block id.
        TSingleton<EventSystem>.S.Send(EventID.OnCargoPanelClose, blockIdInworld);
    }
}
