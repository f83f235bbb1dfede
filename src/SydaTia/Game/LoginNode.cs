/*
 * Startup step that logs its type name and sets isFinish on its first execute.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
	public class LoginNode : ExecuteNode
	{
		public override void OnExecute()
		{
			Log.i("ExecuteNode:" + GetType().Name);
			isFinish = true;
		}
	}
}
