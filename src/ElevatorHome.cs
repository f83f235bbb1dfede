/*
 * Shows the elevator base panel: the stashed food count, the level text, the upgrade button with
 * its affordability arrow and sprite, and the robot animation. Init reads the current area's
 * elevator data and the player data, wires the upgrade button, fills the UI, then subscribes to
 * events. After that, event callbacks keep each part current. As a guide observer it also hides
 * the upgrade button in the first area until block 1 reaches a set level. OnDestroy undoes both
 * subscriptions.
 */
using DG.Tweening;
using SydaTia.Game;
using Ixberex;
using Spine.Unity;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ElevatorHome : MonoBehaviour, IGuideObserver
{
    [SerializeField] 
    private Text m_StashedFoodText;
    [SerializeField]
    private Text m_BaseLevelText;
    [SerializeField]
    private Text m_LevelTitle;

    [SerializeField] 
    private Button m_UpgradeBtn;

    [SerializeField] 
    private Sprite m_HasFoodSprite;
    [SerializeField]
    private Sprite m_NoFoodSprite;

    [SerializeField] 
    private Transform m_FirstRoot;
    
    [SerializeField]
    private SkeletonGraphic m_Robot;

    [SerializeField] 
    private Image m_Arrow;

    private WorldData.ElevatorItemData m_Data;
    private PlayerInfoData m_PlayerData;
    private TDElevatorConfig m_ElevatorConfig;

    /// <summary>
    /// Records which sprite the upgrade button shows, so the sprite is loaded only when
    /// affordability flips. Starting true means a first check with enough coins loads nothing,
    /// while a first check without enough coins swaps to the unable sprite.
    /// </summary>
    private bool m_UpgradeBtnImageState = true;

    /// <summary>
    /// Each call adds one more click listener, so call it once per instance; the click opens the
    /// upgrade popup with this area's elevator data.
    /// </summary>
    public void Init()
    {
        m_Data = TSingleton<GameDataMgr>.S.GetWorldData().GetCurAreaData().GetElevatorData();
        m_PlayerData = TSingleton<GameDataMgr>.S.GetPlayerInfoData();
        m_ElevatorConfig = TDElevatorConfigTable.GetData(m_Data.GetLevel());
        m_UpgradeBtn.onClick.AddListener(()=>
        {
            TMonoSingleton<AudioMgr>.S.PlaySound("Sound_ButtonClick");
            TMonoSingleton<UIMgr>.S.OpenTopPanel(UIID.PopElevatorUpgradePanel,null,m_Data);
        });
        InitUI();
        RegisterEvent();
        TSingleton<GuideObjectMgr>.S.AddObserver(this);
    }

    private void InitUI()
    {
        // Set here and again in UpdateLevelUpBtn, which replaces it with "Max" at the top level.
        m_BaseLevelText.text = m_Data.GetLevel().ToString();
        m_LevelTitle.text = TSingleton<LanuageHelper>.S.level;
        UpdateStashFoodUI();
        UpdateLevelUpBtn();
    }

    private void RegisterEvent()
    {
        TSingleton<EventSystem>.S.Register(EventID.OnElevatorFoodChanged, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnAddCoinNum, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnElevatorLevelUp, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnElevatorStartSendFoodToGround, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnElevatorEndSendFoodToGround, HandleEvent);
        TSingleton<EventSystem>.S.Register(EventID.OnBlockUpgraded, HandleEvent);
    }

    private void UnRegisterEvent()
    {
        TSingleton<EventSystem>.S.UnRegister(EventID.OnElevatorFoodChanged, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnAddCoinNum, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnElevatorLevelUp, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnElevatorStartSendFoodToGround, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnElevatorEndSendFoodToGround, HandleEvent);
        TSingleton<EventSystem>.S.UnRegister(EventID.OnBlockUpgraded, HandleEvent);

    }

    /// <summary>
    /// Mirrors Init: the same six event handlers are removed and the guide observer is dropped.
    /// </summary>
    private void OnDestroy()
    {
        UnRegisterEvent();
        TSingleton<GuideObjectMgr>.S.RemoveObserver(this);
    }

    /// <summary>
    /// The params are ignored. Coin and level changes share one branch, because whether the upgrade
    /// is affordable depends on both the coin count and the current level's cost.
    /// </summary>
    private void HandleEvent(int eventId, params object[] param)
    {
        EventID key = (EventID) eventId;

        switch (key)
        {
            case EventID.OnElevatorFoodChanged:
                UpdateStashFoodUI();
                break;
            case EventID.OnAddCoinNum:
            case EventID.OnElevatorLevelUp:
                UpdateLevelUpBtn();
                break;
            case EventID.OnElevatorStartSendFoodToGround:
                PlayWorkAnim();
                break;
            case EventID.OnElevatorEndSendFoodToGround:

                PlayIdleAnim();
                break;
            case EventID.OnBlockUpgraded:
                SetUpgradeBtnByBlock1Level();
                break;
        }
    }

    public void UpdateStashFoodUI()
    {
        m_StashedFoodText.text = m_Data.GetFoodStashed().MinifyFormat();
    }

    /// <summary>
    /// Also keeps the level text in step, since a level up changes both the cost and the shown
    /// number.
    /// </summary>
    private void UpdateLevelUpBtn()
    {
        // At max level the button is disabled and the text reads "Max". The arrow and sprite are
        // left as the last affordability check set them.
        if (m_Data.GetLevel() >= TDElevatorConfigTable.GetMaxLevel())
        {
            m_BaseLevelText.text = "Max";
            m_UpgradeBtn.interactable = false;
            return;
        }
        // Example: with 500 coins and a cost of 300 for the current level, the arrow shows and the
        // enabled sprite is restored if the unable one was showing.
        if (m_PlayerData.GetCoinNum() >= TDElevatorConfigTable.GetLevelUpCost(m_Data.GetLevel()))
        {
            m_Arrow.gameObject.SetActive(true);
            if (!m_UpgradeBtnImageState)
                m_UpgradeBtn.GetComponent<Image>().sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn");
            m_UpgradeBtnImageState = true;

        }
        else
        {
            m_Arrow.gameObject.SetActive(false);
            if (m_UpgradeBtnImageState)
                m_UpgradeBtn.GetComponent<Image>().sprite = TSingleton<SpriteLoader>.S.GetSpriteByName("main_level_btn_unable");
            m_UpgradeBtnImageState = false;
        }
        
        m_BaseLevelText.text = m_Data.GetLevel().ToString();
    }

    /// <summary>
    /// World position of the floor 0 stop; Elevator.InitFirstFloorPos converts it into floor space.
    /// </summary>
    public Vector3 GetFirstRootPos()
    {
        return m_FirstRoot.position;
    }

    /// <summary>
    /// Runs on the start-send event, so the robot loops animation "2" on track 0 while food is
    /// unloaded at floor 0.
    /// </summary>
    private void PlayWorkAnim()
    {
        
        m_Robot.AnimationState.SetAnimation(0,"2",true);
    }

    /// <summary>
    /// Runs on the end-send event and restores looping animation "1".
    /// </summary>
    private void PlayIdleAnim()
    {
        m_Robot.AnimationState.SetAnimation(0,"1",true);
    }

    public void InitObjectByGuideStep()
    {
       SetUpgradeBtnByBlock1Level();
    }

    public void OnGuideStepChanged()
    {

    }

    /// <summary>
    /// Acts only in the first area. While block 1's level is below Define.SHOW_UPGRADE_BTN_LEVEL
    /// the button is hidden, and it shows once that level is reached. In other areas the button's
    /// active state is left alone.
    /// </summary>
    private void SetUpgradeBtnByBlock1Level()
    {
        if (TSingleton<GameDataMgr>.S.GetWorldData().IsFirstArea())
        {
            if (TSingleton<GameDataMgr>.S.GetWorldData().GetBlockItemData(1).level < Define.SHOW_UPGRADE_BTN_LEVEL)
            {
                m_UpgradeBtn.gameObject.SetActive(false);
            }

            else
            {
                m_UpgradeBtn.gameObject.SetActive(true);
            }
        }
    }
}
