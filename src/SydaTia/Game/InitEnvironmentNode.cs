/*
 * Startup step that readies ResMgr and AppConfig, seeds the random helper from the clock's ticks,
 * and sets isFinish within OnBegin itself.
 */
using UnityEngine;
using Ixberex;
using System;

namespace SydaTia.Game
{
	public class InitEnvironmentNode : ExecuteNode
	{
		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);
			TMonoSingleton<ResMgr>.S.InitResMgr();
            
			AppConfig.S.InitAppConfig();
			RandomHelper.seed = (int)DateTime.Now.Ticks;

			if (Ixberex.AppConfig.S.dumpToFile)
			{
			}

			isFinish = true;
		}
	}
}
