/*
 * Lists the startup steps, appended in this order: environment, tables, modules, login, then
 * ABTestNode.
 */
using UnityEngine;
using Ixberex;

namespace SydaTia.Game
{
    public class StartProcessModule : AbstractStartProcess
    {
        protected override void InitExecuteContainer()
        {
            Append(new InitEnvironmentNode());
            Append(new LoadTableNode());
            Append(new InitModuleNode());
            Append(new LoginNode());
            Append(new ABTestNode());
        }
    }

}
