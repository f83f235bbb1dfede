using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// The start class, on the object the first scene holds, and the container of the game's
    /// modules. On awake it registers the static panels, opens the loading screen and runs
    /// StartProcessModule; when that finishes, GameplayMgr initialises the game.
    /// </summary>
    public class GameMgr : TMonoSingleton<GameMgr>
    {
        private void Awake()
        {
            UIDataModule.RegisterStaticPanel();
            TMonoSingleton<UIMgr>.S.OpenPanel(UIID.LogoPanel);
            StartProcessModule startProcess = AddCom<StartProcessModule>();
            startProcess.onProcessFinish += OnStartProcessFinish;
        }

        public T AddCom<T>() where T : AbstractModule
        {
            T com = gameObject.AddComponent<T>();
            com.AwakeCom();
            return com;
        }

        public void StartGuide()
        {
            TMonoSingleton<GuideMgr>.S.StartGuide();
        }

        private void OnStartProcessFinish()
        {
            TMonoSingleton<GameplayMgr>.S.InitGameplay(OnGameplayInit);
        }

        private void OnGameplayInit()
        {
            Log.i("Gameplay init finished");
        }
    }
}
