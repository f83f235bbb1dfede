/*
 * Startup step that adds the table module in OnBegin and, on every execute, sets isFinish from
 * that module's isTableLoadFinish.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoadTableNode : ExecuteNode
	{
		private TableModule m_TableModule;

		public override void OnBegin()
		{
			Log.i("ExecuteNode:" + GetType().Name);
			m_TableModule = GameMgr.S.AddCom<TableModule>();
		}

		public override void OnExecute()
		{
			isFinish = m_TableModule.isTableLoadFinish;
		}
	}
}
