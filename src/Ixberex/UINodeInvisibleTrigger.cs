/*
 * Tells a listener whether a UI node is gone. After Start, each panel-update event asks the finder
 * for the node and passes true when none is found, else false. Stop clears the listener and
 * unregisters.
 */
using System;
using UnityEngine;

namespace Ixberex
{
    public class UINodeInvisibleTrigger : ITrigger
    {
		private IUINodeFinder m_Finder = null;
		private Action<bool ,ITrigger> m_Listener = null;

        public void SetParam(object[] param)
        {
            // Set this before Start, since isReady calls the finder on every panel update.
            m_Finder = param[0] as IUINodeFinder;
        }

        public void Start(Action<bool ,ITrigger> listener)
        {
		    m_Listener = listener;
		    TSingleton<EventSystem>.S.Register(EngineEventID.OnPanelUpdate,OnPanelUpdate);
        }

        public void Stop()
        {
		    m_Listener = null;
		    TSingleton<EventSystem>.S.UnRegister(EngineEventID.OnPanelUpdate,OnPanelUpdate);

        }
		public bool isReady{
			get{
				return m_Finder.FindNode(true) == null;
			}
		}
		
		private void OnPanelUpdate(int key,params object[] args){
		    if(m_Listener == null)
		    {
			    return;
		    }
		    if(isReady){
			    m_Listener(true,this);
		    }else{
			    m_Listener(false,this);
		    }
	    }
    }
}
