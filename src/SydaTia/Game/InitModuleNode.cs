/*
 * Startup step that, within OnBegin, sets up ads data and adds the UI data, input, common resource
 * and guide modules. It then initialises the colour, sign system, security and purchase singletons
 * in that order and sets isFinish.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class InitModuleNode : ExecuteNode
	{
		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);

			TSingleton<AdsMgr>.S.InitAllAdData();
			GameMgr.S.AddCom<UIDataModule>();
			GameMgr.S.AddCom<InputModule>();
			GameMgr.S.AddCom<CommonResModule>();
			GameMgr.S.AddCom<GuideModule>();
            TSingleton<ColorModule>.S.Init();


			TSingleton<SignSystem>.S.InitSignSystem();
            TSingleton<SecurityMgr>.S.DoSecurityChecker();
            TSingleton<PurchaseModule>.S.Init();

            isFinish = true;

		}
	}
}
