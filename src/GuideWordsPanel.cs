/*
 * Shows a localized guide message when opened and can also open the engine mask panel alongside
 * it.
 */
using Ixberex;
using UnityEngine;
using UnityEngine.UI;

public class GuideWordsPanel : AbstractPanel
{
    [Header("MyFields")]
    [SerializeField]
    private Text m_DisText;
    [SerializeField]
    private Transform m_Body;
    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        // args[0] must be the string "true" or "false", because bool.Parse throws otherwise, and
        // args[1] is a language key.
        if (args != null)
        {
            m_DisText.text = TDLanguageTable.Get((string)args[1]);
            if (bool.Parse((string)args[0]))
            {
                OpenDependPanel<EngineUI>(EngineUI.MaskPanel);
            }
        }
    }
}
