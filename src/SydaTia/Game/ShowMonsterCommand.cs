/*
 * A guide command whose parameter, start, finish and touch methods all have empty bodies, so this
 * class adds no behaviour to the guide step.
 */
namespace SydaTia.Game
{
    using Ixberex;
    using UnityEngine;
    using DG.Tweening;
    using UnityEngine.UI;
    using HedgehogTeam.EasyTouch;

    public class ShowMonsterCommand : AbstractGuideCommand
    {
        public override void SetParam(object[] pv) { }

        protected override void OnStart() {

        }
        protected override void OnFinish(bool forceClean) {
            
        }
        private void OnTouchStart(Gesture ges) {
           
        }
    }
}
