using System;
using System.Collections.Generic;
using Ixberex;

namespace SydaTia.Game
{
    /// <summary>
    /// A guide of the guide table at run time: its trigger (when it may start), its jump trigger
    /// (when it is not needed), and its steps. Start runs the steps in order; each step starts all
    /// its commands and ends when one of them calls FinishStep; after the last step the guide calls
    /// back that it is finished.
    /// Triggers and commands are written "ClassName(param1,param2)"; the class is looked up by name
    /// in the game's assembly; a parameter "@path" becomes a UINodeFinder of that path, the others
    /// stay strings.
    /// </summary>
    public class Guide
    {
        private static Dictionary<string, Type> s_TypeCache = new Dictionary<string, Type>();

        private int m_Id;
        private ITrigger m_Trigger;
        private ITrigger m_JumpTrigger;
        private List<TDGuideStep> m_StepList;
        private List<AbstractGuideCommand> m_CommandList;
        private int m_StepIndex;
        private Action<Guide> m_OnFinish;

        public Guide(TDGuide config)
        {
            m_Id = config.id;
            m_Trigger = CreateTrigger(config.trigger);
            m_JumpTrigger = CreateTrigger(config.jumpTrigger);
            m_StepList = TDGuideStepTable.GetStepsByGuideId(config.id);
        }

        public int id
        {
            get { return m_Id; }
        }

        /// <summary>
        /// A guide without a trigger may start at once.
        /// </summary>
        public bool isReady
        {
            get { return m_Trigger == null || m_Trigger.isReady; }
        }

        public bool isJumpReady
        {
            get { return m_JumpTrigger != null && m_JumpTrigger.isReady; }
        }

        public void StartTrigger(Action<bool, ITrigger> listener)
        {
            if (m_Trigger != null)
            {
                m_Trigger.Start(listener);
            }
        }

        public void Start(Action<Guide> onFinish)
        {
            if (m_Trigger != null)
            {
                m_Trigger.Stop();
            }
            m_OnFinish = onFinish;
            RunStep(0);
        }

        private void RunStep(int index)
        {
            m_StepIndex = index;
            if (index >= m_StepList.Count)
            {
                m_OnFinish(this);
                return;
            }
            Log.i("Guide " + m_Id + ": step " + m_StepList[index].id);
            List<AbstractGuideCommand> commandList = CreateCommands(m_StepList[index].commands);
            m_CommandList = commandList;
            foreach (AbstractGuideCommand command in commandList)
            {
                // A command that ends the step while it starts leaves the rest of the list unstarted.
                if (m_CommandList != commandList)
                {
                    break;
                }
                command.Start(OnStepFinish);
            }
        }

        private void OnStepFinish(AbstractGuideCommand finisher)
        {
            if (m_CommandList == null || !m_CommandList.Contains(finisher))
            {
                return;
            }
            List<AbstractGuideCommand> commandList = m_CommandList;
            m_CommandList = null;
            foreach (AbstractGuideCommand command in commandList)
            {
                command.Finish(command != finisher);
            }
            RunStep(m_StepIndex + 1);
        }

        private static ITrigger CreateTrigger(string text)
        {
            if (text.Trim().Length == 0)
            {
                return null;
            }
            object[] param;
            ITrigger trigger = (ITrigger)Create(text, typeof(ITrigger), out param);
            trigger.SetParam(param);
            return trigger;
        }

        private static List<AbstractGuideCommand> CreateCommands(string text)
        {
            List<AbstractGuideCommand> commandList = new List<AbstractGuideCommand>();
            foreach (string call in text.Split(';'))
            {
                if (call.Trim().Length == 0)
                {
                    continue;
                }
                object[] param;
                AbstractGuideCommand command = (AbstractGuideCommand)Create(call, typeof(AbstractGuideCommand), out param);
                command.SetParam(param);
                commandList.Add(command);
            }
            return commandList;
        }

        private static object Create(string call, Type baseType, out object[] param)
        {
            call = call.Trim();
            string className = call;
            string[] args = new string[0];
            int open = call.IndexOf('(');
            if (open >= 0)
            {
                className = call.Substring(0, open).Trim();
                string inner = call.Substring(open + 1, call.LastIndexOf(')') - open - 1).Trim();
                if (inner.Length > 0)
                {
                    args = inner.Split(',');
                }
            }
            param = new object[args.Length];
            for (int i = 0; i < args.Length; ++i)
            {
                string arg = args[i].Trim();
                if (arg.StartsWith("@"))
                {
                    param[i] = new UINodeFinder(arg.Substring(1));
                }
                else
                {
                    param[i] = arg;
                }
            }
            return Activator.CreateInstance(FindType(className, baseType));
        }

        private static Type FindType(string className, Type baseType)
        {
            Type type;
            if (s_TypeCache.TryGetValue(className, out type))
            {
                return type;
            }
            foreach (Type candidate in typeof(Guide).Assembly.GetTypes())
            {
                if (candidate.Name == className && !candidate.IsAbstract && baseType.IsAssignableFrom(candidate))
                {
                    s_TypeCache.Add(className, candidate);
                    return candidate;
                }
            }
            throw new ArgumentException("Guide: no " + baseType.Name + " class named " + className);
        }
    }
}
