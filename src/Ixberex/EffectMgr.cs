using System;
using System.Collections;
using SydaTia.Game;
using UnityEngine;

namespace Ixberex
{
    /// <summary>
    /// Shows the UI effects. An effect is a blank object named after it: a panel effect stays where
    /// it is shown for its time, a reward trail flies from one point to another and then calls
    /// back.
    /// </summary>
    public class EffectMgr : TMonoSingleton<EffectMgr>
    {
        private const float TRAIL_TIME = 0.5f;

        /// <summary>
        /// Where coins fly to: the top bar's coin counter while the top bar is open, else the
        /// world origin.
        /// </summary>
        public Vector3 moneyPos
        {
            get { return GetTopPanelObjPos("m_MoneyObj"); }
        }

        /// <summary>
        /// Where diamonds fly to: the top bar's diamond counter while the top bar is open, else the
        /// world origin.
        /// </summary>
        public Vector3 diamondPos
        {
            get { return GetTopPanelObjPos("m_DiamondObj"); }
        }

        public void Init()
        {
            Log.i("EffectMgr: init");
        }

        /// <summary>
        /// Puts the effect at the world position under parent, drawn at sortingOrder, and destroys
        /// it after time seconds.
        /// </summary>
        public void ShowUIEffectInPanel(string name, Vector3 position, float time, Transform parent, int sortingOrder)
        {
            GameObject effect = new GameObject(name);
            effect.transform.SetParent(parent, false);
            effect.transform.position = position;
            Canvas canvas = effect.AddComponent<Canvas>();
            canvas.overrideSorting = true;
            canvas.sortingOrder = sortingOrder;
            Destroy(effect, time);
            Log.i("EffectMgr: show effect " + name);
        }

        /// <summary>
        /// Moves the effect from from to to over TRAIL_TIME seconds of frames, destroys it and then
        /// calls callback. The effect lives under this manager, so it ends even when the panel that
        /// started it closes first.
        /// </summary>
        public void ShowRewardTrailEffect(string name, Vector3 from, Vector3 to, Action callback)
        {
            GameObject trail = new GameObject(name);
            trail.transform.SetParent(transform, false);
            trail.transform.position = from;
            Log.i("EffectMgr: show trail " + name);
            StartCoroutine(MoveTrail(trail, from, to, callback));
        }

        private IEnumerator MoveTrail(GameObject trail, Vector3 from, Vector3 to, Action callback)
        {
            float time = 0;
            while (time < TRAIL_TIME)
            {
                yield return null;
                time += Time.deltaTime;
                trail.transform.position = Vector3.Lerp(from, to, time / TRAIL_TIME);
            }
            Destroy(trail);
            if (callback != null)
            {
                callback();
            }
        }

        private Vector3 GetTopPanelObjPos(string objName)
        {
            AbstractPanel topPanel = TMonoSingleton<UIMgr>.S.FindPanel(UIID.TopPanel);
            if (topPanel == null)
            {
                return Vector3.zero;
            }
            return topPanel.transform.Find(objName).position;
        }
    }
}
