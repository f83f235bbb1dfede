using Ixberex;
using UnityEngine;

public class MainGamePanel : AbstractPanel
{
    private GameObject m_CurField;
    
    private Canvas m_Canvas;

    #region AbstractPanel

    protected override void OnUIInit()
    {
        base.OnUIInit();
        m_Canvas = GetComponentInParent<Canvas>();
        Init();
    }

    protected override void OnPanelOpen(params object[] args)
    {
        base.OnPanelOpen(args);
        RegisterEvent(SydaTia.Game.EventID.OnBlockUnlocked, HandleEvent);
        RegisterEvent(SydaTia.Game.EventID.OnChangeArea, HandleEvent);
    }

    #endregion

    void Init()
    {
        TSingleton<SydaTia.Game.MusicMgr>.S.PlayBgMusic();
        //加载
        if (TSingleton<SydaTia.Game.GameDataMgr>.S.GetWorldData().curAreaId == 1)
        {
            LoadWorld("WorldCountry1");
        }
        else
        {
            LoadWorld("WorldCountry2");
        }
    }

    void HandleEvent(int id, params object[] param)
    {
        switch ((SydaTia.Game.EventID) id)
        {
            case SydaTia.Game.EventID.OnBlockUnlocked:
                if (param[0] != null)
                {
                    ShowRatePanel((int) param[0]);
                }

                break;
            case SydaTia.Game.EventID.OnChangeArea:
                TSingleton<SydaTia.Game.WorldController>.S.Release();
                if (m_CurField != null)
                {
                    Destroy(m_CurField);
                    m_CurField = null;
                }

                var fromWorldId = (int) param[0];
                var toWorldId = (int) param[1];
                if (toWorldId == 1)
                {
                    LoadWorld("WorldCountry1");
                }
                else
                {
                    LoadWorld("WorldCountry2");
                }

                break;
        }
    }

    void ShowRatePanel(int id)
    {
        var canRequestReview = true;
        var rate = PlayerPrefs.GetInt("rate",1);
        if (rate < 0)
        {
            canRequestReview = false;
        }
        if (canRequestReview)
        {
            if (id == 1004 || id == 1012 || id == 1024)
            {
                TMonoSingleton<RateMgr>.S.RequestReview();
            }
        }
    }

    void LoadWorld(string name)
    {
        TSingleton<FloorMgr>.S.Clear();
        ResLoader resLoader = ResLoader.Allocate("WorldLoader");
        Object asset = resLoader.LoadSync(name);
        if (asset == null)
        {
            resLoader.Recycle2Cache();
            
            return;
        }

        m_CurField = Instantiate(asset) as GameObject;
        RectTransform rectTransform = m_CurField.GetComponent<RectTransform>();
        rectTransform.SetParent(transform);
        rectTransform.localScale = Vector3.one;
        rectTransform.localPosition = Vector3.zero;
        rectTransform.offsetMax = Vector2.zero;
        rectTransform.offsetMin = Vector2.zero;
        TSingleton<SydaTia.Game.WorldController>.S.Init(m_CurField.GetComponent<SydaTia.Game.WorldView>(), 30);
    }

    private void Update()
    {
#if UNITY_EDITOR || DEVELOPMENT_BUILD
        if (Input.GetKeyDown(KeyCode.P))
        {
            TSingleton<EventSystem>.S.Send(SDKEventID.OnPurchaseSuccess, TDPurchaseTable.GetData("Package_1001"));
        }
#endif

        if (Input.GetMouseButtonDown(0))
        {
            TMonoSingleton<EffectMgr>.S.ShowUIEffectInPanel("click_effect",
                m_Canvas.worldCamera.ScreenToWorldPoint(Input.mousePosition),
                0.5f,
                this.transform,
                10000);
        }

        TSingleton<SydaTia.Game.WorldController>.S.Update();
    }
}
